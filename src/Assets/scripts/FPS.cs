/*
 * A frame-rate counter: Update counts frames, and once more than updateInterval real seconds have
 * passed, it divides the count by the elapsed time and starts over. OnGUI shows the latest value
 * with two decimals.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{

    private double lastInterval;
    private int frames;
    // Use this for initialization
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;

        frames = 0;
    }

    public float updateInterval = 0.5f;
    private float fps;


    void OnGUI()
    {
        //显示FPS
        GUILayout.Label("FPS====" + fps.ToString("f2"));

    }

    // Update is called once per frame
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Example: 30 frames counted over 0.5 real seconds gives 60; realtimeSinceStartup
            // ignores Time.timeScale.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
