/*
 * Opens the win screen when the player enters this trigger, but only in NormalEnd mode.
 */
using UnityEngine;

public class LevelEnd : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (LevelControl.Instance.mapMode == (int)MapMode.NormalEnd && other.CompareTag("Player"))
        {
            GameHUD.Instance.openWin((int)LevelWinType.HeroDead);
        }
    }
}
