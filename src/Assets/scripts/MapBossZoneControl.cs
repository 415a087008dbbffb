/*
 * Runs the boss intro once when the player enters. It shows the warning, hides the HUD and moves
 * bossState through -2, -3 and 0 at one-second steps, switching the camera to the boss view in
 * between. It then polls every frame until bossState becomes 1, restores the HUD, shows the boss
 * health bar and returns bossState to -1.
 */
using UnityEngine;
using System.Collections;

public class MapBossZoneControl : MonoBehaviour
{
    private bool isOpen;
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isOpen)
        {
            isOpen = true;
            StartCoroutine(this.logic());
        }
    }
    IEnumerator logic()
    {
        yield return new WaitForEndOfFrame();
        GameHUD.Instance.openJinggao();//警告  //等待约1.5f
        LevelControl.Instance.bossState = -2;
        GameHUD.Instance.uiOut();
        yield return new WaitForSeconds(1.0f);
        LevelControl.Instance.bossState = -3;
        yield return new WaitForSeconds(1.0f);
        // From here LevelControl aims the camera at bossViewPoint and freezes vertical parallax.
        LevelControl.Instance.isBossZone = true;
        yield return new WaitForSeconds(1.0f);
        LevelControl.Instance.bossState = 0;
        while (true)
        {
            if (LevelControl.Instance.bossState == 1)//boss  开始战斗
            {
                GameHUD.Instance.uiCome();
                GameHUD.Instance.openBossHp();
                LevelControl.Instance.bossState = -1;
                break;
            }
            yield return 0;
        }
    }

    public void LateUpdate()
    {
        // LateUpdate walks the player right during -2 and holds it during -3 and 0.
        if (LevelControl.Instance.bossState == -2)//向右走
        {
            LevelControl.Instance.playerObj.setMove(1, 5);
        }
        else if (LevelControl.Instance.bossState == -3 || LevelControl.Instance.bossState == 0)//站住，跳
        {
            LevelControl.Instance.playerObj.setMove(0, 5);
        }
    }
}
