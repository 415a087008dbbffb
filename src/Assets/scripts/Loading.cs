/*
 * Loads the scene named in LoadLevel.sceneName asynchronously and shows its progress. It displays
 * a random tip, a percentage, a fill bar, and a marker image that moves along the bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	public Image jindutiao;
    public Image xiaolong;
    public Text text;
    public Text Tips;
    private int loadNum;

    public static bool pause = false;
    public static bool debug = false;
    public static bool win = false;
    public static bool fail = false;
    string[] tipsStr = new string[6] { "游戏中可直接点击屏幕下方的医疗包按钮，可直接恢复生命值。", "升级角色和武器可增加战斗力。", "有的敌人需要蹲下才可以攻击到。", "有时近战武器比枪械武器更加实用。", "解锁新的角色，可大幅度提升战斗力。", "援护攻击可以帮助您更好的战斗。" };

    // 用来保存异步读取结果的变量
    private AsyncOperation async;

    // 用来表示加载进度的变量
    private int progress = 0;
    void Start()
    {
        loadNum = 0;
        jindutiao.fillAmount = 0;
        System.Random rd = new System.Random();
        // The upper bound is exclusive, so the index covers every tip.
        int index = rd.Next(0, tipsStr.Length);
        Tips.text = "温馨提示：" + tipsStr[index];
        Debug.Log("Loading Scene Name: " + LoadLevel.sceneName);
        StartCoroutine(loadScene());
    }
    
    void Update()
    {
        // Scaling by 1.111 maps a progress of 0.9 to about 100%.
        text.text = (int)(async.progress*100*1.111f) + "%";
        jindutiao.fillAmount = async.progress*1.111f;
        // The marker's x runs from -348 when the bar is empty to +348 when it is full.
        xiaolong.rectTransform.anchoredPosition = new Vector2(-348 + jindutiao.fillAmount * 696, 27);
    }

    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(LoadLevel.sceneName);
        yield return async;
    }
}
