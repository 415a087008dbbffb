/*
 * Trigger that waits until the player has entered and is standing on the ground, then disables
 * player input and opens one of two HUD offers chosen by talkID, after which it shuts itself off.
 */
using UnityEngine;

public class EnemyStudyFlush : MonoBehaviour
{
    bool playerEntered;
    bool isCreate;
    public int talkID = 0;//0 手雷礼包     4 支援礼包

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isCreate)
            return;

        // Waiting for isGrounded delays the popup until a player who jumped in lands inside the
        // zone.
        if (playerEntered && LevelControl.Instance.playerObj.controller.isGrounded)
        {
            LevelControl.Instance.playerObj.setETCInPut(false);
            // Any talkID other than 0 or 4 opens nothing but still latches the trigger below.
            if (talkID == 0)
                GameHUD.Instance.openShouleiLibao();
            else if (talkID == 4)
                GameHUD.Instance.openZhiyuanbaoLibao();
            Debug.Log("EnemyStudyFlushEnemyStudyFlushEnemyStudyFlushEnemyStudyFlush");

            // The isCreate flag and the disabled collider together make this run only once.
            isCreate = true;
            GetComponent<BoxCollider>().enabled = false;

        }

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerEntered = true;
        }
    }

    void addTalk()
    {
        StartCoroutine(GuideControl.Instance.showGuide(talkID));
    }
}
