/*
 * Lets the player spin the object about the vertical axis by dragging, and plays a "Win" animation
 * and sound on a short tap. A press turns off FaceToForward so the drag can set the rotation.
 * Release turns it back on, and its OnEnable then keeps the new facing. The timer only counts down
 * while the button is held, so a release counts as a tap only if the timer has not yet gone below
 * zero.
 */
using UnityEngine;

public class ClickMe : MonoBehaviour
{
    float lastMouseX;
    public bool canUse = true;
    Transform mTransform;
    FaceToForward faceToForward;
    Animator anim;
    float timer;
    bool startTimer;
    public SoundName touchSound;
    float touchWait;

    public void Start()
    {
        mTransform = transform;
        faceToForward = GetComponent<FaceToForward>();
        anim = GetComponent<Animator>();
        timer = 0.1f;
    }

    void Update()
    {
        if (startTimer)
        {
            timer -= Time.deltaTime;
        }

        if (touchWait > 0)
        {
            touchWait -= Time.deltaTime;
        }
    }

    public void OnMouseDown()
    {
        if (!canUse)
        {
            return;
        }
        startTimer = true;

        faceToForward.enabled = false;
        lastMouseX = Input.mousePosition.x;
    }

    public void OnMouseDrag()
    {
        if (!canUse)
        {
            return;
        }
        if (lastMouseX != Input.mousePosition.x)
        {
            // Horizontal mouse movement in pixels becomes degrees of yaw: moving left 10 pixels
            // adds 10 degrees.
            float value = (lastMouseX - Input.mousePosition.x);
            mTransform.rotation = Quaternion.Euler(mTransform.rotation.eulerAngles + Vector3.up * value);
        }
        lastMouseX = Input.mousePosition.x;
    }

    public void OnMouseUp()
    {
        if (!canUse)
        {
            return;
        }
        startTimer = false;
        // The timer starts at 0.1 and is reset to 0.2 after each release, so later taps may last
        // up to 0.2 s of holding.
        if (timer >= 0)
        {
            anim.SetTrigger("Win");
            if (touchWait <= 0)
            {
                Music.Instance().playOtherSound(touchSound);
                // Limits the touch sound to once every 2 seconds, while the animation can still
                // fire on every tap.
                touchWait = 2;
            }
        }
        timer = 0.2f;
        faceToForward.enabled = true;
    }
}
