/*
 * A pickup that exists only in FindKey mode. On the first player contact it reports one
 * collection, plays player effect 7 and destroys itself.
 */
using UnityEngine;

public class MapBaoxiangControl : MonoBehaviour
{
    private bool isCollect = true;
    void Start()
    {
        if (LevelControl.Instance.mapMode != (int)MapMode.FindKey)
        {
            DestroyImmediate(this.gameObject);
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && isCollect)
        {
            // Clearing the flag keeps a second contact in the same frame from counting twice
            // before Destroy takes effect.
            isCollect = false;
            LevelControl.Instance.setMapCollect();
            this.playEff();
            Destroy(this.gameObject);
        }
    }

    void playEff()
    {
        LevelControl.Instance.playerObj.setOpenEff(7);
    }
}
