/*
 * Reports its endPoint's world x, which LevelControl uses as the background width.
 */
using UnityEngine;

public class LevelMiddle : MonoBehaviour
{
    public Transform endPoint;
    public float getMapMiddleWidth()
    {
        return this.endPoint.position.x;
    }
}
