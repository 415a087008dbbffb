using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The start screen: StartHUD with its toggles wired, the mail-list prefab, the gold and diamond counters and the gift packs.
        static partial void startScreen()
        {
            StartHUD hud = add<StartHUD>("StartHUD");
            hud.shezhiInfoPanel = new GameObject[4];
            hud.icon = new Sprite[5];
            hud.mailBg = new Sprite[2];
            hud.mailInfoIcon = new Image[5];
            hud.mailInfoNum = new Text[5];
            hud.qiandaoObj = new GameObject[7];
            hud.qiandaoIconType = new Sprite[5];
            hud.qiandaoBgType = new Sprite[3];
            hud.yinyue = add<Toggle>("yinyue", hud.transform);
            hud.yinyue.isOn = true;
            hud.yinyue.onValueChanged.AddListener(on => hud.setYinyue());
            hud.yinxiao = add<Toggle>("yinxiao", hud.transform);
            hud.yinxiao.isOn = true;
            hud.yinxiao.onValueChanged.AddListener(on => hud.setYinxiao());

            // One line of the mail list: background, title, sender and date (each a Text under a child), opened by Youjian.
            GameObject mail = Engine.asset(new GameObject("mail"));
            mail.AddComponent<Image>();
            mail.AddComponent<Youjian>();
            for (int i = 0; i < 3; i++)
            {
                add<Text>("text", part("" + i, mail.transform).transform);
            }
            hud.mail = mail;

            add<Gold>("Gold", hud.transform);
            add<Diamond>("Diamond", hud.transform);
            add<Jiankangzhonggao>("Jiankangzhonggao", hud.transform);
            packs(hud.transform);
        }
    }
}
