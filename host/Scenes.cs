using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// What the Unity scenes hold, written as set-ups: the objects carrying the game's scripts, with the array lengths
    /// the code indexes. Art (texts, images, sprites, sounds, effects) is left unassigned and filled with blank placeholders.
    /// </summary>
    public static partial class Scenes
    {
        public static void register()
        {
            Engine.registerScene("Launcher", launcher);
            Engine.registerScene("GameStart", gameStart);
            Engine.registerScene("Start", () => startScreen());
            Engine.registerScene("Lobby", () => lobby());
            Engine.registerScene("Map", () => map());
            Engine.registerScene("Loading", () => loading());
            Engine.registerScene("Game_HUD", () => gameHud());
            for (int chapter = 0; chapter < 4; chapter++)
                for (int n = 0; n < 12; n++)
                    Engine.registerScene("Level" + chapter + "_" + n, () => level());
            Engine.registerScene("Level001", () => tutorial());
            Engine.registerScene("Level003", () => level()); // the try-on levels Map loads
            Engine.registerScene("Level005", () => level());
            Engine.registerScene("WingPlaneTest", () => wingPlaneTest());
        }

        // Each scene's set-up is in a file of its own.
        static partial void startScreen();
        static partial void lobby();
        static partial void map();
        static partial void loading();
        static partial void gameHud();
        static partial void level();
        static partial void tutorial();
        static partial void wingPlaneTest();
        static partial void levelPrefabs(FrameworkInit fw, MyCommon common);
        static partial void placeEnemies(LevelControl lc);
        static partial void placeMapPieces(LevelControl lc);

        /// <summary>A plain child object; a panel the code opens starts hidden (active false).</summary>
        public static GameObject part(string name, Transform parent, bool active = true)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent, false);
            g.SetActive(active);
            return g;
        }

        /// <summary>The gift packs as each screen that sells them holds them: the pack panels, the notice board and the pay dialog
        /// hidden until opened, and the buttons the code indexes.</summary>
        static Libao packs(Transform parent, int buttons = 8)
        {
            Libao libao = add<Libao>("Libao", parent);
            libao.buyType = new Sprite[4];
            libao.closeType = new Sprite[2];
            libao.buy = new Image[buttons];
            libao.close = new Image[buttons];
            libao.price = new Text[buttons];
            libao.shou = new GameObject[buttons];
            libao.xuanzhong = new GameObject[2];
            libao.libaoPlane = part("libaoPlane", libao.transform, false);
            libao.libao = new Transform[8];
            for (int i = 0; i < 8; i++) libao.libao[i] = part("libao" + i, libao.libaoPlane.transform, false).transform;
            libao.gonggaoPanel = part("gonggaoPanel", libao.transform, false);
            libao.gonggaoText = add<Text>("gonggaoText", libao.gonggaoPanel.transform);
            libao.payObj = part("payObj", libao.transform, false);
            libao.itemName = add<Text>("itemName", libao.payObj.transform);
            libao.itemPrice = add<Text>("itemPrice", libao.payObj.transform);
            return libao;
        }

        /// <summary>The shop of gold and diamonds, as each screen that sells them holds it: its panel hidden until opened, with a
        /// tab of packs, gold and diamonds, their price texts, and the bought-items panel.</summary>
        static void shop(Transform parent)
        {
            Shop shop = add<Shop>("Shop", parent);
            shop.toggle = new Toggle[3];
            shop.huodeIconSprite = new Sprite[6];
            shop.shangchengPlane = part("shangchengPlane", shop.transform, false);
            shop.allObj = shop.shangchengPlane.transform;
            shop.libaoObj = part("libaoObj", shop.allObj, false);
            shop.goldObj = part("goldObj", shop.allObj, false);
            shop.diamondObj = part("diamondObj", shop.allObj, false);
            shop.goldPrice = new Text[GameData.goldData.Count];
            shop.diamondPrice = new Text[GameData.diamondData.Count];
            for (int i = 0; i < shop.goldPrice.Length; i++) shop.goldPrice[i] = add<Text>("goldPrice" + i, shop.goldObj.transform);
            for (int i = 0; i < shop.diamondPrice.Length; i++) shop.diamondPrice[i] = add<Text>("diamondPrice" + i, shop.diamondObj.transform);
            shop.huodePlane = part("huodePlane", shop.transform, false);
        }

        /// <summary>A new object carrying T, under parent when given.</summary>
        public static T add<T>(string name, Transform parent = null) where T : Component => part(name, parent).AddComponent<T>();

        static void launcher()
        {
            add<Launcher>("Launcher").logo = new GameObject[3];
        }

        // Kept for the whole run: FrameworkInit calls DontDestroyOnLoad on its object, which holds the others.
        static void gameStart()
        {
            FrameworkInit fw = add<FrameworkInit>("FrameworkInit");
            fw.startScene = LoadLevel.SceneName.Start;
            Transform root = fw.transform;
            add<GameData>("GameData", root);
            add<GameBean>("GameBean", root);
            Music music = add<Music>("Music", root);
            music.ss = music.gameObject.AddComponent<SoundRes>();
            levelPrefabs(fw, add<MyCommon>("MyCommon", root));
            add<SdkControl>("SdkControl", root);
            add<FPS>("FPS", root);
        }
    }
}
