/*
 * On the first contact from an object tagged Player, disables its box collider, blocks player
 * input and calls GameHUD's openYiliaobaoLibao.
 */
using UnityEngine;

public class GuideShowControl : MonoBehaviour {

    // 引导ID
    public int guideProgress = 0;

    public void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            GetComponent<BoxCollider>().enabled = false;
            LevelControl.Instance.playerObj.setETCInPut(false);

            GameHUD.Instance.openYiliaobaoLibao();
        }
    }
}
