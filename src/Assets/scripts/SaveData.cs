/*
 * Writes the game's persistent state to PlayerPrefs and reads it back into the static GameData and
 * GameBean stores. save writes currency, settings, sign-in counters and per-index records for
 * items, levels, gear, skins, achievements and tasks. read restores the same keys and fills in
 * starter defaults where nothing is stored. Per-index keys are built as a name plus the list
 * index, so both methods depend on the lists keeping the same order. read also starts a coroutine
 * that counts online seconds and flags online rewards as their time comes.
 */
using UnityEngine;
using System.Collections;

public class SaveData  {

    /// <summary>
    /// Seconds counted by updateTime. It is restored from "ZaixianTime" in read.
    /// </summary>
    public static int miao;

    public static void save()
    {
        // Increases on every save and is stored as a string because it is a long.
        GameData.ram += 1;
        PlayerPrefs.SetString("ram", string.Empty + GameData.ram);

        PlayerPrefs.SetString("oldMailIDs", GameData.oldMailIDs);
        // The key "severTime" must stay identical to the one read back in read.
        PlayerPrefs.SetString("severTime", GameData.serverTime);

        PlayerPrefs.SetInt("guideProgress", GameData.guideProgress);
        PlayerPrefs.SetInt("zhangID", GameData.zhangID);
        PlayerPrefs.SetInt("guanID", GameData.guanID);

        // isBuyXinShouBox is stored as an int.
        PlayerPrefs.SetInt("isBuyXinShouBox", GameData.isBuyXinShouBox);

        PlayerPrefs.SetInt("Yinyue", GameData.yinyue);
        PlayerPrefs.SetInt("Yinxiao", GameData.yinxiao);

        PlayerPrefs.SetInt("Qiandao", GameData.qiandaoNum);
        PlayerPrefs.SetInt("Buqian", GameData.buqianNum);
        PlayerPrefs.SetInt("Lianxuqiandao", GameData.lianxuqiandaoNum);
        PlayerPrefs.SetInt("Jinriqiandao", GameData.jinriqiandao);
        PlayerPrefs.SetInt("Gold", GameData.gold);
        PlayerPrefs.SetInt("Diamond", GameData.diamond);

        // Items are keyed by their list index, so reordering a list makes later reads land on the
        // wrong entries.
        for (int i = 0; i < GameData.itemData.Count; i++)
        {
            PlayerPrefs.SetInt("itemNum" + i, GameData.itemData[i].num);
        }
        for (int i = 0; i < GameData.zaixianjiangliData.Count; i++)
        {
            // The loop count comes from zaixianjiangliData, while the values are taken from
            // zaixianLingqu.
            PlayerPrefs.SetInt("ZaixianLingqu" + i, GameData.zaixianLingqu[i]);
        }
        for (int i = 0; i < GameBean.levelBean.Count; i++)
        {
            PlayerPrefs.SetInt("LevelStar" + i, GameBean.levelBean[i].star);
            PlayerPrefs.SetInt("LevelStarYX" + i, GameBean.levelBean[i].starYX);
        }
        for (int i = 0; i < GameBean.jinzhanBean.Count; i++)
        {
            PlayerPrefs.SetInt("JinzhanLv" + i, GameBean.jinzhanBean[i].lv);
            PlayerPrefs.SetInt("JinzhanYongyou" + i, GameBean.jinzhanBean[i].yongyou);
            PlayerPrefs.SetInt("JinzhanZhuangbei" + i, GameBean.jinzhanBean[i].zhuangbei);
        }
        for (int i = 0; i < GameBean.qiangxieBean.Count; i++)
        {
            PlayerPrefs.SetInt("QiangxieLv" + i, GameBean.qiangxieBean[i].lv);
            PlayerPrefs.SetInt("QiangxieYongyou" + i, GameBean.qiangxieBean[i].yongyou);
            PlayerPrefs.SetInt("QiangxieZidanNum" + i, GameBean.qiangxieBean[i].zidanNum);
            PlayerPrefs.SetInt("QiangxieDanjiaNum" + i, GameBean.qiangxieBean[i].danjiaNum);
            PlayerPrefs.SetInt("QiangxieZhuangbei" + i, GameBean.qiangxieBean[i].zhuangbei);
        }
        for (int i = 0; i < GameBean.pifuBean.Count; i++)
        {
            PlayerPrefs.SetInt("PifuLv" + i, GameBean.pifuBean[i].lv);
            PlayerPrefs.SetInt("PifuYongyou" + i, GameBean.pifuBean[i].yongyou);
            PlayerPrefs.SetInt("PifuZhuangbei" + i, GameBean.pifuBean[i].zhuangbei);
        }
        for (int i = 0; i < GameBean.zhuangbeiBean.Count; i++)
        {
            PlayerPrefs.SetInt("ZhuangbeiID" + i, GameBean.zhuangbeiBean[i].id);
        }
        for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
        {
            PlayerPrefs.SetFloat("ChengjiuJindu" + i, GameBean.chengjiuBean[i].jindu);
            PlayerPrefs.SetInt("ChengjiuLingqu" + i, GameBean.chengjiuBean[i].lingqu);
        }

        PlayerPrefs.SetInt("tryOnMapID", GameData.tryOnMapID);

        // The task count is stored so that read can tell whether a full set of tasks was saved.
        PlayerPrefs.SetInt("RenwuNum", GameBean.renwuBean.Count);
        for (int i = 0; i < GameBean.renwuBean.Count; i++)
        {
            PlayerPrefs.SetInt("RenwuIndex" + i, GameBean.renwuBean[i].index);
            PlayerPrefs.SetInt("RenwuJindu" + i, GameBean.renwuBean[i].jindu);
            PlayerPrefs.SetInt("RenwuLingqu" + i, GameBean.renwuBean[i].lingqu);
        }

        // Flushes every pending key to disk, including keys set earlier by saveZaixianTime or
        // saveOneTime.
        PlayerPrefs.Save();

        Debug.Log("保存完毕  钻石=" + GameData.diamond + " GameData.ram==" + GameData.ram);
    }

