// Stand-in for Unity's services (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Events): Time, Application, Screen, Input,
// Debug, PlayerPrefs kept in a file, Resources text, GUILayout labels, Gizmos, scenes and events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
        internal static void reset() { deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, LinuxPlayer = 13, Android = 11 }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// The platform is fixed at LinuxPlayer whatever the machine, unlike Unity, which reports
        /// the platform the game is running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>The save folder; the host and tests point it at a folder of their own.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-save");
        public static string dataPath => AppContext.BaseDirectory;
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Quit only sets quitRequested and logs a line, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// OpenURL only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 and can be set, unlike Unity, where Screen.width
        /// and height are read-only and give the window's size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum KeyCode
    {
        Escape = 27, Space = 32,
        A = 97, D = 100, E, F, J = 106, K, L, R = 114, T = 116, U = 117,
        Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        /// <summary>The host's keyboard: a key goes down or up before the next frame.</summary>
        public static void setKey(KeyCode k, bool isDown)
        {
            if (isDown) { if (held.Add(k)) down.Add(k); }
            else if (held.Remove(k)) up.Add(k);
        }
        public static void setAxis(string name, float value) { axes[name] = value; }
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetMouseButton(int b) => held.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => down.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => up.Contains(KeyCode.Mouse0 + b);
        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
        /// name its input settings do not define.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        internal static void endFrame() { down.Clear(); up.Clear(); }
        internal static void reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
    }

    public class Logger { public bool logEnabled = true; }
    public static class Debug
    {
        public static Logger logger { get; } = new Logger();
        /// <summary>Where log lines go; the host writes them to standard output.</summary>
        public static Action<string> output = Console.WriteLine;
        public static void Log(object message) { if (logger.logEnabled) output(message?.ToString() ?? "Null"); }
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) { Engine.errors.Add(message?.ToString()); Log(message); }
        public static void LogException(Exception e) => Engine.report(e);
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static bool dirty;
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> data => prefs ??= load();
        static Dictionary<string, string> load() =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        internal static void reload() { flush(); prefs = null; }
        internal static void flush() { if (dirty) Save(); }
        static void set(string key, string value) { data[key] = value; dirty = true; }
        static string get(string key) => data.TryGetValue(key, out string v) ? v : null;
        public static void SetInt(string key, int value) => set(key, "i" + value);
        public static void SetFloat(string key, float value) => set(key, "f" + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => set(key, "s" + value);
        public static int GetInt(string key, int def = 0) => get(key) is string v && v[0] == 'i' ? int.Parse(v.Substring(1)) : def;
        public static float GetFloat(string key, float def = 0) => get(key) is string v && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : def;
        public static string GetString(string key, string def = "") => get(key) is string v && v[0] == 's' ? v.Substring(1) : def;
        public static void DeleteAll() { data.Clear(); dirty = true; }
        /// <summary>Writes the file; the engine also writes it at the end of each frame that changed it.</summary>
        public static void Save()
        {
            dirty = false;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(data));
        }
    }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public static class Resources
    {
        /// <summary>Reads Resources/name.txt from the program's folder as a TextAsset.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Only name.txt files are read, and only as a TextAsset, so any other T gives null,
            // unlike Unity, which loads any asset type from a Resources folder.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T : null;
        }
    }

    public static class GUILayout
    {
        /// <summary>The labels drawn by OnGUI in the last frame, for the host's screen.</summary>
        public static readonly List<string> labels = new List<string>();
        public static void Label(string text) => labels.Add(text);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 c, float r) { }
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode) => Engine.requestScene(name, mode == LoadSceneMode.Additive);
        public static AsyncOperation LoadSceneAsync(string name) => Engine.loadAsync(name);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void Invoke(T0 v) { foreach (UnityAction<T0> a in calls.ToArray()) a(v); }
    }
}
