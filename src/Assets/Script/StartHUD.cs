/*
 * Drives the start screen: Start parks the top and bottom bars off screen, syncs the two audio
 * toggles from GameData, restarts the seven-day reward cycle once it is used up, caches the seven
 * reward slots and requests mails, and after 4.2 s slides the bars in and opens the reward panel.
 * Popups share one pattern: open activates the panel and bounces its child from scale 0 to 1, and
 * close shrinks it to 0 and deactivates the panel in the tween's OnComplete callback. Mail rows
 * are built from GameData.mails and named by index, and that index later selects both the mail
 * data and its row. Rewards from mails, daily claims and the bulk purchase use the same type codes
 * 0 to 4.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StartHUD : MonoBehaviour
{

    public Transform parent;
    public GameObject topPanel,bottomPanel;
    public GameObject shezhiPanel;
    public Transform shezhiObj;
    public GameObject[] shezhiInfoPanel;
    public Toggle yinyue, yinxiao;
    public Transform mailParent;
    public GameObject mail;
    public Sprite[] mailBg;
    public GameObject zanwuyoujian;
    public Sprite[] icon;

    public GameObject mailInfoPanel;
    public Transform mailInfoObj;
    public Text biaoti, fajianren, shijian, info;
    public Image[] mailInfoIcon;
    public Text[] mailInfoNum;

    public GameObject duihuanPanel;
    public Transform duihuanObj;

    public GameObject tuichuPanel;
    public Transform tuichuObj;

    public GameObject qiandaoPanel;
    public Transform qiandaoObjPanel;
    public GameObject quanbugoumai;
    public GameObject quanbulingqu;
    public Text quanbugoumaiPrice;

    public GameObject gengduoyouxi;
    public Text guanyu;

    /// <summary>
    /// Fixed about text that showMoreGame writes into the guanyu label.
    /// </summary>
    private string guanyuStr = "斗龙战士4重甲龙\n" + "游戏类型：射击类\n" + "游戏版本：V1.0\n" + "免责声明：\n" + "本游戏版权归北京哥瑞拉科技有限公司 所有\n" + "，游戏中的文字、图片等内容均为游戏版权所有\n" + "者的个人态度或立场，炫彩互动（中国电信）\n" + "对此不承担任何法律责任。";

    /// <summary>
    /// Set by Awake; if Instance is read before any Awake has run, the getter falls back to a scene
    /// search, which yields null when no StartHUD exists.
    /// </summary>
    private static StartHUD _instance;
    public static StartHUD Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StartHUD>();
            }

            return _instance;
        }
    }
    public void Awake()
    {
        // Overwrites any earlier value, so the most recently awakened StartHUD is the one
        // returned, for example after this scene is loaded again.
        _instance = this;
    }


    /// <summary>
    /// Static, so it outlives scene reloads: the start music is started only on the first Start in
    /// a run, not every time this screen comes back.
    /// </summary>
    public static bool startMusic = true;
    // Use this for initialization
    void Start()
    {
        init();
        // Mails arrive asynchronously; tab 3 builds its rows from whatever GameData.mails holds
        // when it is first opened.
        StartCoroutine(MyHttp.Instance.GetMails());
        if (startMusic)
        {
            Music.Instance().playMusic(0);
            startMusic = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back key opens the quit dialog instead of leaving; other platforms ignore
        // Escape here.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                openTuichu();
            }
        }
    }

    public Text cdkText;
    //..................子对象...................
    void init()
    {
        // Bars start out of view (top at y 70, bottom at y -500) so showPanel can tween them to
        // -55 and 0.
        topPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 70);
        bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -500);
        if (GameData.yinyue == 1)
        {
            yinyue.isOn = true;
        }
        else
        {
            yinyue.isOn = false;
        }
        if (GameData.yinxiao == 1)
        {
            yinxiao.isOn = true;
        }
        else
        {
            yinxiao.isOn = false;
        }

        // Once all seven days are claimed the cycle restarts: the stored claim time is cleared and
        // the three counters go back to 0 before the slots are drawn, so the first slot shows as
        // claimable.
        if (GameData.qiandaoNum >= 7)
        {
            GameData.oneTime = null;
            SaveData.saveOneTime();
            GameData.qiandaoNum = 0;
            GameData.buqianNum = 0;
            GameData.lianxuqiandaoNum = 0;
            SaveData.save();
        }
        for (int i = 0; i < 7; i++)
        {
            initQiandao(i);
        }
        // Invoke looks the method up by name, so renaming showPanel breaks this call without a
        // compile error.
        Invoke("showPanel", 4.2f);
    }
    void showPanel()
    {
        topPanel.GetComponent<RectTransform>().DOAnchorPosY(-55, 0.3f).SetEase(Ease.OutQuart);
        bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(0, 0.3f).SetEase(Ease.OutQuart);
        // openQiandao can return without showing anything, depending on the two switches in
        // GameData.
        openQiandao();
    }

    //...................兑换................

    public void openDuihuan()
    {
        Music.Instance().playSound(0);
        // A netWorkState of 1 shows a tip instead of the redeem dialog; any other value opens it.
        if (GameData.netWorkState == 1)
        {
            GameData.Instance.openTips("请开启联网并重新启动游戏");
            return;
        }
        duihuanPanel.SetActive(true);
        duihuanObj.localScale = new Vector3(0, 0, 0);
        duihuanObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }
    public void closeDuihuan()
    {
        Music.Instance().playSound(0);
        // The panel stays active while the 0.3 s shrink runs and is hidden only in the completion
        // callback.
        duihuanObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeDuihuan1);
    }
    void closeDuihuan1()
    {
        duihuanPanel.SetActive(false);
    }

    //..............设置.......................

    public void openShezhi()
    {
        Music.Instance().playSound(0);
        shezhiPanel.SetActive(true);
        shezhiObj.localScale = new Vector3(0, 0, 0);
        shezhiObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }
    public void closeShezhi()
    {
        Music.Instance().playSound(0);
        shezhiObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeShezhi1);
    }
    void closeShezhi1()
    {
        shezhiPanel.SetActive(false);
    }

    public void setYinyue()
    {
        // Passes the toggle itself rather than a value; GameData decides what to store from it.
        GameData.setYinyue(yinyue);
    }
    public void setYinxiao()
    {
        GameData.setYinxiao(yinxiao);
    }

    //............退出...................

    public void openTuichu()
    {
        Music.Instance().playSound(0);
        tuichuPanel.SetActive(true);
        tuichuObj.localScale = new Vector3(0, 0, 0);
        tuichuObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }
    public void closeTuichu()
    {
        Music.Instance().playSound(0);
        tuichuObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeTuichu1);
    }
    void closeTuichu1()
    {
        tuichuPanel.SetActive(false);
    }

    public void exit()
    {
        SdkControl._Instance.sdkExit();
    }

    //........选项split...............
    public void tabShezhiInfoPanel(int id)
    {
        Music.Instance().playSound(0);
        // Hides every tab, then shows the chosen one; an id outside shezhiInfoPanel throws after
        // all tabs are already hidden.
        for (int i = 0; i < shezhiInfoPanel.Length; i++)
        {
            shezhiInfoPanel[i].SetActive(false);
        }
        shezhiInfoPanel[id].SetActive(true);

        switch (id)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                // Tab 3 is the mail list; the empty-list placeholder is updated from the mail
                // count every time the tab opens.
                if (GameData.mails.Count > 0)
                {
                    zanwuyoujian.SetActive(false);
                }
                else
                {
                    zanwuyoujian.SetActive(true);
                }
                // Rows are built only while the parent is empty, so mails added to GameData.mails
                // later are not picked up by reopening the tab.
                if (mailParent.childCount == 0)
                {
                    for (int i = 0; i < GameData.mails.Count; i++)
                    {
                        addMail(GameData.mails[i]);
                    }
                }
                break;
        }
    }

    //.................CDK.................
    public void cdkDuihuan()
    {
        Music.Instance().playSound(0);
        // Only null or empty input is rejected; anything else, whitespace included, goes to the
        // server.
        if (string.IsNullOrEmpty(cdkText.text))
        {
            GameData.Instance.openTips("请输入兑换码！");
        }
        else
        {
            StartCoroutine(MyHttp.Instance.GetCdkKey(cdkText.text));
        }
    }
    //...............邮件split.................
    public void addMail(MailData data)
    {
        GameObject obj = Instantiate(mail, Vector3.zero, Quaternion.identity);
        // The row is named by its index among mailParent's children at creation (0, 1, 2 …), which
        // Youjian parses back as the mail index, so rows must be added in GameData.mails order
        // into an empty parent.
        obj.transform.name = "" + mailParent.childCount;
        // Assigning parent keeps the world position, which is why local scale and position are
        // reset right after.
        obj.transform.parent = mailParent;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.GetComponent<RectTransform>().localPosition = Vector3.zero;
        // Background sprite 1 marks a claimed mail, 0 an unclaimed one.
        if (data.lingqu)
        {
            obj.transform.GetComponent<Image>().sprite = mailBg[1];
        }
        else
        {
            obj.transform.GetComponent<Image>().sprite = mailBg[0];
        }

        obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "" + data.title;
        
        obj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "" + data.fromName;
        // createDate is read as milliseconds since 1970-01-01.
        DateTime time = ConvertIntDateTime(data.createDate);
        obj.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "" + time.ToString("MM/dd/yyyy HH:mm:ss");
    }
    int mailID;
    public void openMailInfoPanel(int id)
    {
        Music.Instance().playSound(0);
        // Remembered so closeMailInfoPanel knows which mail and which row to update.
        mailID = id;
        MailData data = GameData.mails[id];
        mailInfoPanel.SetActive(true);
        mailInfoObj.localScale = new Vector3(0, 0, 0);
        mailInfoObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
        biaoti.text = "" + data.title;
        fajianren.text = "" + data.fromName;
        info.text = "" + data.context;
        DateTime time = ConvertIntDateTime(data.createDate);
        shijian.text = "" + time.ToString("MM/dd/yyyy HH:mm:ss");

        // Type 0 mails have no attachments: child 4 (the attachment strip) is hidden and child 5
        // shown; other types show the strip and pick child 5 or 6 by whether the mail was already
        // claimed.
        if (data.type == 0)
        {
            mailInfoObj.GetChild(4).gameObject.SetActive(false);
            mailInfoObj.GetChild(5).gameObject.SetActive(true);
            mailInfoObj.GetChild(6).gameObject.SetActive(false);
        }
        else
        {
            mailInfoObj.GetChild(4).gameObject.SetActive(true);
            if (data.lingqu == false)
            {
                mailInfoObj.GetChild(5).gameObject.SetActive(false);
                mailInfoObj.GetChild(6).gameObject.SetActive(true);
            }
            else
            {
                mailInfoObj.GetChild(5).gameObject.SetActive(true);
                mailInfoObj.GetChild(6).gameObject.SetActive(false);
            }

            // One slot per attachment; each entry is [type, amount], e.g. [1, 50] gets icon[1] and
            // the text 50. More attachments than mailInfoIcon slots would index past the array.
            for (int i = 0; i < data.getFujian().Count; i++)
            {
                mailInfoObj.GetChild(4).GetChild(i).gameObject.SetActive(true);
                switch (data.getFujian()[i][0])
                {
                    case 0:
                        mailInfoIcon[i].sprite = icon[0];

                        break;
                    case 1:
                        mailInfoIcon[i].sprite = icon[1];
                        break;
                    case 2:
                        mailInfoIcon[i].sprite = icon[2];
                        break;
                    case 3:
                        mailInfoIcon[i].sprite = icon[3];
                        break;
                    case 4:
                        mailInfoIcon[i].sprite = icon[4];
                        break;
                }
                mailInfoNum[i].text = "" + data.getFujian()[i][1];
            }
            // Hides slots left visible by an earlier mail with more attachments.
            for (int i = data.getFujian().Count; i < mailInfoIcon.Length; i++)
            {
                mailInfoObj.GetChild(4).GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    public void closeMailInfoPanel()
    {
        Music.Instance().playSound(0);
        mailInfoObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeMailInfoPanel1);
        // The row's children are switched on every close, whether or not anything was granted.
        mailParent.GetChild(mailID).GetChild(0).gameObject.SetActive(false);
        mailParent.GetChild(mailID).GetChild(1).gameObject.SetActive(true);
        MailData data = GameData.mails[mailID];
        // Only type 1 mails pay out, and only while unclaimed, so reopening a claimed mail grants
        // nothing.
        if (data.type == 1)
        {
            if (data.lingqu == false)
            {
                for (int i = 0; i < data.getFujian().Count; i++)
                {
                    switch (data.getFujian()[i][0])
                    {
                        case 0:
                            // Gold and diamonds go through setters with the new total; items add
                            // to their count directly.
                            Gold.setGold(GameData.gold + data.getFujian()[i][1]);
                            GameData.Instance.openTips("金币" + data.getFujian()[i][1]);
                            break;
                        case 1:
                            Diamond.setDiamond(GameData.diamond + data.getFujian()[i][1]);
                            GameData.Instance.openTips("钻石" + data.getFujian()[i][1]);
                            break;
                        case 2:
                            GameData.itemData[ItemData.ID_Hp].num += data.getFujian()[i][1];
                            GameData.Instance.openTips("医疗包" + data.getFujian()[i][1]);
                            break;
                        case 3:
                            GameData.itemData[ItemData.ID_Missile].num += data.getFujian()[i][1];
                            GameData.Instance.openTips("支援包" + data.getFujian()[i][1]);
                            break;
                        case 4:
                            GameData.itemData[ItemData.ID_Bomb].num += data.getFujian()[i][1];
                            GameData.Instance.openTips("手雷" + data.getFujian()[i][1]);
                            break;
                    }
                }
                Music.Instance().playSound(3);
            }
        }
        // Every mail type is marked claimed and recorded by id, then saved.
        data.lingqu = true;
        GameData.Instance.addOldMailID(data.id);
        SaveData.save();
    }
    void closeMailInfoPanel1()
    {
        mailInfoPanel.SetActive(false);
    }


    DateTime ConvertIntDateTime(double d)
    {
        DateTime time = DateTime.MinValue;
        // Shifts the Unix epoch into the device's local time zone and adds d as milliseconds, e.g.
        // d = 86,400,000 gives one day after that local epoch.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        time = startTime.AddMilliseconds(d);
        return time;
    }

    //------------------------更多游戏
    public void showMoreGame()
    {
        gengduoyouxi.SetActive(true);
        guanyu.text = guanyuStr;
    }
    public void openGengduoyouxi()
    {
        SdkControl._Instance.linkMoreGame();
    }

    //........................Game Start
    public void enter()
    {
        Music.Instance().playSound(0);


        // Below guide progress 106 the player goes straight into the first level with a fixed
        // setup; from 106 on, the lobby loads.
        if (GameData.guideProgress < 106)
        {
            GameRunSetting.Reset();
            GameRunSetting.setPlayer(2, 5, 0, 0, new int[1]{
                0
            });
            GameRunSetting.setGameMode(GameMode.GameNormal, -1);
            LevelControl.levelData = GameData.levelData[0];
            LoadLevel.loadLevel("Level001");
        }
        else
        {
            LoadLevel.loadNewLevel(LoadLevel.SceneName.Lobby.ToString());
        }
    }




    //...........................签到

    public GameObject[] qiandaoObj;
    Text[] qiandaoTian = new Text[7];
    Image[] qiandaoBg = new Image[7];
    Image[] qiandaoIcon = new Image[7];
    Text[] qiandaoNum = new Text[7];
    Image[] qiandaoYilingqu = new Image[7];
    GameObject[] qiandaoLingqu = new GameObject[7];
    string[] jiangliName = new string[] { "金币", "钻石", "医疗包", "支援包", "手雷" };
    public Sprite[] qiandaoIconType;
    public Sprite[] qiandaoBgType;
    /// <summary>
    /// Caches each slot's children by position (0 day label, 1 icon, 2 amount, 3 claimed mark, 4
    /// the marker shown on the claimable slot) and fills the static parts; qiandaoObj and
    /// GameData.qiandaoData need at least seven entries.
    /// </summary>
    public void initQiandao(int id)
    {
        qiandaoBg[id] = qiandaoObj[id].GetComponent<Image>();
        qiandaoTian[id] = qiandaoObj[id].transform.GetChild(0).GetComponent<Text>();
        qiandaoIcon[id] = qiandaoObj[id].transform.GetChild(1).GetComponent<Image>();
        qiandaoNum[id] = qiandaoObj[id].transform.GetChild(2).GetComponent<Text>();
        qiandaoYilingqu[id] = qiandaoObj[id].transform.GetChild(3).GetComponent<Image>();
        qiandaoLingqu[id] = qiandaoObj[id].transform.GetChild(4).gameObject;

        // Day labels are 1-based: slot 0 shows 第1天.
        qiandaoTian[id].text = "第" + (id + 1) + "天";
        qiandaoIcon[id].sprite = qiandaoIconType[GameData.qiandaoData[id].type];
        qiandaoNum[id].text = "x" + GameData.qiandaoData[id].num;
    }
    public void qiandao()
    {
        Music.Instance().playSound(0);
        // One claim per day: jinriqiandao is set to 1 after a successful claim.
        if (GameData.jinriqiandao > 0)
        {
            GameData.Instance.openTips("今日已领取");
            return;
        }
        // qiandaoNum is both the number of claimed days and the index of the next slot, e.g. after
        // three claims slot 3 (day 4) is granted.
        if (GameData.qiandaoNum < 7)
        {
            Music.Instance().playSound(0);
            qiandaoBg[GameData.qiandaoNum].sprite = qiandaoBgType[2];
            qiandaoYilingqu[GameData.qiandaoNum].gameObject.SetActive(true);
            switch (GameData.qiandaoData[GameData.qiandaoNum].type)
            {
                case 0:
                    Gold.setGold(GameData.gold + GameData.qiandaoData[GameData.qiandaoNum].num);
                    break;
                case 1:
                    Diamond.setDiamond(GameData.diamond + GameData.qiandaoData[GameData.qiandaoNum].num);
                    break;
                case 2:
                    GameData.itemData[ItemData.ID_Hp].num += GameData.qiandaoData[GameData.qiandaoNum].num;
                    break;
                case 3:
                    GameData.itemData[ItemData.ID_Missile].num += GameData.qiandaoData[GameData.qiandaoNum].num;
                    break;
                case 4:
                    GameData.itemData[ItemData.ID_Bomb].num += GameData.qiandaoData[GameData.qiandaoNum].num;
                    break;
            }
            Music.Instance().playSound(3);
            // Built before qiandaoNum is incremented, so the tip names this slot's reward through
            // jiangliName indexed by its type.
            GameData.Instance.openTips(jiangliName[GameData.qiandaoData[GameData.qiandaoNum].type] + "+" + GameData.qiandaoData[GameData.qiandaoNum].num);
            GameData.qiandaoNum++;
            GameData.jinriqiandao = 1;
            SaveData.save();
            SaveData.saveQiandaoTime();
        }
    }
    public void qiandaoBuyAll()
    {
        // Starts a purchase with billing id 14; the grant itself is done in qiandaoBuyAllOK.
        SdkControl.onBilling(14);
    }
    public void qiandaoBuyAllOK()
    {
        // Grants all seven slots no matter how many were already claimed, and leaves qiandaoNum
        // and jinriqiandao unchanged.
        for (int i = 0; i < 7; i++)
        {
            switch (GameData.qiandaoData[i].type)
            {
                case 0:
                    Gold.setGold(GameData.gold + GameData.qiandaoData[i].num);
                    break;
                case 1:
                    Diamond.setDiamond(GameData.diamond + GameData.qiandaoData[i].num);
                    break;
                case 2:
                    GameData.itemData[0].num += GameData.qiandaoData[i].num;
                    break;
                case 3:
                    GameData.itemData[1].num += GameData.qiandaoData[i].num;
                    break;
                case 4:
                    GameData.itemData[2].num += GameData.qiandaoData[i].num;
                    break;
            }
        }
        closeQiandao();
        SaveData.save();
        GameData.Instance.openTips("购买成功");
    }
    public  void openQiandao()
    {
		// With both switches at 0 the panel is never shown.
		if( (GameData.kaiguan_moni1_17 == 0) && (GameData.kaiguan_moni2_18 == 0) )
			return;
			
        if ((GameData.kaiguan_moni1_17==1)||(GameData.kaiguan_moni2_18==1))
        {
            quanbugoumai.SetActive(false);
            quanbulingqu.SetActive(true);
        }
        else
        {
            quanbugoumai.SetActive(true);
            quanbulingqu.SetActive(false);
        }
        quanbugoumaiPrice.color = GameData.getColor();
        // Each slot is drawn in one of three states: index below qiandaoNum is claimed (bg 2, mark
        // shown), index equal to qiandaoNum with no claim today is claimable (bg 1, marker shown),
        // and any other is locked (bg 0). E.g. qiandaoNum 2 and nothing claimed today: slots 0-1
        // claimed, slot 2 claimable, slots 3-6 locked.
        for (int i = 0; i < 7; i++)
        {
            if (i < GameData.qiandaoNum)
            {
                qiandaoBg[i].sprite = qiandaoBgType[2];
                qiandaoYilingqu[i].gameObject.SetActive(true);
                qiandaoLingqu[i].SetActive(false);
            }
            else if (i == GameData.qiandaoNum && GameData.jinriqiandao < 1)
            {
                qiandaoBg[i].sprite = qiandaoBgType[1];
                qiandaoYilingqu[i].gameObject.SetActive(false);
                qiandaoLingqu[i].SetActive(true);
            }
            else
            {
                qiandaoBg[i].sprite = qiandaoBgType[0];
                qiandaoYilingqu[i].gameObject.SetActive(false);
                qiandaoLingqu[i].SetActive(false);
            }
        }
        Music.Instance().playSound(0);
        qiandaoPanel.SetActive(true);
        qiandaoObjPanel.localScale = new Vector3(0, 0, 0);
        qiandaoObjPanel.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }
    public void closeQiandao()
    {
        Music.Instance().playSound(0);
        qiandaoObjPanel.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeQiandao1);
    }
    void closeQiandao1()
    {
        qiandaoPanel.SetActive(false);
    }
}
