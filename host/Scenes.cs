using UnityEngine;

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
        }

        /// <summary>A new object carrying T, under parent when given.</summary>
        public static T add<T>(string name, Transform parent = null) where T : Component
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            return g.AddComponent<T>();
        }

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
            add<MyCommon>("MyCommon", root);
            add<SdkControl>("SdkControl", root);
        }
    }
}
