/*
 * Keeps the object at a fixed facing by writing a stored rotation back every frame. The stored
 * rotation is taken from the current one whenever the component is enabled. Once the object's z
 * reaches 97, it is turned to face 180 degrees, its materials are darkened to grey and its ClickMe
 * is disabled. Otherwise the materials are white and clicks are allowed.
 */
using UnityEngine;

public class FaceToForward : MonoBehaviour
{
    Transform myTransform;
    Quaternion lastRotation;
    ClickMe clickMe;
    public SkinnedMeshRenderer meshRenderer;

    void Awake()
    {
        myTransform = transform;
        clickMe = GetComponent<ClickMe>();
    }

    void Update()
    {
        // Rewriting the rotation each frame undoes any other rotation while this component is
        // enabled. ClickMe therefore disables it during a drag.
        myTransform.rotation = lastRotation;
        if (myTransform.position.z >= 97)     
        {
            // Takes effect from the next frame, when it is written back above.
            lastRotation = Quaternion.Euler(0, 180, 0);
            clickMe.canUse = false;
            for (int i = 0; i < meshRenderer.materials.Length; i++)
            {
                meshRenderer.materials[i].SetColor("_Color", new Color(0.3f, 0.3f, 0.3f));
            }
        } else
        {
            clickMe.canUse = true;
            for (int i = 0; i < meshRenderer.materials.Length; i++)
            {
                meshRenderer.materials[i].SetColor("_Color", Color.white);
            }
        }
    }

    void OnEnable()
    {
        // Captures the rotation left by a drag, so the object keeps facing where the player turned
        // it.
        lastRotation = myTransform.rotation;
    }
}
