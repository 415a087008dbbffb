/*
 * Spikes damage the player by att every timeMax seconds while the player stays inside the trigger.
 */
using UnityEngine;

public class MapSpikeControl : MonoBehaviour
{
    private bool isAtt;
    public int att = 50;
    float timeMax = 0.6f;
    float times = 0;

    public void LateUpdate()
    {
        if (isAtt)
        {
            times += Time.deltaTime;
            if (times > timeMax)
            {
                times = 0;
                LevelControl.Instance.playerObj.setHit(-att, (int)BlockType.TNT, null);
            }
        }

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Starting the timer at timeMax makes the first hit land on the next LateUpdate
            // instead of after a delay.
            times = timeMax;
            isAtt = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isAtt = false;
        }
    }


}
