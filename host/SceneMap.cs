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
                for (int c = 0; c < 4; c++) part("" + c, button.transform);
                button.transform.GetChild(1).gameObject.AddComponent<Text>();
                for (int s = 0; s < 6; s++) part("" + s, button.transform.GetChild(2));
            }
            map.levelType = new Sprite[6];
            map.itemObj = new[] { part("item0", root), part("item1", root, false), part("item2", root, false) };
            map.lingqu = part("lingqu", root, false);
            map.lingquPrice = add<Text>("lingquPrice", map.lingqu.transform);
            map.yingchuangPanel = part("yingchuangPanel", root, false);
            // The level info panel, hidden until a level is opened, holds the objective, the powers and the item counts.
            map.levelInfoPanel = part("levelInfoPanel", root, false);
            map.levelInfoObj = part("levelInfoObj", map.levelInfoPanel.transform).transform;
            Transform info = map.levelInfoObj;
            map.levelMubiao = new GameObject[3];
            map.levelMubiaoText = new Text[3];
            map.yiyongyouNum = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                map.levelMubiao[i] = part("levelMubiao" + i, info);
                map.levelMubiaoText[i] = add<Text>("levelMubiaoText" + i, map.levelMubiao[i].transform);
                map.yiyongyouNum[i] = add<Text>("yiyongyouNum" + i, info);
            }
            map.levelID = add<Text>("levelID", info);
            map.levelPower = add<Text>("levelPower", info);
            map.power = add<Text>("power", info);

            shop(root);
            packs(root);

            add<Gold>("Gold", root);
            add<Diamond>("Diamond", root);

        }

        // The loading screen: its script loads LoadLevel.sceneName.
        static partial void loading()
        {
            add<Loading>("Loading");
        }
    }
}
