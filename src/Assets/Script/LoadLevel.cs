/*
 * Changes scenes through SceneManager three ways: loadLevel keeps the target in the static
 * sceneName, which outlives the scene change, and opens Loading instead; loadNewLevel replaces the
 * scene; loadLevelAdd adds one on top.
 */
using UnityEngine.SceneManagement;

public class LoadLevel
{
    public enum SceneName
    {
        Start,
        Lobby,
        Map,
        Loading,
        Game_HUD,
    }

    // 要通过Loading加载的场景名
    public static string sceneName = SceneName.Start.ToString();

    // 经过Loading画面加载
    public static void loadLevel(string name)
    {
        sceneName = name;
        SceneManager.LoadScene(SceneName.Loading.ToString());
    }

    // 直接加载
    public static void loadNewLevel(string name)
    {
        SceneManager.LoadScene(name);
    }

    // 叠加加载
    public static void loadLevelAdd(string name)
    {
        SceneManager.LoadScene(name, LoadSceneMode.Additive);
    }
}
