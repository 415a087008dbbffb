/*
 * Shows the GameData diamond total in a text label and animates each change instead of jumping to
 * it. setDiamond stores the new total at once and picks a step size, then Update moves the shown
 * value toward the total by that step every frame. The step and the shown value are static, so
 * every Diamond component on screen shares them. A tween loop also fades the guang image in and
 * out forever.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Diamond : MonoBehaviour
{
    public Image guang;
    public Text text;
    static int addDiamond;
    static int diamond;

    // Use this for initialization
    void Start()
    {
        text.text = GameData.diamond + string.Empty;
        diamond = GameData.diamond;
        setGuang();
    }

    // Update is called once per frame
    void Update()
    {
        if (text != null)
        {
            if (diamond < GameData.diamond)
            {
                diamond += addDiamond;
                // Clamps so a step larger than the remaining gap does not overshoot the total.
                if (diamond >= GameData.diamond) diamond = GameData.diamond;
            } else if (diamond > GameData.diamond)
            {
                diamond -= addDiamond;
                if (diamond <= GameData.diamond) diamond = GameData.diamond;
            }
            text.text = diamond + string.Empty;
        }
    }

    public static void setDiamond(int num)
    {
        diamond = GameData.diamond;
        GameData.diamond = num;
        if (diamond < GameData.diamond)
        {
            // The step is a twentieth of the gap, never below 1. For example, going from 100 to
            // 150 gives (150-100)/20 = 2 per frame, so it takes about 25 frames.
            addDiamond = (GameData.diamond - diamond) / 20;
            if (addDiamond < 1) addDiamond = 1;
        } else if (diamond > GameData.diamond)
        {
            addDiamond = (diamond - GameData.diamond) / 20;
            if (addDiamond < 1) addDiamond = 1;
        }
    } 

    void setGuang()
    {
        // setGuang and setGuang1 start each other on completion, fading to transparent and back in
        // 1.2-second halves.
        guang.DOColor(new Color(1, 1, 1, 0), 1.2f).OnComplete(setGuang1);
    }
    void setGuang1()
    {
        guang.DOColor(new Color(1, 1, 1, 1), 1.2f).OnComplete(setGuang);
    }
}