    public static void read()
    {
        // A new player gets "0" and therefore ram 0.
        GameData.ram = long.Parse(PlayerPrefs.GetString("ram", "0")); 
        GameData.oldMailIDs = PlayerPrefs.GetString("oldMailIDs", string.Empty);
        // With no stored value, the current serverTime is kept.
        GameData.serverTime = PlayerPrefs.GetString("severTime", GameData.serverTime);

        GameData.guideProgress = PlayerPrefs.GetInt("guideProgress", GameData.guideProgress);
        GameData.zhangID = PlayerPrefs.GetInt("zhangID");
        GameData.guanID = PlayerPrefs.GetInt("guanID");

        // A missing key defaults to 0.
        GameData.isBuyXinShouBox = PlayerPrefs.GetInt("isBuyXinShouBox", 0);

        GameData.yinyue = PlayerPrefs.GetInt("Yinyue", 1);
        GameData.yinxiao = PlayerPrefs.GetInt("Yinxiao", 1);
        GameData.qiandaoNum = PlayerPrefs.GetInt("Qiandao");
        GameData.buqianNum = PlayerPrefs.GetInt("Buqian");
        GameData.lianxuqiandaoNum = PlayerPrefs.GetInt("Lianxuqiandao");
        GameData.jinriqiandao = PlayerPrefs.GetInt("Jinriqiandao");
        GameData.qiandaoTime = PlayerPrefs.GetString("QiandaoTime");
        // Today's sign-in flag is cleared when the stored sign-in date is not today's short date,
        // so it resets daily.
        if (GameData.qiandaoTime != System.DateTime.Now.ToShortDateString())
        {
            GameData.jinriqiandao = 0;
        }
        GameData.oneTime = PlayerPrefs.GetString("OneTime");
        // A player with no saved gold starts with 600.
        GameData.gold = PlayerPrefs.GetInt("Gold", 600);
        GameData.diamond = PlayerPrefs.GetInt("Diamond");
        GameData.shenmiIndex = PlayerPrefs.GetInt("shenmi");

        for (int i = 0; i < GameData.itemData.Count; i++)
        {
            // Items with no stored count start at 10.
            GameData.itemData[i].num = PlayerPrefs.GetInt("itemNum" + i, 10);
        }

        miao = PlayerPrefs.GetInt("ZaixianTime");
        for (int i = 0; i < GameData.zaixianjiangliData.Count; i++)
        {
            GameData.zaixianLingqu[i] = PlayerPrefs.GetInt("ZaixianLingqu" + i);
        }
        // Starts the per-second online timer on the GameData instance.
        GameData.Instance.StartCoroutine(updateTime());

        // -1 marks levels with no stored record. The loop count comes from levelData, while the
        // writes go to levelBean.
        for (int i = 0; i < GameData.levelData.Count; i++)
        {
            GameBean.levelBean[i].star = PlayerPrefs.GetInt("LevelStar" + i, -1);
            GameBean.levelBean[i].starYX = PlayerPrefs.GetInt("LevelStarYX" + i, -1);
        }
        // Level 0 is always given 0 instead of -1, so it has a real record even on a new save.
        if (GameBean.levelBean[0].star == -1)
        {
            GameBean.levelBean[0].star = 0;
        }
        if (GameBean.levelBean[0].starYX == -1)
        {
            GameBean.levelBean[0].starYX = 0;
        }
        // When the unlock-all option is on, the first 48 levels get 3 stars in both modes and any
        // saved values are overwritten.
        if (FrameworkInit.Instance.isOpenAllLevel)
        {
            for (int i = 0; i < 48; i++)
            {
                GameBean.levelBean[i].star = 3;
                GameBean.levelBean[i].starYX = 3;
            }
        }

        for (int i = 0; i < GameBean.jinzhanBean.Count; i++)
        {
            GameBean.jinzhanBean[i].lv = PlayerPrefs.GetInt("JinzhanLv" + i);
            GameBean.jinzhanBean[i].yongyou = PlayerPrefs.GetInt("JinzhanYongyou" + i);
            GameBean.jinzhanBean[i].zhuangbei = PlayerPrefs.GetInt("JinzhanZhuangbei" + i);
        }
        // With nothing stored, melee entry 0 is marked owned and equipped. The gun and skin blocks
        // below do the same for their entry 0.
        if (GameBean.jinzhanBean[0].yongyou < 1)
        {
            GameBean.jinzhanBean[0].yongyou = 1;
            GameBean.jinzhanBean[0].zhuangbei = 1;
        }

        for (int i = 0; i < GameBean.qiangxieBean.Count; i++)
        {
            GameBean.qiangxieBean[i].lv = PlayerPrefs.GetInt("QiangxieLv" + i);
            GameBean.qiangxieBean[i].yongyou = PlayerPrefs.GetInt("QiangxieYongyou" + i);
            GameBean.qiangxieBean[i].zidanNum = PlayerPrefs.GetInt("QiangxieZidanNum" + i);
            GameBean.qiangxieBean[i].danjiaNum = PlayerPrefs.GetInt("QiangxieDanjiaNum" + i);
            GameBean.qiangxieBean[i].zhuangbei = PlayerPrefs.GetInt("QiangxieZhuangbei" + i);
        }
        if (GameBean.qiangxieBean[0].yongyou < 1)
        {
            GameBean.qiangxieBean[0].yongyou = 1;
            GameBean.qiangxieBean[0].zhuangbei = 1;
        }

        for (int i = 0; i < GameBean.pifuBean.Count; i++)
        {
            GameBean.pifuBean[i].lv = PlayerPrefs.GetInt("PifuLv" + i);
            GameBean.pifuBean[i].yongyou = PlayerPrefs.GetInt("PifuYongyou" + i);
            GameBean.pifuBean[i].zhuangbei = PlayerPrefs.GetInt("PifuZhuangbei" + i);
        }
        if (GameBean.pifuBean[0].yongyou < 1)
        {
            GameBean.pifuBean[0].yongyou = 1;
            GameBean.pifuBean[0].zhuangbei = 1;
        }

        // Six equipment slots are read, defaulting to -1. When slot 0 has no record, slots 0, 1
        // and 5 are set to 0.
        for (int i = 0; i < 6; i++)
        {
            GameBean.zhuangbeiBean[i].id = PlayerPrefs.GetInt("ZhuangbeiID" + i, -1);
        }
        if (GameBean.zhuangbeiBean[0].id < 0)
        {
            GameBean.zhuangbeiBean[0].id = 0;
            GameBean.zhuangbeiBean[1].id = 0;
            GameBean.zhuangbeiBean[5].id = 0;
        }

        // The task list is rebuilt from scratch. Only exactly three stored tasks are restored.
        GameBean.renwuBean.Clear();
        if (PlayerPrefs.GetInt("RenwuNum") == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                RenwuBean ren = new RenwuBean();
                ren.index = PlayerPrefs.GetInt("RenwuIndex" + i);
                ren.jindu = PlayerPrefs.GetInt("RenwuJindu" + i);
                ren.lingqu = PlayerPrefs.GetInt("RenwuLingqu" + i);
                GameBean.renwuBean.Add(ren);
            }
        }
        else
        {
            // Otherwise new tasks are generated and saved at once, which also increments ram and
            // writes every other key.
            GameBean.initRenwu();
            SaveData.save();
        }

