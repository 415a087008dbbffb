/*
 * Publishes the latest-awakened instance and its middileMap objects statically.
 */
using UnityEngine;

public class MyCommon : MonoBehaviour
{
    public static MyCommon Instance;

    public GameObject[] middileMap;


    // Use this for initialization
    public void Awake()
    {
        Instance = this;
    }
}
