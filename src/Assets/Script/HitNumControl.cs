/*
 * Moves a number text after setText places it. Each LateUpdate moves it with a fixed random
 * sideways speed between -4 and 4 and an upward speed that starts at 4 and drops by 5 per second.
 * The text rises, peaks after 0.8 seconds, then falls. pause and resume freeze and restart the
 * motion.
 */
using UnityEngine;

public class HitNumControl : MonoBehaviour {

    private UnityEngine.UI.Text mText;
    private float offX;
    private float offMin = -4, offMax = 4;
    private float jumpSpeedInit = 4f;
    private readonly float jumpSpeedDecay = 5;
    private Transform mTransform;

    private bool isPause;

    private Vector3 velocity = Vector3.zero;

    public void Awake() {
        mText = GetComponent<UnityEngine.UI.Text>();

        mTransform = transform;

        offX = Random.Range(offMin, offMax);
    }

    public void setText(string num,Vector3 position) {
        mText.text = num;
        mTransform.position = position;
        mTransform.localScale = Vector3.one;
    }

    public void LateUpdate() {
        if (isPause) {
            return;
        }

        jumpSpeedInit -= jumpSpeedDecay * Time.deltaTime;
        velocity.Set(offX, jumpSpeedInit, 0);

        mTransform.Translate(velocity * Time.deltaTime);
    }

    public void destroy() {
        Destroy(gameObject);
    }

    public void pause() {
        isPause = true;
    }

    public void resume() {
        isPause = false;
    }
}
