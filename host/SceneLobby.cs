/*
 * Builds the Lobby scene in code by filling a Lobby component's fields with the objects and arrays
 * its script reads. Three clickable hero models are set on a ring in front of the hero camera.
 * Sprite and star arrays are sized, some from the GameData jinzhanData and qiangxieData tables,
 * which are read here and so must already be filled. The panels are created, most of them hidden,
 * with their list rows and row prefabs built by lobbyRow. Then the shared shop and packs set-ups,
 * the guide and the two purse components are added under the same root.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The Lobby: the hero turntable (three models with ClickMe, seen by the hero camera), the panels it opens (hidden
        // until opened), the list prefabs with their scripts, the shop, the packs, the guide and the purses.
        static partial void lobby()
        {
            Lobby lobby = add<Lobby>("Lobby");
            Transform root = lobby.transform;
            // These two table sizes decide how large the icon and name sprite arrays below are.
            int jinzhan = GameData.jinzhanData.Count, qiangxie = GameData.qiangxieData.Count;

            lobby.heroCamera = add<Camera>("HeroCamera");
            lobby.heroCamera.transform.rotation = Quaternion.Euler(0.04f, 0, 0);
            lobby.heroPanel = new GameObject("HeroPanel");
            lobby.heroPanel.transform.position = new Vector3(0, 0, 100);
            lobby.hero = new GameObject[3];
            // One touch sound per hero, taken by index 0 to 2.
            SoundName[] voice = { SoundName.touch_yh, SoundName.touch_lc, SoundName.touch_zl };
            for (int i = 0; i < 3; i++)
            {
                ClickMe model = add<ClickMe>("Hero" + i, lobby.heroPanel.transform);
                model.touchSound = voice[i];
                model.gameObject.AddComponent<FaceToForward>();
                model.gameObject.AddComponent<Animator>();
                model.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 4, 2);
                // Each model sits 5 units from the panel's centre, the three 120 degrees apart.
                // Hero 0 is at local (0, 0, -5), hero 1 is at that point turned -120 degrees about
                // y, and hero 2 at -240 degrees.
                model.transform.localPosition = Quaternion.Euler(0, -i * 120, 0) * new Vector3(0, 0, -5);
                model.transform.rotation = Quaternion.Euler(0, 180, 0);
                lobby.hero[i] = model.gameObject;
            }
            lobby.heroTexiao = new GameObject[3];
            lobby.heroNameSprite = new Sprite[3];
            lobby.heroStar = new GameObject[5];
            lobby.jinzhanStar = new GameObject[5];
            lobby.qiangxieStar = new GameObject[5];
            lobby.zhuangbeijinzhanStar = new GameObject[5];
            lobby.zhuangbeiqiangxie1Star = new GameObject[5];
            lobby.zhuangbeiqiangxie2Star = new GameObject[5];
            lobby.zhuangbeiBg = new Image[3];
            lobby.zhuangbeiIcon = new Image[3];
            lobby.zhuangbeiHongdian = new GameObject[3];
            lobby.qiandaoIconType = new Sprite[5];
            lobby.qiandaoBgType = new Sprite[3];
            lobby.wuqiBgSprite = new Sprite[2];
            lobby.wuqiListBgSprite = new Sprite[2];
            // Icon arrays hold 2n - 1 slots for n table rows (3 rows give 5), while name arrays
            // hold one slot per row.
            lobby.jinzhanIconSprite = new Sprite[2 * jinzhan - 1];
            lobby.jinzhanNameSprite = new Sprite[jinzhan];
            lobby.qiangxieIconSprite = new Sprite[2 * qiangxie - 1];
            lobby.qiangxieNameSprite = new Sprite[qiangxie];
            int texing = 0;
            // texingSprite is sized to the largest texing in either table plus one. A largest
            // texing of 4 gives 5 slots, and two empty tables give an empty array.
            foreach (JinzhanData d in GameData.jinzhanData) texing = Math.Max(texing, d.texing + 1);
            foreach (QiangxieData d in GameData.qiangxieData) texing = Math.Max(texing, d.texing + 1);
            lobby.texingSprite = new Sprite[texing];
            lobby.xiaohaoTypeSprite = new Sprite[2];
            lobby.buyType = new Sprite[4];
            lobby.yijianmanjiType = new Sprite[2];

            // The panels, each holding its list: task rows (name, progress, -, -, reward, running / claim / claimed).
            lobby.renwuPanel = part("RenwuPanel", root, false);
            lobby.renwuList = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                // Each task row gets eight children from lobbyRow: Text at 0, 1 and 4, bare
                // elsewhere. SetParent with false keeps the row's local layout under the panel.
                lobby.renwuList[i] = lobbyRow(typeof(Text), typeof(Text), null, null, typeof(Text), null, null, null).transform;
                lobby.renwuList[i].SetParent(lobby.renwuPanel.transform, false);
            }
            lobby.chengjiuPanel = part("ChengjiuPanel", root, false);
            lobby.chengjiuPrefabsParent = part("List", lobby.chengjiuPanel.transform).transform;
            lobby.qiandaoPanel = part("QiandaoPanel", root, false);
            lobby.qiandaoPrefabsParent = part("List", lobby.qiandaoPanel.transform).transform;
            // The jinzhan and qiangxie panels are plain new objects, so they start active, unlike
            // the panels made with part(..., false).
            lobby.jinzhanPanel = new GameObject("JinzhanPanel");
            lobby.jinzhanPanel.transform.SetParent(root, false);
            lobby.jinzhanPrefabsParent = part("List", lobby.jinzhanPanel.transform).transform;
            lobby.qiangxiePanel = new GameObject("QiangxiePanel");
            lobby.qiangxiePanel.transform.SetParent(root, false);
            lobby.qiangxiePrefabsParent = part("List", lobby.qiangxiePanel.transform).transform;
            // Twelve Text fields are filled by name, each name being the prefix plus the suffix,
            // e.g. jinzhanShanghai under JinzhanPanel and qiangxieUpPrice under QiangxiePanel.
            // Each must exist as a public Lobby field, or GetField returns null and the SetValue
            // call fails.
            foreach (string f in new[] { "Shanghai", "Info", "BuyPrice", "RmbPrice", "UpPrice", "YijianmanjiPrice" })
                foreach (string w in new[] { "jinzhan", "qiangxie" })
                    typeof(Lobby).GetField(w + f).SetValue(lobby, add<Text>(f, (w == "jinzhan" ? lobby.jinzhanPanel : lobby.qiangxiePanel).transform));
            lobby.jiangliPanel = part("JiangliPanel", root, false);
            lobby.jiangliObj = part("JiangliObj", lobby.jiangliPanel.transform).transform;
            Zaixianjiangli online = add<Zaixianjiangli>("Zaixianjiangli", lobby.jiangliObj);
            online.iconSprite = new Sprite[2];
            // One icon and one time Text per entry of GameData.zaixianTime.
            online.icon = new Image[GameData.zaixianTime.Length];
            online.time = new Text[GameData.zaixianTime.Length];

            // List rows: the row's own Image, then icon, power, "equipped" mark and red dot.
            lobby.jinzhanPrefabs = Engine.asset(lobbyRow(typeof(Image), typeof(Text), null, null));
            lobby.jinzhanPrefabs.AddComponent<jinzhan>();
            lobby.qiangxiePrefabs = Engine.asset(lobbyRow(typeof(Image), typeof(Text), null, null));
            lobby.qiangxiePrefabs.AddComponent<qiangxie>();
            // Achievement row: name, progress bar (fill, text), -, reward icon, reward number, claim / running / claimed.
            lobby.chengjiuPrefabs = Engine.asset(lobbyRow(typeof(Text), null, null, typeof(Image), typeof(Text), null, null, null));
            lobby.chengjiuPrefabs.AddComponent<Chengjiulingqu>();
            // Child 1 was left bare by lobbyRow. Its own children "0" (Image) and "1" (Text)
            // become the bar's fill and text.
            Transform bar = lobby.chengjiuPrefabs.transform.GetChild(1);
            add<Image>("0", bar);
            add<Text>("1", bar);

            shop(root);
            // Here packs receives 7, while the level's HUD calls it with the root alone. The three
            // extra packs hang hidden under libaoPlane.
            Libao libao = packs(root, 7);
            libao.yiliaolibao = part("Yiliaolibao", libao.libaoPlane.transform, false);
            libao.zhiyuanlibao = part("Zhiyuanlibao", libao.libaoPlane.transform, false);
            libao.shouleilibao = part("Shouleilibao", libao.libaoPlane.transform, false);

            add<GuideControl>("GuideControl", root);
            add<Gold>("Gold", root);
            add<Diamond>("Diamond", root);
        }

        // A row with an Image, one child per type given (null: a bare child).
        static GameObject lobbyRow(params Type[] children)
        {
            GameObject row = add<Image>("Row").gameObject;
            for (int i = 0; i < children.Length; i++)
            {
                // Children are named by index, so a null entry still takes its slot and later
                // indices stay in place. For example, (Image, Text, null, null) gives four
                // children, with components only on 0 and 1.
                GameObject child = part("" + i, row.transform);
                if (children[i] != null) child.AddComponent(children[i]);
            }
            return row;
        }
    }
}
