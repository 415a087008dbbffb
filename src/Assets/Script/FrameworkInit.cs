/*
 * Sets up the long-lived framework object: Awake stores the static Instance, turns logging off on
 * Android, keeps the object across scene loads, loads the configured start scene and picks a
 * download folder by platform. Start then caps the frame rate at 45 and loads the bullet data.
 */
using UnityEngine;

public class FrameworkInit : MonoBehaviour {

    // ------------------------------引用-----------------------------

    public static FrameworkInit Instance;
    public bool isOpenAllLevel = false; // Test 打开了所有关卡

    // REF【init】
    public GameObject gameCamera;
    public GameObject gameWorldCanvas;
    public GameObject[] player;
    public GameObject[] liaoJi;

    public GameObject hitNum1;
    public GameObject hitNum2;
    public GameObject hitBaoji;
    public GameObject hitBisha;

    // ------------------------------引用-----------------------------

    // ------------------------------变量-----------------------------
    // 联网
    public bool isNet = true;

    // 是否需要下载保存
    public bool isSvnSave = true;

    // 是否引导
    public bool isShowGuide = true;

    // 起始画面
    public LoadLevel.SceneName startScene = LoadLevel.SceneName.Lobby;

    // 重力
    public static float gravity = 45;

    // 帧速率
    public static float dTime = 0.02200f;

    // 下载地址
    public static string downPath;
    // ------------------------------变量-----------------------------



	void Awake () {
        Instance = this;
        if (Application.platform == RuntimePlatform.Android) {
            Debug.logger.logEnabled = false;
        }
        // Keeping this object alive lets later scenes keep reading Instance and its inspector
        // flags, such as isShowGuide, which GuideControl checks.
        DontDestroyOnLoad(gameObject);
        init();
	}

    public void Start() {
        Application.targetFrameRate = 45;
        BulletData.load();
    }

    void init() {
        LoadLevel.loadNewLevel(startScene.ToString());

        if (Application.platform == RuntimePlatform.WindowsEditor) {
            downPath = Application.dataPath + "/Resources/DownLoad/";
        }
        else if (Application.platform == RuntimePlatform.Android) {
            // On any platform other than the Windows editor and Android, downPath stays null.
            downPath = Application.persistentDataPath + "/";
        }
    }
}
