/*
 * Builds static state lists sized from GameData's tables, then reads saved data over them. Awake
 * keeps a single instance and runs init. init adds one default entry per table row to each list,
 * except equipment, which gets six. It then rolls three distinct random tasks and reads the save
 * last. Entries are added in row order, so a list index matches the GameData row it was created
 * for.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBean : MonoBehaviour {

    private static GameBean _instance;

    public static GameBean Instance {
        get {
            // Falls back to a scene search when Awake has not stored an instance yet or the stored
            // one was destroyed, and returns null if the scene has no GameBean.
            if (_instance == null) {
                _instance = FindObjectOfType<GameBean>();
            }

            return _instance;
        }
    }

    public void Awake() {
        // A second GameBean is removed at once, so init never runs twice and the static lists are
        // not filled a second time.
        if (_instance != null) {
            DestroyImmediate(gameObject);
            return;
        }

        _instance = this;
        init();
    }

    public static List<PifuBean> pifuBean = new List<PifuBean>();
    public static List<JinzhanBean> jinzhanBean = new List<JinzhanBean>();
    public static List<QiangxieBean> qiangxieBean = new List<QiangxieBean>();
    public static List<ChengjiuBean> chengjiuBean = new List<ChengjiuBean>();
    public static List<RenwuBean> renwuBean = new List<RenwuBean>();
    public static List<LevelBean> levelBean = new List<LevelBean>();
    public static List<ZhuangbeiBean> zhuangbeiBean = new List<ZhuangbeiBean>();

    // 加载现存数据
    private void init() {
        newHero();
        newJinzhan();
        newQiangxie();
        newChengjiu();
        newLevel();
        newZhuangbei();

        initRenwu();

        // The save is read only after every list has its entries and the tasks are rolled.
        SaveData.read();
    }

    private void newHero() {
        for (int i = 0; i < GameData.pifuData.Count; i++) {
            PifuBean mbean = new PifuBean();
            pifuBean.Add(mbean);
        }

        Debug.Log("主角bean长度============="+pifuBean.Count);
    }

    private void newJinzhan() {
        for (int i = 0; i < GameData.jinzhanData.Count; i++) {
            JinzhanBean mbean = new JinzhanBean();
            jinzhanBean.Add(mbean);
        }
        Debug.Log("近战bean长度=============" + jinzhanBean.Count);
    }

	private void newQiangxie() {
		for (int i = 0; i < GameData.qiangxieData.Count; i++) {
			QiangxieBean mbean = new QiangxieBean();
			qiangxieBean.Add(mbean);
		}
        Debug.Log("枪械bean长度=============" + qiangxieBean.Count);
	}

    private void newChengjiu() {
        for (int i = 0; i < GameData.chengjiuData.Count; i++) {
            ChengjiuBean mbean = new ChengjiuBean();
            chengjiuBean.Add(mbean);
        }
        Debug.Log("成就bean长度=============" + chengjiuBean.Count);
    }

    private void newLevel() {
        for (int i = 0; i < GameData.levelData.Count; i++) {
            LevelBean mbean = new LevelBean();
            // Both star fields start at -1 rather than 0, so a level with no recorded result
            // differs from one with a zero result.
            mbean.star = -1;
            mbean.starYX = -1;
            levelBean.Add(mbean);
        }
        Debug.Log("关卡bean长度=============" + levelBean.Count);
    }

    private void newZhuangbei() {
        // Equipment always gets six slots, whatever GameData holds.
        for (int i = 0; i < 6; i++) {
            ZhuangbeiBean mbean = new ZhuangbeiBean();
            zhuangbeiBean.Add(mbean);
        }
        Debug.Log("装备bean长度=============" + zhuangbeiBean.Count);
    }

    #region 产生任务数据
    /// <summary>
    /// Clears the tasks, then draws random indexes into GameData.renwuData until it holds three
    /// distinct ones, each with jindu and lingqu at 0. For example, the draws 4, 4, 9, 1 give tasks
    /// 4, 9 and 1, because the repeated 4 is dropped.
    /// </summary>
    public static void initRenwu() {

        // 清楚任务
        renwuBean.Clear();

        System.Random ran = new System.Random();

        while (true) {
            int renwuIndex = ran.Next(0, GameData.renwuData.Count);

            // 是不是第一个任务
            if (renwuBean.Count == 0) {
                RenwuBean mbean = new RenwuBean();
                mbean.index = renwuIndex;
                mbean.jindu = 0;
                mbean.lingqu = 0;
                renwuBean.Add(mbean);
            }
            else {
                // 是否有相同的数据
                bool isSame = false;
                for (int i = 0; i < renwuBean.Count; i++) {
                    if (renwuBean[i].index == renwuIndex) {
                        isSame = true;
                        break;
                    }
                }
                if (!isSame) {
                    RenwuBean mbean = new RenwuBean();
                    mbean.index = renwuIndex;
                    mbean.jindu = 0;
                    mbean.lingqu = 0;
                    renwuBean.Add(mbean); 
                }
            }

            // The count is checked after every draw, so the loop ends as soon as the third
            // distinct task is added.
            if (renwuBean.Count >= 3) {
                for (int i = 0; i < renwuBean.Count; i++) {
                    Debug.Log("任务index======" + renwuBean[i].index);
                }
                break;
            }
        }
    }
    #endregion

}