        for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
        {
            GameBean.chengjiuBean[i].jindu = PlayerPrefs.GetFloat("ChengjiuJindu" + i);
            GameBean.chengjiuBean[i].lingqu = PlayerPrefs.GetInt("ChengjiuLingqu" + i);
            // Achievements of type 11 or 12 always get progress of at least 1.
            if (GameData.chengjiuData[i].type == 11 || GameData.chengjiuData[i].type == 12)
            {
                if (GameBean.chengjiuBean[i].jindu < 1)
                {
                    GameBean.chengjiuBean[i].jindu = 1;
                }
            }
        }

        GameData.tryOnMapID = PlayerPrefs.GetInt("tryOnMapID", 0);

        Debug.Log("读取完毕  钻石=" + GameData.diamond);
    }

    public static void saveZaixianTime()
    {
        // Only sets the key. It reaches disk on the next PlayerPrefs.Save or when the app quits.
        PlayerPrefs.SetInt("ZaixianTime", miao);
    }
    public static void saveOneTime()
    {
        // Records the first-seen time once and never overwrites it later.
        if (string.IsNullOrEmpty(GameData.oneTime))
        {
            GameData.oneTime = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("OneTime", System.DateTime.Now.ToString());
        }
    }

    public static void saveQiandaoTime()
    {
        // Uses the same short-date format that read compares against to reset the daily flag.
        GameData.qiandaoTime = System.DateTime.Now.ToShortDateString();
        PlayerPrefs.SetString("QiandaoTime", GameData.qiandaoTime);
    }

    static IEnumerator updateTime()
    {
        while (true)
        {
            // Each loop waits one second, adds a second to miao, stores it, and checks every
            // online reward.
            yield return new WaitForSeconds(1.0f);
            miao += 1;
            saveZaixianTime();
            for (int i = 0; i < GameData.zaixian.Length; i++)
            {
                checkZaixian(i);
            }
        }
    }

    public static void checkZaixian(int id)
    {
        if (GameData.zaixian[id] == 0)
        {
            // A reward becomes claimable (1) once whole minutes reach its threshold. For example,
            // miao 659 gives 10 minutes, which meets a threshold of 10. Rewards not at 0 are left
            // alone.
            if (miao / 60 >= GameData.zaixianTime[id])
            {
                GameData.zaixian[id] = 1;
            }
        }
    }

    public static void delAll()
    {
        // Erases every PlayerPrefs key, not just those written here.
        PlayerPrefs.DeleteAll();
    }
}
