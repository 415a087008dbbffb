/*
 * Moves a platform back and forth between two points with chained DOTween moves. Each leg takes
 * runtime seconds, and its completion starts the opposite leg. Update mirrors LevelControl.isPause
 * onto the tweens, and the triggers parent the player to the lift so it is carried along.
 */
using UnityEngine;
using DG.Tweening;

public class LiftControl : MonoBehaviour
{
    public Transform point_A;
    public Transform point_B;
    private bool isPaused = false;
    public float runtime = 4;

    void Start()
    {
        transform.DOMove(point_A.position, runtime).OnComplete(endPointA);
    }

    void Update()
    {
        // The isPaused flag makes DOPause and DOPlay fire once per change rather than every frame.
        if (LevelControl.isPause && isPaused == false)
        {
            isPaused = true;
            transform.DOPause();
        }
        else if (LevelControl.isPause == false && isPaused == true)
        {
            isPaused = false;
            transform.DOPlay();
        }
    }

    void endPointA()
    {
        transform.DOMove(point_B.position, runtime).OnComplete(endPointB);
    }
    void endPointB()
    {
        transform.DOMove(point_A.position, runtime).OnComplete(endPointA);
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The player only attaches when above the lift's origin, so touching it from below
            // does not carry the player.
            if (other.transform.position.y > transform.position.y)
            {
                other.transform.SetParent(transform);
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.SetParent(null);
        }
    }
}
