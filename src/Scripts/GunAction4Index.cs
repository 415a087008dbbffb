/*
 * Holds one action's gun objects and its fireLookAt transform.
 */
using UnityEngine;

public class GunAction4Index : MonoBehaviour
{
    // 这个动作下的所有枪
    public GameObject[] allGun;

    // 瞄准点
    public Transform fireLookAt;
}
