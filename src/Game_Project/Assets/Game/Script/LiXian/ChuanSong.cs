/*
 * A teleport door. Once LevelControl reports the map can be left, a player entering it is moved to
 * targetPonit behind a loading screen. Start shows the closed effect in the two key-finding modes
 * and the open effect otherwise. LateUpdate polls isGoNextMap every 0.5 s to swap the effects and
 * stops polling once the door opens. The trigger runs playLoading, then openNext's callback
 * playLoadingEnd, then runtime: this moves the player, places the camera, advances map progress,
 * closes the loading screen and destroys the door.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ChuanSong : MonoBehaviour
{
    public Transform targetPonit;

    public GameObject eff_door_open;

    public GameObject eff_door_off;

    //粒子变换时间
    private float times = 0f;
    /// <summary>
    /// Cleared on the first valid entry so repeated trigger events start the sequence only once.
    /// </summary>
    private bool isCollect = true;
    private float timesMax = 0.5f;
    //变换开关
    private bool isRun = true;

    public void Start()
    {
        if (LevelControl.Instance.mapMode == (int)MapMode.FindKey || LevelControl.Instance.mapMode == (int)MapMode.Find3Key)
        {
            eff_door_off.SetActive(true);
        }
        else
        {
            eff_door_open.SetActive(true);
        }
    }


    public void LateUpdate()
    {
        if (isRun)
        {
            // Accumulates frame time so the check below runs about every timesMax seconds, not
            // every frame.
            times += Time.deltaTime;

            if (times > timesMax)
            {
                times = 0;

                if (LevelControl.Instance.isGoNextMap())
                {
                    eff_door_off.SetActive(false);
                    eff_door_open.SetActive(true);

                    // Once open the door stays open; polling stops for good.
                    isRun = false;
                }
                else
                {
                    eff_door_off.SetActive(true);
                    eff_door_open.SetActive(false);
                }
            }
        }               
    }

    public void OnTriggerEnter(Collider other)
    {        
        if (LevelControl.Instance.isGoNextMap() && other.CompareTag("Player") && isCollect)
        {
            isCollect = false;

            StartCoroutine(playLoading());            
        }
    }

    //播放加载界面
    IEnumerator playLoading()
    {        
        // Runs before the loading screen opens; the 0.5 s wait lets that player state play out
        // first.
        LevelControl.Instance.playerObj.setPassDoor();
        yield return new WaitForSeconds(0.5f);
        GameHUD.Instance.openNext(playLoadingEnd);
    }    

    void playLoadingEnd()
    {
        StartCoroutine(runtime());
    }

    IEnumerator runtime()
    {
        // The player is moved first, and the waits give the move time to settle before the camera
        // is placed and progress is updated.
        LevelControl.Instance.player.position = targetPonit.position;

        yield return new WaitForSeconds(0.2f);

        LevelControl.Instance.setCameraPos();

        yield return new WaitForSeconds(0.1f);

        LevelControl.Instance.setMapProgress();

        GameHUD.Instance.closeNext();

        // Removing the door also ends this component, so the sequence cannot run again.
        Destroy(gameObject);
    }
}
