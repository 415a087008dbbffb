using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The level map: one OpenLevel button per level (named by its index; child 1 its number, child 2 its stars at 3-5,
        // child 3 the "last entered" mark), the level info and trial panels, the shop, the packs and the purses.
        static partial void map()
        {
            Map map = add<Map>("Map");
            Transform root = map.transform;
            int levels = GameData.levelData.Count;
            map.levelIcon = new Image[levels];
            for (int i = 0; i < levels; i++)
            {
                OpenLevel button = add<OpenLevel>("" + i, root);
                map.levelIcon[i] = button.gameObject.AddComponent<Image>();
                for (int c = 0; c < 4; c++) child("" + c, button.transform);
                button.transform.GetChild(1).gameObject.AddComponent<Text>();
                for (int s = 0; s < 6; s++) child("" + s, button.transform.GetChild(2));
            }
            map.levelType = new Sprite[6];
            map.itemObj = new[] { child("item0", root).gameObject, hidden("item1", root), hidden("item2", root) };
            map.lingqu = hidden("lingqu", root);
            map.lingquPrice = add<Text>("lingquPrice", map.lingqu.transform);
            map.yingchuangPanel = hidden("yingchuangPanel", root);
            // The level info panel, hidden until a level is opened, holds the objective, the powers and the item counts.
            map.levelInfoPanel = hidden("levelInfoPanel", root);
            map.levelInfoObj = child("levelInfoObj", map.levelInfoPanel.transform);
            Transform info = map.levelInfoObj;
            map.levelMubiao = new GameObject[3];
            map.levelMubiaoText = new Text[3];
            map.yiyongyouNum = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                map.levelMubiao[i] = child("levelMubiao" + i, info).gameObject;
                map.levelMubiaoText[i] = add<Text>("levelMubiaoText" + i, map.levelMubiao[i].transform);
                map.yiyongyouNum[i] = add<Text>("yiyongyouNum" + i, info);
            }
            map.levelID = add<Text>("levelID", info);
            map.levelPower = add<Text>("levelPower", info);
            map.power = add<Text>("power", info);

            Shop shop = add<Shop>("Shop", root);
            shop.toggle = new Toggle[3];
            shop.huodeIconSprite = new Sprite[6];
            shop.shangchengPlane = hidden("shangchengPlane", shop.transform);
            shop.allObj = shop.shangchengPlane.transform;
            shop.libaoObj = hidden("libaoObj", shop.allObj);
            shop.goldObj = hidden("goldObj", shop.allObj);
            shop.diamondObj = hidden("diamondObj", shop.allObj);
            shop.goldPrice = new Text[GameData.goldData.Count];
            shop.diamondPrice = new Text[GameData.goldData.Count];
            for (int i = 0; i < shop.goldPrice.Length; i++)
            {
                shop.goldPrice[i] = add<Text>("goldPrice" + i, shop.goldObj.transform);
                shop.diamondPrice[i] = add<Text>("diamondPrice" + i, shop.diamondObj.transform);
            }
            shop.huodePlane = hidden("huodePlane", shop.transform);

            Libao libao = add<Libao>("Libao", root);
            libao.buyType = new Sprite[4];
            libao.closeType = new Sprite[2];
            libao.buy = new Image[8];
            libao.close = new Image[8];
            libao.price = new Text[8];
            libao.shou = new GameObject[8];
            libao.xuanzhong = new GameObject[2];
            libao.libaoPlane = hidden("libaoPlane", libao.transform);
            libao.libao = new Transform[8];
            for (int i = 0; i < 8; i++) libao.libao[i] = hidden("libao" + i, libao.libaoPlane.transform).transform;
            libao.gonggaoPanel = hidden("gonggaoPanel", libao.transform);
            libao.gonggaoText = add<Text>("gonggaoText", libao.gonggaoPanel.transform);
            libao.payObj = hidden("payObj", libao.transform);
            libao.itemName = add<Text>("itemName", libao.payObj.transform);
            libao.itemPrice = add<Text>("itemPrice", libao.payObj.transform);

            add<Gold>("Gold", root);
            add<Diamond>("Diamond", root);

            static Transform child(string name, Transform parent)
            {
                var g = new GameObject(name);
                g.transform.SetParent(parent, false);
                return g.transform;
            }
            // A panel the scene keeps hidden until the code opens it.
            static GameObject hidden(string name, Transform parent)
            {
                GameObject g = child(name, parent).gameObject;
                g.SetActive(false);
                return g;
            }
        }

        // The loading screen: its script loads LoadLevel.sceneName.
        static partial void loading()
        {
            add<Loading>("Loading");
        }
    }
}
