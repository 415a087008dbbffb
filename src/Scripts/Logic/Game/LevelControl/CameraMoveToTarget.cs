/*
 * Trigger volume that, while the player is inside, points the level camera at targetPoint and
 * returns it to normal movement on exit.
 */
using UnityEngine;

public class CameraMoveToTarget : MonoBehaviour
{

    public Transform targetPoint;
    StopType type = StopType.MoveTarget;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            LevelControl.Instance.targetViewPoint = targetPoint;
            LevelControl.Instance.setStopCamera(type);


            // Checked after the assignment, so an unset targetPoint leaves the camera in move mode
            // rather than MoveTarget.
            if (!LevelControl.Instance.targetViewPoint) 
            {
                LevelControl.Instance.setStopCamera(StopType.move);
            }
             
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            LevelControl.Instance.setStopCamera(StopType.move);
        }
    }
}
