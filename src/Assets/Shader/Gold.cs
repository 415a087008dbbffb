/*
 * Shows the GameData gold total in a text label and counts toward a new total over frames. setGold
 * writes the new value to GameData at once and sets a static step. Update then moves the shared
 * static shown value by that step each frame. A self-restarting tween pulses the guang image's
 * alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Gold : MonoBehaviour {

    public Image guang;
    public Text text;
    static int addGold;
    static int gold;

    // Use this for initialization
    void Start ()
    {
        text.text = GameData.gold + string.Empty;
        gold = GameData.gold;
        setGuang();
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if (text != null)
        {
            if (gold < GameData.gold)
            {
                gold += addGold;
                // Stops at the target so the last step cannot pass it.
                if (gold >= GameData.gold) gold = GameData.gold;
            } else if (gold > GameData.gold)
            {
                gold -= addGold;
                if (gold <= GameData.gold) gold = GameData.gold;
            }
            text.text = gold + string.Empty;
        }
    }

    public static void setGold(int num)
    {
        gold = GameData.gold;
        GameData.gold = num;
        if (gold < GameData.gold)
        {
            // Integer division with a floor of 1. For example, 600 to 1000 gives 400/20 = 20 per
            // frame, while a gap of 5 gives 0, which is raised to 1.
            addGold = (GameData.gold - gold) / 20;
            if (addGold < 1) addGold = 1;
        } else if (gold > GameData.gold)
        {
            addGold = (gold - GameData.gold) / 20;
            if (addGold < 1) addGold = 1;
        }
    }

    void setGuang()
    {
        // Fades to alpha 0 over 1.5 s, then setGuang1 fades back, and the two calls repeat.
        guang.DOColor(new Color(1,1,1,0), 1.5f).OnComplete(setGuang1);
    }
    void setGuang1()
    {
        guang.DOColor(new Color(1, 1, 1, 1), 1.5f).OnComplete(setGuang);
    }
}
