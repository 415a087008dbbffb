/*
 * A hidden chest that stays only when kaiguan_6 is nonzero and the current level has no stars yet.
 * Touching it plays player effect 7, sets LevelControl.isPause, calls Libao.Instance.openLibao8
 * and destroys the chest.
 */
using UnityEngine;

public class Treasure : MonoBehaviour
{


    void Start()
    {
        if (GameData.kaiguan_6 == 0)//第五章未开启
        {
            Destroy(this.gameObject);
            return;
        }
        if (GameBean.levelBean[GameData.guanID].star > 0)//挑战过,并且通关.
        {
            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            LevelControl.Instance.playerObj.setOpenEff(7);
            LevelControl.isPause = true;
            Libao.Instance.openLibao8();
            Destroy(this.gameObject);
        }
    }
}
