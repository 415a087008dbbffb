/*
 * Runs the lobby scene. On start it slides the edge panels in and builds the qiandao grid, the
 * chengjiu list and the jinzhan and qiangxie lists from the GameData tables and the GameBean save
 * state, then shows the equipped loadout and the hero. Button handlers spend gold or diamond
 * through Gold and Diamond, change GameBean, then refresh the view through the showUpdate methods,
 * setPower and setHongdian before calling SaveData.save. Update runs the per-frame count-ups for
 * hero stats, weapon power, total power and the scrollbar; each handler starts one by setting a
 * start value and a step, and Update ends it when the target is reached. xiangqingID records which
 * detail panel is open and steers openXiangqing, zhuangbeiQiangxie, yijianmanjiOK and exit.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class Lobby : MonoBehaviour
{
	/// <summary>
	/// Backing field for Instance; Awake sets it so later lookups skip the scene search.
	/// </summary>
	private static Lobby _instance;

	public Transform parent;
	private Random rand;
	/// <summary>
	/// Static so it survives scene loads; when true, init opens the detail panel for the cheapest
	/// pending upgrade and then clears it.
	/// </summary>
	public static bool up;

	//顶部底部侧面Panel
	public GameObject topPanel;
	public GameObject bottomPanel;
	public GameObject leftPanel;
	public GameObject rightPanel;
	//礼包
	public GameObject libao1;
	public GameObject libao2;
	//任务
	public GameObject renwuPanel;
	public Transform renwuObj;

	//任务
	public Transform[] renwuList;
	private Text[] renwuName;
	private Text[] renwuJindu;
	private Text[] renwuJiangliNum;
	private GameObject[] renwuJinxingzhong;
	private GameObject[] renwuLingqu;
	private GameObject[] renwuYilingqu;
	//任务领取提示
	public GameObject renwuHongdian;

	//成就
	public GameObject chengjiuPanel;
	public Transform chengjiuObj;
	public Transform chengjiuPrefabsParent;
	public GameObject chengjiuPrefabs;
	
	private Text[] chengjiuName;
	private Image[] chengjiuJindutiao;
	private Text[] chengjiuJindu;
	private Image[] chengjiuJiangliType;
	private Text[] chengjiuJiangliNum;
	private GameObject[] lingqu;
	private GameObject[] jinxingzhong;
	private GameObject[] yilingqu;
	//成就领取提示
	public GameObject chengjiuHongdian;

	//签到面板
	public GameObject qiandaoPanel;
	public Transform qiandaoObj;
	public Transform qiandaoPrefabsParent;
	public GameObject qiandaoPrefabs;

	public Sprite[] qiandaoIconType;
	public Sprite[] qiandaoBgType;
	
	private Text[] qiandaoTian;
	private Image[] qiandaoBg;
	private Image[] qiandaoIcon;
	private Text[] qiandaoNum;
	private Image[] qiandaoYilingqu;

	//补签价格
	public Text buqianNum;
	public Text buqianPrice;

	/// <summary>
	/// Whole days between now and GameData.oneTime, computed once in init; buqian uses it to count
	/// missed check-ins.
	/// </summary>
	private int days;
	//签到领取提示
	public GameObject qiandaoHongdian;

	//在线奖励面板
	public GameObject jiangliPanel;
	public Transform jiangliObj;
	//在线奖励领取提示
	public GameObject zaixianjiangliHongdian;
	public Sprite[] wuqiBgSprite;
	public Sprite[] wuqiListBgSprite;
	public Sprite[] jinzhanIconSprite;
	public Sprite[] jinzhanNameSprite;
	public Sprite[] qiangxieIconSprite;
	public Sprite[] qiangxieNameSprite;
	public Sprite[] texingSprite;
	public Sprite[] xiaohaoTypeSprite;
	public Sprite jinzhanNull;
	public Sprite qiangxieNull;
	//“我的装备”装备界面
	public Image[] zhuangbeiBg;
	public Image[] zhuangbeiIcon;
	public GameObject[] zhuangbeiHongdian;
	public GameObject zhuangbeiqiangxie2StarObj;
	public GameObject[] zhuangbeijinzhanStar;
	public GameObject[] zhuangbeiqiangxie1Star;
	public GameObject[] zhuangbeiqiangxie2Star;

	public Sprite[] buyType;
	public Sprite[] yijianmanjiType;
	public Image buyHeroButton;
	public Image buyJinzhanButton;
	public Image buyQiangxieButton;
	public Image yijianmanjiHeroButton;
	public Image yijianmanjiJinzhanButton;
	public Image yijianmanjiQiangxieButton;

	public ParticleSystem upTexiao;
	public ParticleSystem jiesuoHeroTexiao;
	public Sprite[] heroNameSprite;
	//英雄界面
	public GameObject heroPanel;
	public GameObject[] hero;

	public GameObject[] heroTexiao;
	public Camera heroCamera;
	public Transform dizuo;

	public int heroID;

	public GameObject heroPanel1;
	public GameObject heroPanel2;
	public GameObject[] heroStar;
	public Image heroName;
	public GameObject heroManji;
	/// <summary>
	/// The value -1 means no hero stat count-up is running; upHero and yijianmanjiHero set the old
	/// stat here and Update steps it toward the new level's value.
	/// </summary>
	private int heroPowerNum = -1;
	private int heroHpNum = -1;
	private int heroShouleiNum = -1;
	/// <summary>
	/// Per-frame increments for the three hero counters, each at least 1 so every count-up ends.
	/// </summary>
	private int heroPowerAdd;
	private int heroHpAdd;
	private int heroShouleiAdd;
	public GameObject heroJiesuoButton;
	public GameObject heroZhuangbeiButton;
	public GameObject heroUpButton;
	public GameObject heroYijianmanjiButton;
	public Text powerText;
	public Text hpText;
	public Text shouleiText;
	public Image heroShuxingtiao1;
	public Image heroShuxingtiao2;
	public Image heroShuxingtiao3;
	public Image heroBuyType;
	public Text heroBuyPrice;
	public Text heroRmbPrice;

	public Image heroUpType;
	public Text heroUpPrice;
	public Text heroYijianmanjiPrice;

	public ParticleSystem jiesuoWuqiTexiao;
	public ParticleSystem upWuqiTexiao;
	//金战界面
	private int jinzhanID;
	/// <summary>
	/// The value -1 means idle; any other value is the power shown while Update counts toward the
	/// upgraded value.
	/// </summary>
	private int jinzhanAtt = -1;
	public GameObject jinzhanPanel;
	public Transform jinzhanPrefabsParent;
	public GameObject jinzhanPrefabs;

	private Image[] jinzhanListBg;
	private Text[] jinzhanListPower;
	private Image[] jinzhanListIcon;
	private GameObject[] jinzhanListYizhuangbei;
	private GameObject[] jinzhanListHongdian;

	public GameObject[] jinzhanStar;

	public Image jinzhanName;
	public Image jinzhanIcon;
	public GameObject jinzhanSuo;
	public GameObject jinzhanManji;
	public Text jinzhanShanghai;
	private int jinzhanAdd;
	public Text jinzhanInfo;

	public GameObject jinzhanJiesuoButton;
	public GameObject jinzhanZhuangbeiButton;
	public GameObject jinzhanUpButton;
	public GameObject jinzhanYijianmanjiButton;

	public Image jinzhanShuxingtiao1;
	public Image jinzhanShuxingtiao2;
	public Image jinzhanTexing;

	public Image jinzhanBuyType;
	public Image jinzhanUpType;
	public Text jinzhanBuyPrice;
	public Text jinzhanRmbPrice;
	public Text jinzhanUpPrice;
	public Text jinzhanYijianmanjiPrice;

	//枪械器号
	private int qiangxieID;
	private int qiangxieAtt = -1;
	public GameObject qiangxiePanel;
	public Transform qiangxiePrefabsParent;
	public GameObject qiangxiePrefabs;

	private Image[] qiangxieListBg;
	private Text[] qiangxieListPower;
	private Image[] qiangxieListIcon;
	private GameObject[] qiangxieListYizhuangbei;
	private GameObject[] qiangxieListHongdian;

	public Scrollbar scrollbar;
	/// <summary>
	/// The values 1 and 2 both mean the qiangxie panel is open, and the value is also the
	/// zhuangbeiBean and zhuangbeiIcon slot being edited; -1 means no detail panel.
	/// </summary>
	private int xiangqingID = -1; //0：金战 1：枪械器号
	/// <summary>
	/// The value -1 means the scrollbar is not being animated; otherwise it is the 0, 0.5 or 1
	/// position Update moves toward.
	/// </summary>
	private float scrollbarTarget;

	public GameObject[] qiangxieStar;

	public Image qiangxieIcon;
	public Image qiangxieName;
	public GameObject qiangxieSuo;
	public GameObject qiangxieManji;
	public Text qiangxieShanghai;
	private int qiangxieAdd;
	public Text qiangxieInfo;

	public GameObject qiangxieJiesuoButton;
	public GameObject qiangxieZhuangbeiButton;
	public GameObject qiangxieUpButton;
	public GameObject qiangxieYijianmanjiButton;

	public Image qiangxieShuxingtiao1;
	public Image qiangxieShuxingtiao2;
	public Image qiangxieTexing;

	public Image qiangxieBuyType;
	public Image qiangxieUpType;
	public Text qiangxieBuyPrice;
	public Text qiangxieRmbPrice;
	public Text qiangxieUpPrice;
	public Text qiangxieYijianmanjiPrice;
	//战力
	public Text power;
	/// <summary>
	/// setPower's running total of the equipped items' power, which GameData.power animates toward.
	/// </summary>
	private int powerTarget;
	/// <summary>
	/// Size of the gap between the shown power and the target; Update moves one twentieth of it per
	/// frame.
	/// </summary>
	private int powerDiff;
	/// <summary>
	/// Frames left in the power count-up; setPower always starts it at 20.
	/// </summary>
	private int powerSteps;
	/// <summary>
	/// Direction of the power count-up: 0 idle, 1 counting up, 2 counting down.
	/// </summary>
	private int powerAdd;
	/// <summary>
	/// Tip labels indexed by the qiandaoData reward type, in the same order as the type switch in
	/// qiandao (0 gold through 4 bomb item).
	/// </summary>
	private string[] jiangliName = {"金币", "钻石", "医疗包", "支援包", "手雷"};
	//指示
	public Transform yindao_qiangxie;
	public Transform yindao_shengji;
	
	public GameObject[] shou;

	/// <summary>
	/// Static result of openLibao's random roll, kept after the call.
	/// </summary>
	public static int libaoID;

	/// <summary>
	/// Lazy singleton: returns the instance set in Awake, or finds one in the scene if Awake has
	/// not run yet.
	/// </summary>
	public static Lobby Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<Lobby>();
			}

			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start()
	{
		Music.Instance().playMusic(1);
		// Builds the whole lobby UI; it runs in Start, so every Awake has already run.
		init();
	}

	void init()
	{
		rand = new System.Random();
		//初始化顶部底部侧面Panel
		topPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 70);
		bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
		leftPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 13);
		rightPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 13);

		topPanel.GetComponent<RectTransform>().DOAnchorPosY(-65, 0.3f).SetEase(Ease.OutQuart);
		bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(90, 0.3f).SetEase(Ease.OutQuart);
		leftPanel.GetComponent<RectTransform>().DOAnchorPosX(92, 0.3f).SetEase(Ease.OutQuart);
		rightPanel.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f).SetEase(Ease.OutQuart);
		//记录今日日期和天数
		SaveData.saveOneTime();
		// Both dates go through DateTime.Parse in the current culture, so the two sides compare
		// alike. TimeSpan.Days keeps only whole days: 2 days and 23 hours yields 2.
		DateTime time1 = DateTime.Parse(DateTime.Now.ToString());
		DateTime time2 = DateTime.Parse(GameData.oneTime);
		TimeSpan sub = time1.Subtract(time2);
		days = sub.Days;

		// A full 30-day cycle resets the check-in counters and the start time. days was already
		// worked out from the old start time above.
		if (GameData.qiandaoNum >= 30)
		{
			GameData.oneTime = null;
			SaveData.saveOneTime();
			GameData.qiandaoNum = 0;
			GameData.buqianNum = 0;
			GameData.lianxuqiandaoNum = 0;
			SaveData.save();
		}

		// The next make-up check-in price grows with each one bought and is capped at 400: a base
		// of 50 with buqianNum 2 gives 150, while a base of 150 with buqianNum 3 gives 600, shown
		// as 400.
		int shuzhi = GameData.buqianPrice * (GameData.buqianNum + 1);
		if (shuzhi > 400) shuzhi = 400;
		buqianPrice.text = shuzhi + "";

		// The grid arrays hold 30 cells, while the loop runs over qiandaoData.Count, so that table
		// must have no more than 30 entries.
		qiandaoTian = new Text[30];
		qiandaoBg = new Image[30];
		qiandaoIcon = new Image[30];
		qiandaoNum = new Text[30];
		qiandaoYilingqu = new Image[30];
		
		for (int i = 0; i < GameData.qiandaoData.Count; i++)
		{
			addQiandaoPrefabs(i);
			// Cells before qiandaoNum are claimed; the cell at qiandaoNum is highlighted only
			// while today is unclaimed; the rest are plain. With qiandaoNum 3 and jinriqiandao 0,
			// days 1 to 3 show claimed and day 4 is highlighted.
			if (i < GameData.qiandaoNum)
			{
				qiandaoBg[i].sprite = qiandaoBgType[2];
				qiandaoYilingqu[i].gameObject.SetActive(true);
			}
			else if ((i == GameData.qiandaoNum) && (GameData.jinriqiandao < 1))
			{
				qiandaoBg[i].sprite = qiandaoBgType[1];
				qiandaoYilingqu[i].gameObject.SetActive(false);
			}
			else
			{
				qiandaoBg[i].sprite = qiandaoBgType[0];
				qiandaoYilingqu[i].gameObject.SetActive(false);
			}
		}

		// Each libao button is hidden once the pifu entry it sells is owned.
		if (GameBean.pifuBean[1].yongyou == 1)
		{
			libao1.SetActive(false);
		}

		if (GameBean.pifuBean[2].yongyou == 1)
		{
			libao2.SetActive(false);
		}
		//初始化任务
		renwuName = new Text[renwuList.Length];
		renwuJindu = new Text[renwuList.Length];
		renwuJiangliNum = new Text[renwuList.Length];
		renwuJinxingzhong = new GameObject[renwuList.Length];
		renwuLingqu = new GameObject[renwuList.Length];
		renwuYilingqu = new GameObject[renwuList.Length];
		for (int i = 0; i < GameBean.renwuBean.Count; i++)
		{
			renwuName[i] = renwuList[i].GetChild(0).GetComponent<Text>();
			renwuJindu[i] = renwuList[i].GetChild(1).GetComponent<Text>();
			renwuJiangliNum[i] = renwuList[i].GetChild(4).GetComponent<Text>();
			renwuJinxingzhong[i] = renwuList[i].GetChild(5).gameObject;
			renwuLingqu[i] = renwuList[i].GetChild(6).gameObject;
			renwuYilingqu[i] = renwuList[i].GetChild(7).gameObject;

			// Each renwuBean entry points into the renwuData table through its index field, so
			// save slots and table rows can differ in order.
			renwuName[i].text = GameData.renwuData[GameBean.renwuBean[i].index].info;
			renwuJiangliNum[i].text = "" + GameData.renwuData[GameBean.renwuBean[i].index].jiangliNum;
		}
		//初始化成就
		chengjiuName = new Text[GameData.chengjiuData.Count];
		chengjiuJindutiao = new Image[GameData.chengjiuData.Count];
		chengjiuJindu = new Text[GameData.chengjiuData.Count];
		chengjiuJiangliType = new Image[GameData.chengjiuData.Count];
		chengjiuJiangliNum = new Text[GameData.chengjiuData.Count];
		lingqu = new GameObject[GameData.chengjiuData.Count];
		jinxingzhong = new GameObject[GameData.chengjiuData.Count];
		yilingqu = new GameObject[GameData.chengjiuData.Count];
		for (int i = 0; i < GameData.chengjiuData.Count; i++)
		{
			addChengjiuPrefabs(i);
		}
		//初始化——装备
		if (GameBean.zhuangbeiBean[0].id > -1)
		{
			zhuangbeiIcon[0].gameObject.SetActive(true);
			zhuangbeiIcon[0].sprite = jinzhanIconSprite[GameBean.zhuangbeiBean[0].id];
			setZhuangbeiStar(0);
		}
		else
		{
			zhuangbeiIcon[0].sprite = jinzhanNull;
		}

		if (GameBean.zhuangbeiBean[1].id > -1)
		{
			zhuangbeiIcon[1].gameObject.SetActive(true);
			zhuangbeiIcon[1].sprite = qiangxieIconSprite[GameBean.zhuangbeiBean[1].id];
			setZhuangbeiStar(1);
		}
		else
		{
			zhuangbeiIcon[1].sprite = qiangxieNull;
		}

		if (GameBean.zhuangbeiBean[2].id > -1)
		{
			zhuangbeiIcon[2].gameObject.SetActive(true);
			zhuangbeiIcon[2].sprite = qiangxieIconSprite[GameBean.zhuangbeiBean[2].id];
			zhuangbeiqiangxie2StarObj.SetActive(true);
			setZhuangbeiStar(2);
		}
		else
		{
			zhuangbeiIcon[2].sprite = qiangxieNull;
			zhuangbeiqiangxie2StarObj.SetActive(false);
		}

		// Resizes each slot icon to its new sprite's native size.
		zhuangbeiIcon[0].SetNativeSize();
		zhuangbeiIcon[1].SetNativeSize();
		zhuangbeiIcon[2].SetNativeSize();
		//初始化金战
		jinzhanAtt = -1;
		jinzhanListBg = new Image[GameData.jinzhanData.Count];
		jinzhanListPower = new Text[GameData.jinzhanData.Count];
		jinzhanListIcon = new Image[GameData.jinzhanData.Count];
		jinzhanListYizhuangbei = new GameObject[GameData.jinzhanData.Count];
		jinzhanListHongdian = new GameObject[GameData.jinzhanData.Count];
		for (int i = 0; i < GameData.jinzhanData.Count; i++)
		{
			addJinzhanPrefabs(i);
		}

		jinzhanPanel.SetActive(false);
		//初始化枪械器号
		qiangxieAtt = -1;
		qiangxieListBg = new Image[GameData.qiangxieData.Count];
		qiangxieListPower = new Text[GameData.qiangxieData.Count];
		qiangxieListIcon = new Image[GameData.qiangxieData.Count];
		qiangxieListYizhuangbei = new GameObject[GameData.qiangxieData.Count];
		qiangxieListHongdian = new GameObject[GameData.qiangxieData.Count];
		for (int i = 0; i < GameData.qiangxieData.Count; i++)
		{
			addQiangxiePrefabs(i);
		}

		qiangxiePanel.SetActive(false);
		scrollbarTarget = -1;
		//按钮界面
		if (GameData.kaiguan_1 == 1)
		{
			buyHeroButton.sprite = buyType[0];
			buyJinzhanButton.sprite = buyType[2];
			buyQiangxieButton.sprite = buyType[2];
			yijianmanjiHeroButton.sprite = yijianmanjiType[0];
			yijianmanjiJinzhanButton.sprite = yijianmanjiType[0];
			yijianmanjiQiangxieButton.sprite = yijianmanjiType[0];
		}
		else
		{
			buyHeroButton.sprite = buyType[1];
			buyJinzhanButton.sprite = buyType[3];
			buyQiangxieButton.sprite = buyType[3];
			yijianmanjiHeroButton.sprite = yijianmanjiType[1];
			yijianmanjiJinzhanButton.sprite = yijianmanjiType[1];
			yijianmanjiQiangxieButton.sprite = yijianmanjiType[1];
		}
		
		for (int i = 0; i < shou.Length; i++)
		{
			shou[i].SetActive(false);
		}
		// setHongdian runs after both lists exist because it walks their dot arrays; it replaces
		// the gold-only dots set while the items were created.
		setPower();
		setHongdian();
		// Slot 5 of zhuangbeiBean stores the equipped hero id; heroes sit 120 degrees apart on
		// heroPanel, so heroID 2 faces 240 degrees.
		heroID = GameBean.zhuangbeiBean[5].id;
		showUpdateHero();
		heroPanel.transform.rotation = Quaternion.Euler(new Vector3(0, heroID * 120, 0));
		heroTexiao[heroID].SetActive(true);

		// Picks the equipped item with the lowest next upgrade price, counting a diamond price at
		// ten times its value. Gold 300 for the jinzhan against diamond 20, counted as 200, for
		// qiangxie slot 1 gives cheapest 2. Slots 0 and 1 are read without an empty check, and a
		// tie keeps the earlier slot.
		if (up)//在编辑界面点击升级返回后，直接弹出相应装备详情
		{
			//分析哪个金战气息器枪械升级便宜，则弹出详情
			int cheapest = 0;
			int min = 999999;
			//判断金战
			if (GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv < 5)
			{
				if (GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPriceType == 0)
				{
					if (GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPrice[GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv] < min)
					{
						cheapest = 1;
						min = GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPrice[GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv];
					}
				}
				else
				{
					if (GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPrice[GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv] * 10 < min)
					{
						cheapest = 1;
						min = GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPrice[GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv] * 10;
					}
				}
			}

			//判断枪械器号1
			if (GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv < 5)
			{
				if (GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPriceType == 0)
				{
					if (GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv] < min)
					{
						cheapest = 2;
						min = GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv];
					}
				}
				else
				{
					if (GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv] * 10 < min)
					{
						cheapest = 2;
						min = GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv] * 10;
					}
				}
			}

			//判断枪械器号2
			if ((GameBean.zhuangbeiBean[2].id > -1) && (GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv < 5))
			{
				if (GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPriceType == 0)
				{
					if (GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv] < min)
					{
						cheapest = 3;
						min = GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv];
					}
				}
				else
				{
					if (GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv] * 10 < min)
					{
						cheapest = 3;
						min = GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv] * 10;
					}
				}
			}
			// If nothing can be upgraded, cheapest stays 0 and the jinzhan panel opens, the same
			// as case 1.
			switch (cheapest)
			{
				case 0:
					openXiangqing(0);
					break;
				case 1:
					openXiangqing(0);
					break;
				case 2:
					openXiangqing(1);
					break;
				case 3:
					openXiangqing(2);
					break;
			}

			up = false;
		}

		// Deferred by 0.1 seconds, so the pop-ups in showPanel open after the rest of the lobby
		// has been set up.
		Invoke("showPanel", 0.1f);
	}
	//显示进入游戏界面礼包，分公告及礼包弹窗，新手引导则不弹窗
	void showPanel()
	{
		// At guide step 106 the guide moves on to 107 and no notice or libao opens. Otherwise
		// notices, if any are pending, go ahead of the libao offer.
		if (GameData.guideProgress == 106)
		{
			GameData.guideProgress = 107;
			StartCoroutine(GuideControl.Instance.showGuide(GameData.guideProgress));
		}
		else if ((Libao.gonggaoNum > 0) && (GameData.notice.Count > 0))
		{
			Libao.Instance.gonggaoText.text = "";
			for (int i = 0; i < GameData.notice.Count; i++)
			{
				// Joins every notice line into one text, each ending with a newline.
				Libao.Instance.gonggaoText.text += GameData.notice[i] + "\n";
			}

			Libao.Instance.openGonggao();
		}
		else
		{
			openLibao();
		}
	}
	//打开未购买的礼包
	void openLibao()
	{
		// With either moni switch on, rand.Next(0, 5) gives 0 to 4, so three rolls in five open
		// the lingqu libao with variant 0 or 1 and two in five open an ordinary libao. Next(0, 3)
		// then picks libao4, libao3 or libao6, and an owned pifu falls back to libao6.
		if ((GameData.kaiguan_moni1_17 == 1) || (GameData.kaiguan_moni2_18 == 1))
		{
			libaoID = rand.Next(0, 5);
			switch (libaoID)
			{
				case 0:
				case 1:
				case 2: //领取礼包
					Libao.Instance.openLingqulibao(rand.Next(0, 2));
					break;
				case 3:
				case 4: //普通礼包
					switch (rand.Next(0, 3))
					{
						case 0:
							if (GameBean.pifuBean[2].yongyou == 0)
							{
								Libao.Instance.openLibao4();
							}
							else
							{
								Libao.Instance.openLibao6();
							}

							break;
						case 1:
							if (GameBean.pifuBean[1].yongyou == 0)
							{
								Libao.Instance.openLibao3();
							}
							else
							{
								Libao.Instance.openLibao6();
							}

							break;
						case 2:
							Libao.Instance.openLibao6();
							break;
					}

					break;
			}
		}
		else if (GameData.kaiguan_4 == 1)
		{
			if (GameBean.pifuBean[2].yongyou == 0)
			{
				Libao.Instance.openLibao4();
			}
			else if (GameBean.pifuBean[1].yongyou == 0)
			{
				Libao.Instance.openLibao3();
			}
		}
	}
	void Update()
	{
		// On Android the Escape key code is the hardware back button; exit either closes the
		// detail panel or leaves the scene.
		if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape))
		{
			exit();
		}
		//在线时间奖励提示
		for (int i = 0; i < GameData.zaixianTime.Length; i++)
		{
			if ((SaveData.miao / 60 >= GameData.zaixianTime[i]) && (GameData.zaixianLingqu[i] < 1) &&
			    (!zaixianjiangliHongdian.activeSelf))
			{
				setHongdian(1);
			}
		}
		
		// Steps the three hero counters each frame. All three stop together once power reaches the
		// value for the hero's current level.
		if ((heroPowerNum > -1) && (heroID > -1))
		{
			heroPowerNum += heroPowerAdd;
			heroHpNum += heroHpAdd;
			heroShouleiNum += heroShouleiAdd;
			powerText.text = "" + heroPowerNum;
			hpText.text = "" + heroHpNum;
			shouleiText.text = "" + heroShouleiNum;
			if (heroPowerNum >= GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv])
			{
				heroPowerNum = -1;
				heroHpNum = -1;
				heroShouleiNum = -1;
			}
		}

		// upJinzhan has already raised lv, so the green part shows the gain just bought. With
		// power {100, 150} and lv 1, the count starts at 100 with a step of 50/20 = 2 and ends
		// after 25 frames, when showUpdateJinzhan redraws the final text.
		if ((jinzhanAtt > -1) && (jinzhanID > -1))
		{
			jinzhanAtt += jinzhanAdd;
			jinzhanShanghai.text = jinzhanAtt + "<color=#0cff00ff>+" +
			                       (GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv] -
			                        GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv - 1]) +
			                       "</color>";
			if (jinzhanAtt >= GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv])
			{
				jinzhanAtt = -1;
				showUpdateJinzhan();
			}
		}

		// Same count-up for qiangxie, started by upQiangxie or yijianmanjiQiangxie.
		if ((qiangxieAtt > -1) && (qiangxieID > -1))
		{
			qiangxieAtt += qiangxieAdd;
			qiangxieShanghai.text = qiangxieAtt + "<color=#0cff00ff>+" +
			                        (GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv] -
			                         GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv - 1]) +
			                        "</color>";
			if (qiangxieAtt >= GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv])
			{
				qiangxieAtt = -1;
				showUpdateQiangxie();
			}
		}

		// Integer division loses the remainder, so the last step snaps to powerTarget. A gap of 45
		// moves 2 per frame for 20 frames (+40) and the snap adds the last 5. A gap under 20 gives
		// a step of 0, so the value jumps only at the snap.
		if (powerAdd == 1)
		{
			GameData.power += powerDiff / 20;
			power.text = GameData.power + "";
			powerSteps--;
			if (powerSteps <= 0)
			{
				powerAdd = 0;
				GameData.power = powerTarget;
				power.text = GameData.power + "";
			}
		}
		else if (powerAdd == 2)
		{
			GameData.power -= powerDiff / 20;
			power.text = GameData.power + "";
			powerSteps--;
			if (powerSteps <= 0)
			{
				powerAdd = 0;
				GameData.power = powerTarget;
				power.text = GameData.power + "";
			}
		}

		// Moves the scrollbar 0.1 per frame toward the target and snaps to it on crossing, which
		// also stops the animation.
		if (scrollbarTarget > -1)
		{
			if (scrollbar.value > scrollbarTarget)
			{
				scrollbar.value -= 0.1f;
				if (scrollbar.value <= scrollbarTarget)
				{
					scrollbar.value = scrollbarTarget;
					scrollbarTarget = -1;
				}
			}

			if (scrollbar.value < scrollbarTarget)
			{
				scrollbar.value += 0.1f;
				if (scrollbar.value >= scrollbarTarget)
				{
					scrollbar.value = scrollbarTarget;
					scrollbarTarget = -1;
				}
			}
		}
	}
	//详情界面列表
	public void openXiangqing(int id)
	{
		leftPanel.GetComponent<RectTransform>().DOAnchorPosX(-50, 0.3f).SetEase(Ease.OutQuart);
		for (int i = 0; i < zhuangbeiBg.Length; i++)
		{
			zhuangbeiBg[i].sprite = wuqiBgSprite[0];
		}

		zhuangbeiBg[id].sprite = wuqiBgSprite[1];
		
		if (id == 0) //金战判断打开路径
		{
			if (xiangqingID < 0)
			{
				jinzhanPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(650, 0);
				jinzhanPanel.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f).SetEase(Ease.OutQuart);
				qiangxiePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(650, 0);
				qiangxiePanel.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f).SetEase(Ease.OutQuart);
				heroCamera.transform.DORotate(new Vector3(0.04f, 18.41f, 0), 0.3f);
				dizuo.rectTransform().DOAnchorPosX(-304, 0.3f).SetEase(Ease.OutQuart);
				heroPanel1.SetActive(false);
				heroPanel2.SetActive(false);
				for (int i = 0; i < hero.Length; i++)
				{
					if (i != heroID)
					{
						hero[i].SetActive(false);
					}
				}
			}

			if (xiangqingID != 0)
			{
				qiangxiePanel.SetActive(false);
				jinzhanPanel.SetActive(true);
				// Selects the equipped jinzhan, or item 0 when slot 0 is empty.
				tabJinzhan((GameBean.zhuangbeiBean[0].id > -1) ? GameBean.zhuangbeiBean[0].id : 0);
			}
		}
		else //枪械界面
		{
			if (xiangqingID < 0)
			{
				jinzhanPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(650, 0);
				jinzhanPanel.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f).SetEase(Ease.OutQuart);
				qiangxiePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(650, 0);
				qiangxiePanel.GetComponent<RectTransform>().DOAnchorPosX(0, 0.3f).SetEase(Ease.OutQuart);
				heroCamera.transform.DORotate(new Vector3(0.04f, 18.41f, 0), 0.3f);
				dizuo.rectTransform().DOAnchorPosX(-304, 0.3f).SetEase(Ease.OutQuart);
				heroPanel1.SetActive(false);
				heroPanel2.SetActive(false);
				for (int i = 0; i < hero.Length; i++)
				{
					if (i != heroID)
					{
						hero[i].SetActive(false);
					}
				}

				// The first qiangxie panel opening at guide step 108 moves the guide to 109 and
				// starts its upgrade step.
				if (GameData.guideProgress == 108)
				{
					GameData.guideProgress = 109;
					StartCoroutine(GuideControl.Instance.addShengji());
				}
			}

			// Switches panels only when coming from nothing or from the jinzhan panel; moving
			// between slots 1 and 2 keeps the qiangxie panel.
			if (xiangqingID < 1)
			{
				jinzhanPanel.SetActive(false);
				qiangxiePanel.SetActive(true);
			}

			if (id == 1)
			{
				if (xiangqingID != 1)
				{
					tabQiangxie((GameBean.zhuangbeiBean[1].id > -1) ? GameBean.zhuangbeiBean[1].id : 0);
					// Scrolls the list so the selected item is visible: ids below 3 go to the top
					// (1), 3 to the middle (0.5), above 3 to the bottom (0). An empty slot (-1)
					// counts as below 3.
					if (GameBean.zhuangbeiBean[1].id < 3)
					{
						scrollbarTarget = 1;
					}
					else if (GameBean.zhuangbeiBean[1].id > 3)
					{
						scrollbarTarget = 0;
					}
					else
					{
						scrollbarTarget = 0.5f;
					}
				}
			}
			else if (id == 2)
			{
				if (xiangqingID != 2)
				{
					tabQiangxie((GameBean.zhuangbeiBean[2].id > -1) ? GameBean.zhuangbeiBean[2].id : 0);
					if (GameBean.zhuangbeiBean[2].id < 3)
					{
						scrollbarTarget = 1;
					}
					else if (GameBean.zhuangbeiBean[2].id > 3)
					{
						scrollbarTarget = 0;
					}
					else
					{
						scrollbarTarget = 0.5f;
					}
				}
			}
		}

		// Recorded last, because the checks above compare against the previous value.
		xiangqingID = id;
	}
	//详情界面英雄切换英雄
	public void tabHero(int type)
	{
		if (type == 0)
		{
			heroID = (heroID > 0) ? heroID -= 1 : 2;
		}
		else
		{
			heroID = (heroID < 2) ? heroID += 1 : 0;
		}

		heroPanel.transform.DORotate(new Vector3(0, heroID * 120, 0), 0.3f);
		for (int i = 0; i < 3; i++)
		{
			heroTexiao[i].SetActive(false);
		}

		heroTexiao[heroID].SetActive(true);
		showUpdateHero();
	}
	//英雄界面购买英雄
	public void buyHero()
	{
		if (GameData.pifuData[heroID].buyType == 1)
		{
			if (GameData.diamond >= GameData.pifuData[heroID].buyPrice)
			{
				Diamond.setDiamond(GameData.diamond - GameData.pifuData[heroID].buyPrice);
				GameData.Instance.buyHeroOK(heroID);
				showUpdateHero();
				setHongdian();
				SaveData.save();
			}
			else
			{
				GameData.openDiamond();
			}
		}
		else if (GameData.pifuData[heroID].buyType == 2)
		{
			SdkControl.onBilling(13); //购买钻石英雄换肤
		}
	}
	//英雄界面装备英雄
	public void zhuangbeiHero()
	{
		GameBean.pifuBean[GameBean.zhuangbeiBean[5].id].zhuangbei = 0;
		GameBean.zhuangbeiBean[5].id = heroID;
		GameBean.pifuBean[heroID].zhuangbei = 1;
		setPower();
		showUpdateHero();
		SaveData.save();
	}
	//英雄界面升级英雄
	public void upHero()
	{
		if (GameBean.pifuBean[heroID].lv < GameData.pifuData[heroID].upPrice.Length)
		{
			if (GameData.pifuData[heroID].upPriceType == 0)
			{
				if (GameData.gold >= GameData.pifuData[heroID].upPrice[GameBean.pifuBean[heroID].lv])
				{
					Gold.setGold(GameData.gold - GameData.pifuData[heroID].upPrice[GameBean.pifuBean[heroID].lv]);
					heroPowerNum = GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv];
					heroHpNum = GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv];
					heroShouleiNum = GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv];
					GameBean.pifuBean[heroID].lv += 1;
					// Toggling the effect object off and on before Play restarts it even if it is
					// still playing.
					upTexiao.gameObject.SetActive(false);
					upTexiao.gameObject.SetActive(true);
					upTexiao.Play();
					heroPowerAdd = (GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv] - heroPowerNum) / 20;
					heroHpAdd = (GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv] - heroHpNum) / 20;
					heroShouleiAdd = (GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv] - heroShouleiNum) /
					                 20;
					if (heroPowerAdd < 1) heroPowerAdd = 1;
					if (heroHpAdd < 1) heroHpAdd = 1;
					if (heroShouleiAdd < 1) heroShouleiAdd = 1;
					setPower();
					showUpdateHero();
					setHongdian();
					SaveData.save();
				}
				else
				{
					GameData.openGold();
				}
			}
			else
			{
				if (GameData.diamond >= GameData.pifuData[heroID].upPrice[GameBean.pifuBean[heroID].lv])
				{
					Diamond.setDiamond(GameData.diamond - GameData.pifuData[heroID].upPrice[GameBean.pifuBean[heroID].lv]);
					heroPowerNum = GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv];
					heroHpNum = GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv];
					heroShouleiNum = GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv];
					GameBean.pifuBean[heroID].lv += 1;
					upTexiao.gameObject.SetActive(false);
					upTexiao.gameObject.SetActive(true);
					upTexiao.Play();
					heroPowerAdd = (GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv] - heroPowerNum) / 20;
					heroHpAdd = (GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv] - heroHpNum) / 20;
					heroShouleiAdd = (GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv] - heroShouleiNum) /
					                 20;
					if (heroPowerAdd < 1) heroPowerAdd = 1;
					if (heroHpAdd < 1) heroHpAdd = 1;
					if (heroShouleiAdd < 1) heroShouleiAdd = 1;
					setPower();
					showUpdateHero();
					setHongdian();
					SaveData.save();
				}
				else
				{
					GameData.openDiamond();
				}
			}
		}
	}
	//英雄界面一键满级英雄
	public void yijianmanjiHero(int type)
	{
		if (type == 0)
		{
			SdkControl.onBilling(15);
		}
		else
		{
			heroPowerNum = GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv];
			heroHpNum = GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv];
			heroShouleiNum = GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv];
			GameBean.pifuBean[heroID].lv = GameData.pifuData[heroID].upPrice.Length;
			upTexiao.gameObject.SetActive(false);
			upTexiao.gameObject.SetActive(true);
			upTexiao.Play();
			heroPowerAdd = (GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv] - heroPowerNum) / 20;
			heroHpAdd = (GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv] - heroHpNum) / 20;
			heroShouleiAdd = (GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv] - heroShouleiNum) / 20;
			if (heroPowerAdd < 1) heroPowerAdd = 1;
			if (heroHpAdd < 1) heroHpAdd = 1;
			if (heroShouleiAdd < 1) heroShouleiAdd = 1;
			setPower();
			showUpdateHero();
			SaveData.save();
		}
	}
	//详情界面金战之间切换
	public void tabJinzhan(int id)
	{
		jinzhanID = id;
		for (int i = 0; i < jinzhanListBg.Length; i++)
		{
			jinzhanListBg[i].sprite = wuqiListBgSprite[0];
		}

		jinzhanListBg[id].sprite = wuqiListBgSprite[1];
		jinzhanAtt = -1;
		showUpdateJinzhan();
	}
	//详情界面枪械之间切换
	public void tabQiangxie(int id)
	{
		qiangxieID = id;
		for (int i = 0; i < qiangxieListBg.Length; i++)
		{
			qiangxieListBg[i].sprite = wuqiListBgSprite[0];
		}

		qiangxieListBg[id].sprite = wuqiListBgSprite[1];
		qiangxieAtt = -1;
		showUpdateQiangxie();
	}
	//详情界面购买金战
	public void buyJinzhan()
	{
		if (GameData.jinzhanData[jinzhanID].buyType == 0)
		{
			if (GameData.gold >= GameData.jinzhanData[jinzhanID].buyPrice)
			{
				Gold.setGold(GameData.gold - GameData.jinzhanData[jinzhanID].buyPrice);
				GameBean.jinzhanBean[jinzhanID].yongyou = 1;
				jiesuoWuqiTexiao.Play();
				GameData.setChengjiu(11, 1);
				showUpdateJinzhan();
				setHongdian();
				SaveData.save();
			}
			else
			{
				GameData.openGold();
			}
		}
		else if (GameData.jinzhanData[jinzhanID].buyType == 1)
		{
			if (GameData.diamond >= GameData.jinzhanData[jinzhanID].buyPrice)
			{
				Diamond.setDiamond(GameData.diamond - GameData.jinzhanData[jinzhanID].buyPrice);
				GameBean.jinzhanBean[jinzhanID].yongyou = 1;
				jiesuoWuqiTexiao.Play();
				GameData.setChengjiu(11, 1);
				showUpdateJinzhan();
				SaveData.save();
			}
			else
			{
				GameData.openDiamond();
			}
		}
	}
	//详情界面装备金战
	public void zhuangbeiJinzhan()
	{
		jinzhanListYizhuangbei[GameBean.zhuangbeiBean[0].id].SetActive(false);
		jinzhanListYizhuangbei[jinzhanID].SetActive(true);
		GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].zhuangbei = 0;
		GameBean.zhuangbeiBean[0].id = jinzhanID;
		GameBean.jinzhanBean[jinzhanID].zhuangbei = 1;
		zhuangbeiIcon[0].sprite = jinzhanIconSprite[jinzhanID];
		zhuangbeiIcon[0].transform.localScale = new Vector2(3f, 3f);
		zhuangbeiIcon[0].transform.DOScale(0.7f, 0.3f).SetEase(Ease.InQuart);
		setZhuangbeiStar(0);
		setPower();
		showUpdateJinzhan();
		SaveData.save();
	}
	//详情界面升级金战
	public void upJinzhan()
	{
		if (GameBean.jinzhanBean[jinzhanID].lv < GameData.jinzhanData[jinzhanID].upPrice.Length)
		{
			if (GameData.jinzhanData[jinzhanID].upPriceType == 0)
			{
				if (GameData.gold >= GameData.jinzhanData[jinzhanID].upPrice[GameBean.jinzhanBean[jinzhanID].lv])
				{
					Gold.setGold(GameData.gold - GameData.jinzhanData[jinzhanID].upPrice[GameBean.jinzhanBean[jinzhanID].lv]);
					jinzhanAtt = GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv];
					GameBean.jinzhanBean[jinzhanID].lv += 1;
					upWuqiTexiao.Play();
					setZhuangbeiStar(0);
					// Each upgrade adds 1 to renwu entry 2 and chengjiu entry 13.
					GameData.setRenwu(2, 1);
					GameData.setChengjiu(13, 1);
					jinzhanAdd = (GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv] - jinzhanAtt) / 20;
					if (jinzhanAdd < 1) jinzhanAdd = 1;
					jinzhanListPower[jinzhanID].text = "战斗力:" + GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv];
					setPower();
					showUpdateJinzhan();
					setHongdian();
					SaveData.save();
				}
				else
				{
					GameData.openGold();
				}
			}
			else
			{
				if (GameData.diamond >= GameData.jinzhanData[jinzhanID].upPrice[GameBean.jinzhanBean[jinzhanID].lv])
				{
					Diamond.setDiamond(GameData.diamond - GameData.jinzhanData[jinzhanID].upPrice[GameBean.jinzhanBean[jinzhanID].lv]);
					jinzhanAtt = GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv];
					GameBean.jinzhanBean[jinzhanID].lv += 1;
					upWuqiTexiao.Play();
					setZhuangbeiStar(0);
					GameData.setRenwu(2, 1);
					GameData.setChengjiu(13, 1);
					jinzhanAdd = (GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv] - jinzhanAtt) / 20;
					if (jinzhanAdd < 1) jinzhanAdd = 1;
					jinzhanListPower[jinzhanID].text = "战斗力:" + GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv];
					setPower();
					showUpdateJinzhan();
					setHongdian();
					SaveData.save();
				}
				else
				{
					GameData.openDiamond();
				}
			}
		}
	}
	//详情界面一键满级金战
	public void yijianmanjiJinzhan(int type)
	{
		if (type == 0)
		{
			SdkControl.onBilling(15);
		}
		else
		{
			jinzhanAtt = GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv];
			GameBean.jinzhanBean[jinzhanID].lv = GameData.jinzhanData[jinzhanID].upPrice.Length;
			upWuqiTexiao.Play();
			setZhuangbeiStar(0);
			GameData.setRenwu(2, 1);
			GameData.setChengjiu(13, 1);
			jinzhanAdd = (GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv] - jinzhanAtt) / 20;
			if (jinzhanAdd < 1) jinzhanAdd = 1;
			jinzhanListPower[jinzhanID].text = "战斗力:" + GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv];
			setPower();
			showUpdateJinzhan();
			setHongdian();
			SaveData.save();
		}
	}
	//详情界面购买枪械
	public void buyQiangxie()
	{
		if (GameData.qiangxieData[qiangxieID].buyType == 0)
		{
			if (GameData.gold >= GameData.qiangxieData[qiangxieID].buyPrice)
			{
				Gold.setGold(GameData.gold - GameData.qiangxieData[qiangxieID].buyPrice);
				GameBean.qiangxieBean[qiangxieID].yongyou = 1;
				jiesuoWuqiTexiao.Play();
				GameData.setChengjiu(12, 1);
				showUpdateQiangxie();
				setHongdian();
				SaveData.save();
			}
			else
			{
				GameData.openGold();
			}
		}
		else if (GameData.qiangxieData[qiangxieID].buyType == 1)
		{
			if (GameData.diamond >= GameData.qiangxieData[qiangxieID].buyPrice)
			{
				Diamond.setDiamond(GameData.diamond - GameData.qiangxieData[qiangxieID].buyPrice);
				GameBean.qiangxieBean[qiangxieID].yongyou = 1;
				jiesuoWuqiTexiao.Play();
				GameData.setChengjiu(12, 1);
				showUpdateQiangxie();
				setHongdian();
				SaveData.save();
			}
			else
			{
				GameData.openDiamond();
			}
		}
	}
	//详情界面装备枪械
	public void zhuangbeiQiangxie()
	{
		if (GameBean.zhuangbeiBean[xiangqingID].id > -1)
		{
			qiangxieListYizhuangbei[GameBean.zhuangbeiBean[xiangqingID].id].SetActive(false);
			GameBean.qiangxieBean[GameBean.zhuangbeiBean[xiangqingID].id].zhuangbei = 0;
		}

		qiangxieListYizhuangbei[qiangxieID].SetActive(true);
		GameBean.zhuangbeiBean[xiangqingID].id = qiangxieID;
		GameBean.qiangxieBean[qiangxieID].zhuangbei = 1;
		zhuangbeiIcon[xiangqingID].sprite = qiangxieIconSprite[qiangxieID];
		zhuangbeiIcon[xiangqingID].transform.localScale = new Vector2(3f, 3f);
		zhuangbeiIcon[xiangqingID].transform.DOScale(0.7f, 0.3f).SetEase(Ease.InQuart);
		if (xiangqingID == 1)
		{
			setZhuangbeiStar(1);
		}
		else if (xiangqingID == 2)
		{
			zhuangbeiqiangxie2StarObj.SetActive(true);
			setZhuangbeiStar(2);
		}

		setPower();
		showUpdateQiangxie();
		SaveData.save();
	}
	//详情界面升级枪械
	public void upQiangxie()
	{
		if (GameBean.qiangxieBean[qiangxieID].lv < GameData.qiangxieData[qiangxieID].upPrice.Length)
		{
			if (GameData.qiangxieData[qiangxieID].upPriceType == 0)
			{
				if (GameData.gold >= GameData.qiangxieData[qiangxieID].upPrice[GameBean.qiangxieBean[qiangxieID].lv])
				{
					Gold.setGold(GameData.gold - GameData.qiangxieData[qiangxieID].upPrice[GameBean.qiangxieBean[qiangxieID].lv]);
					qiangxieAtt = GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv];
					GameBean.qiangxieBean[qiangxieID].lv++;
					upWuqiTexiao.Play();
					setZhuangbeiStar(xiangqingID);
					GameData.setRenwu(2, 1);
					GameData.setChengjiu(14, 1);
					qiangxieAdd = (GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv] - qiangxieAtt) / 20;
					if (qiangxieAdd < 1) qiangxieAdd = 1;
					qiangxieListPower[qiangxieID].text = "战斗力:" + GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv];
					setPower();
					showUpdateQiangxie();
					setHongdian();
					SaveData.save();
					//新手教程指引
					if (GameData.guideProgress == 109)
					{
						GameData.guideProgress = 111;
						GuideControl.Instance.setTargetParentOld(yindao_shengji);
						StartCoroutine(GuideControl.Instance.showGuide(GameData.guideProgress));
					}
				}
				else
				{
					GameData.openGold();
				}
			}
			else
			{
				if (GameData.diamond >= GameData.qiangxieData[qiangxieID].upPrice[GameBean.qiangxieBean[qiangxieID].lv])
				{
					Diamond.setDiamond(GameData.diamond - GameData.qiangxieData[qiangxieID].upPrice[GameBean.qiangxieBean[qiangxieID].lv]);
					qiangxieAtt = GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv];
					GameBean.qiangxieBean[qiangxieID].lv++;
					upWuqiTexiao.Play();
					setZhuangbeiStar(xiangqingID);
					GameData.setRenwu(2, 1);
					GameData.setChengjiu(14, 1);
					qiangxieAdd = (GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv] - qiangxieAtt) / 20;
					if (qiangxieAdd < 1) qiangxieAdd = 1;
					qiangxieListPower[qiangxieID].text = "战斗力:" + GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv];
					setPower();
					showUpdateQiangxie();
					setHongdian();
					SaveData.save();
				}
				else
				{
					GameData.openDiamond();
				}
			}
		}
	}
	//详情界面一键满级枪械
	public void yijianmanjiQiangxie(int type)
	{
		if (type == 0)
		{
			SdkControl.onBilling(15);
		}
		else
		{
			qiangxieAtt = GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv];
			GameBean.qiangxieBean[qiangxieID].lv = GameData.qiangxieData[qiangxieID].upPrice.Length;
			upWuqiTexiao.Play();
			setZhuangbeiStar(xiangqingID);
			GameData.setRenwu(2, 1);
			GameData.setChengjiu(14, 1);
			qiangxieAdd = (GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv] - qiangxieAtt) / 20;
			if (qiangxieAdd < 1) qiangxieAdd = 1;
			qiangxieListPower[qiangxieID].text = "战斗力:" + GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv];
			setPower();
			showUpdateQiangxie();
			setHongdian();
			SaveData.save();
		}
	}
	//详情界一键满级
	public void yijianmanjiOK()
	{
		if (xiangqingID < 0)
		{
			yijianmanjiHero(1);
		}
		else if (xiangqingID == 0)
		{
			yijianmanjiJinzhan(1);
		}
		else
		{
			yijianmanjiQiangxie(1);
		}
	}
	//开关成就界面
	public void openChengjiu()
	{
		for (int i = 0; i < GameData.chengjiuData.Count; i++)
		{
			setChengjiuJindu(i);
		}
		chengjiuPaixu();
		chengjiuPanel.SetActive(true);
		chengjiuObj.localScale = Vector3.zero;
		chengjiuObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
	}

	public void closeChengjiu()
	{
		// The panel stays active until the shrink tween finishes, then closeChengjiu1 hides it.
		chengjiuObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeChengjiu1);
	}

	void closeChengjiu1()
	{
		chengjiuPanel.SetActive(false);
	}
	//开关任务界面
	public void openRenwu()
	{
		// Progress is only refreshed on opening, so an open window does not update live.
		for (int i = 0; i < GameBean.renwuBean.Count; i++)
		{
			setRenwuJindu(i);
		}

		renwuPanel.SetActive(true);
		renwuObj.localScale = Vector3.zero;
		renwuObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
	}

	public void closeRenwu()
	{
		renwuObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeRenwu1);
	}

	void closeRenwu1()
	{
		renwuPanel.SetActive(false);
	}
	//开关每日签到界面
	public void openQiandao()
	{
		// With netWorkState 1 only a tip appears and the window stays closed.
		if (GameData.netWorkState == 1)
		{
			GameData.Instance.openTips("请开启联网并重新启动游戏");
		}
		else
		{
			qiandaoPanel.SetActive(true);
			qiandaoObj.localScale = Vector3.zero;
			qiandaoObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
		}
	}

	public void closeQiandao()
	{
		qiandaoObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeQiandao1);
	}

	void closeQiandao1()
	{
		qiandaoPanel.SetActive(false);
	}
	//开关在线奖励界面
	public void openZianxianjiangli()
	{
		if (GameData.netWorkState == 1)
		{
			GameData.Instance.openTips("请开启联网并重新启动游戏");
		}
		else
		{
			jiangliPanel.SetActive(true);
			jiangliObj.localScale = Vector3.zero;
			jiangliObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
		}
	}

	public void closeZianxianjiangli()
	{
		jiangliObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeZianxianjiangli1);
	}

	void closeZianxianjiangli1()
	{
		jiangliPanel.SetActive(false);
	}
	//每日签到补签
	private bool isBuqian;
	public void buqian()
	{
		Music.Instance().playSound(0);
		// Missed days are days minus regular and make-up check-ins: days 5, qiandaoNum 2 and
		// buqianNum 1 leave 2, so a make-up is allowed. The charge uses the count before it rises,
		// and the label then shows the next price.
		if ((days - GameData.qiandaoNum - GameData.buqianNum) > 0)
		{
			if ((GameData.buqianNumMax - GameData.buqianNum) > 0)
			{
				int price = Math.Min(GameData.buqianPrice * (GameData.buqianNum + 1), 400);
				if (GameData.diamond >= price)
				{
					Diamond.setDiamond(GameData.diamond - price);
					GameData.buqianNum += 1;
					int shuzhi = GameData.buqianPrice * (GameData.buqianNum + 1);
					if (shuzhi > 400) shuzhi = 400;
					buqianPrice.text = shuzhi + "";
					isBuqian = true;
					qiandao();
				}
				else
				{
					GameData.openDiamond();
				}
			}
			else
			{
				GameData.Instance.openTips("补签次数已用完");
			}
		}
		else
		{
			GameData.Instance.openTips("暂时不需要补签");
		}
	}
	//每日签到签到
	public void qiandao()
	{
		Music.Instance().playSound(0);
		// Refuses a second regular check-in today; a make-up passes through.
		if ((GameData.jinriqiandao > 0) && !isBuqian)
		{
			GameData.Instance.openTips("今日已签到");
		}
		else
		{
			if (GameData.qiandaoNum < 30)
			{
				Music.Instance().playSound(0);
				// Marks the next cell claimed and grants that day's reward: types 0 and 1 go
				// through Gold and Diamond, types 2 to 4 add to the Hp, Missile and Bomb item
				// counts.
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
				GameData.Instance.openTips(jiangliName[GameData.qiandaoData[GameData.qiandaoNum].type] + "+" +
				                           GameData.qiandaoData[GameData.qiandaoNum].num);
				// Advanced after the reward, so qiandaoNum keeps pointing at the next unclaimed
				// cell.
				GameData.qiandaoNum += 1;
				if (!isBuqian)
				{
					GameData.jinriqiandao = 1;
				}
				SaveData.save();
				if (!isBuqian)
				{
					// Only a regular check-in marks today and stores its time; a make-up fills a
					// past day.
					SaveData.saveQiandaoTime();
				}
				isBuqian = false;
			}
		}
	}
	//显示详情界面侧边英雄数据
	public void showUpdateHero()
	{
		for (int i = 0; i < 5; i++)
		{
			if (i < GameBean.pifuBean[heroID].lv)
			{
				heroStar[i].SetActive(true);
			}
			else
			{
				heroStar[i].SetActive(false);
			}
		}

		heroName.sprite = heroNameSprite[heroID];
		heroName.SetNativeSize();
		if (GameBean.pifuBean[heroID].yongyou == 0)
		{
			heroJiesuoButton.SetActive(true);
			heroZhuangbeiButton.SetActive(false);
			heroUpButton.SetActive(false);
			heroYijianmanjiButton.SetActive(false);
			// buyType 0 or 1 shows a currency icon and price; 2 or more shows the price as a yuan
			// amount with ".00".
			if (GameData.pifuData[heroID].buyType < 2)
			{
				heroRmbPrice.gameObject.SetActive(false);
				heroBuyType.gameObject.SetActive(true);
				heroBuyPrice.gameObject.SetActive(true);
				heroBuyPrice.text = "" + GameData.pifuData[heroID].buyPrice;
			}
			else
			{
				heroRmbPrice.gameObject.SetActive(true);
				heroBuyType.gameObject.SetActive(false);
				heroBuyPrice.gameObject.SetActive(false);
				heroRmbPrice.text = "￥" + GameData.pifuData[heroID].buyPrice + ".00";
				heroRmbPrice.color = GameData.getColor();
			}
		}
		else
		{
			heroJiesuoButton.SetActive(false);
			if (GameBean.pifuBean[heroID].zhuangbei == 0)
			{
				heroZhuangbeiButton.SetActive(true);
				heroUpButton.SetActive(false);
				heroYijianmanjiButton.SetActive(false);
			}
			else
			{
				heroZhuangbeiButton.SetActive(false);
				heroUpButton.SetActive(true);
				heroYijianmanjiButton.SetActive(true);
				heroYijianmanjiPrice.color = GameData.getColor();
			}
		}

		if (GameBean.pifuBean[heroID].lv >= GameData.pifuData[heroID].upPrice.Length)
		{
			heroManji.SetActive(true);
			heroUpButton.SetActive(false);
			heroYijianmanjiButton.SetActive(false);
			// Stat texts are written only while no count-up runs, so Update's animation is not
			// overwritten.
			if (heroPowerNum < 0)
			{
				powerText.text = "" + GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv];
				hpText.text = "" + GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv];
				shouleiText.text = "" + GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv];
			}
		}
		else
		{
			heroManji.SetActive(false);
			heroUpType.sprite = xiaohaoTypeSprite[GameData.pifuData[heroID].upPriceType];
			heroUpPrice.text = "" + GameData.pifuData[heroID].upPrice[GameBean.pifuBean[heroID].lv];
			if (heroPowerNum < 0)
			{
				powerText.text = "" + GameData.pifuData[heroID].power[GameBean.pifuBean[heroID].lv];
				hpText.text = "" + GameData.pifuData[heroID].addNum[0, GameBean.pifuBean[heroID].lv];
				shouleiText.text = "" + GameData.pifuData[heroID].addNum[1, GameBean.pifuBean[heroID].lv];
			}
		}

		// Fills each bar as lv / 5: lv 3 gives 0.6.
		heroShuxingtiao1.DOFillAmount(GameBean.pifuBean[heroID].lv / 5f, 0.2f);
		heroShuxingtiao2.DOFillAmount(GameBean.pifuBean[heroID].lv / 5f, 0.2f);
		heroShuxingtiao3.DOFillAmount(GameBean.pifuBean[heroID].lv / 5f, 0.2f);
	}
	//显示详情界面金战数据
	private void showUpdateJinzhan()
	{
		for (int i = 0; i < 5; i++)
		{
			if (i < GameBean.jinzhanBean[jinzhanID].lv)
			{
				jinzhanStar[i].SetActive(true);
			}
			else
			{
				jinzhanStar[i].SetActive(false);
			}
		}

		jinzhanName.sprite = jinzhanNameSprite[jinzhanID];
		jinzhanName.SetNativeSize();
		if (GameBean.jinzhanBean[jinzhanID].yongyou == 0)
		{
			jinzhanIcon.sprite = jinzhanIconSprite[(GameData.jinzhanData.Count - 1) + jinzhanID];
			jinzhanSuo.SetActive(true);
			jinzhanJiesuoButton.SetActive(true);
			jinzhanZhuangbeiButton.SetActive(false);
			jinzhanUpButton.SetActive(false);
			jinzhanYijianmanjiButton.SetActive(false);
			if (GameData.jinzhanData[jinzhanID].buyType < 2)
			{
				jinzhanRmbPrice.gameObject.SetActive(false);
				jinzhanBuyType.gameObject.SetActive(true);
				jinzhanBuyPrice.gameObject.SetActive(true);
				jinzhanBuyType.sprite = xiaohaoTypeSprite[GameData.jinzhanData[jinzhanID].buyType];
				jinzhanBuyPrice.text = "" + GameData.jinzhanData[jinzhanID].buyPrice;
			}
			else
			{
				jinzhanRmbPrice.gameObject.SetActive(true);
				jinzhanBuyType.gameObject.SetActive(false);
				jinzhanBuyPrice.gameObject.SetActive(false);
				jinzhanRmbPrice.text = "￥" + GameData.jinzhanData[jinzhanID].buyPrice + ".00";
				jinzhanRmbPrice.color = GameData.getColor();
			}
		}
		else
		{
			jinzhanIcon.sprite = jinzhanIconSprite[jinzhanID];
			jinzhanSuo.SetActive(false);
			jinzhanJiesuoButton.SetActive(false);
			if (GameBean.jinzhanBean[jinzhanID].zhuangbei == 0)
			{
				jinzhanZhuangbeiButton.SetActive(true);
				jinzhanUpButton.SetActive(false);
				jinzhanYijianmanjiButton.SetActive(false);
			}
			else
			{
				jinzhanZhuangbeiButton.SetActive(false);
				jinzhanUpButton.SetActive(true);
				jinzhanYijianmanjiButton.SetActive(true);
				jinzhanYijianmanjiPrice.color = GameData.getColor();
			}
		}

		if (GameBean.jinzhanBean[jinzhanID].lv >= GameData.jinzhanData[jinzhanID].upPrice.Length)
		{
			jinzhanManji.SetActive(true);
			jinzhanUpButton.SetActive(false);
			jinzhanYijianmanjiButton.SetActive(false);
			if (jinzhanAtt < 0)
			{
				// At max level only the current power shows, in green, since no next level exists.
				jinzhanShanghai.text = "<color=#0cff00ff>" + GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv] +
				                       "</color>";
			}
		}
		else
		{
			jinzhanManji.SetActive(false);
			jinzhanUpType.sprite = xiaohaoTypeSprite[GameData.jinzhanData[jinzhanID].upPriceType];
			jinzhanUpPrice.text = "" + GameData.jinzhanData[jinzhanID].upPrice[GameBean.jinzhanBean[jinzhanID].lv];
			if (jinzhanAtt < 0)
			{
				// Below max level the text shows the current power plus the next level's gain:
				// power {100, 150, 220} at lv 1 shows 150+70.
				jinzhanShanghai.text = GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv] + "<color=#0cff00ff>+" +
				                       (GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv + 1] -
				                        GameData.jinzhanData[jinzhanID].power[GameBean.jinzhanBean[jinzhanID].lv]) + "</color>";
			}
		}

		// The first bar runs one level ahead of the second: lv 2 fills them to 0.6 and 0.4.
		jinzhanShuxingtiao1.DOFillAmount((GameBean.jinzhanBean[jinzhanID].lv + 1) / 5f, 0.2f);
		jinzhanShuxingtiao2.DOFillAmount(GameBean.jinzhanBean[jinzhanID].lv / 5f, 0.2f);
		jinzhanInfo.text = GameData.jinzhanData[jinzhanID].info;
		jinzhanTexing.sprite = texingSprite[GameData.jinzhanData[jinzhanID].texing];
	}
	//显示详情界面枪械数据
	private void showUpdateQiangxie()
	{
		for (int i = 0; i < 5; i++)
		{
			if (i < GameBean.qiangxieBean[qiangxieID].lv)
			{
				qiangxieStar[i].SetActive(true);
			}
			else
			{
				qiangxieStar[i].SetActive(false);
			}
		}

		qiangxieName.sprite = qiangxieNameSprite[qiangxieID];
		qiangxieName.SetNativeSize();
		if (GameBean.qiangxieBean[qiangxieID].yongyou == 0)
		{
			qiangxieIcon.sprite = qiangxieIconSprite[(GameData.qiangxieData.Count - 1) + qiangxieID];
			qiangxieSuo.SetActive(true);
			qiangxieJiesuoButton.SetActive(true);
			qiangxieZhuangbeiButton.SetActive(false);
			qiangxieUpButton.SetActive(false);
			qiangxieYijianmanjiButton.SetActive(false);
			if (GameData.qiangxieData[qiangxieID].buyType < 2)
			{
				qiangxieRmbPrice.gameObject.SetActive(false);
				qiangxieBuyType.gameObject.SetActive(true);
				qiangxieBuyPrice.gameObject.SetActive(true);
				qiangxieBuyType.sprite = xiaohaoTypeSprite[GameData.qiangxieData[qiangxieID].buyType];
				qiangxieBuyPrice.text = "" + GameData.qiangxieData[qiangxieID].buyPrice;
			}
			else
			{
				qiangxieRmbPrice.gameObject.SetActive(true);
				qiangxieBuyType.gameObject.SetActive(false);
				qiangxieBuyPrice.gameObject.SetActive(false);
				qiangxieRmbPrice.text = "￥" + GameData.qiangxieData[qiangxieID].buyPrice + ".00";
				qiangxieRmbPrice.color = GameData.getColor();
			}
		}
		else
		{
			qiangxieIcon.sprite = qiangxieIconSprite[qiangxieID];
			qiangxieSuo.SetActive(false);
			qiangxieJiesuoButton.SetActive(false);
			if (GameBean.qiangxieBean[qiangxieID].zhuangbei == 0)
			{
				qiangxieZhuangbeiButton.SetActive(true);
				qiangxieUpButton.SetActive(false);
				qiangxieYijianmanjiButton.SetActive(false);
			}
			else
			{
				qiangxieZhuangbeiButton.SetActive(false);
				qiangxieUpButton.SetActive(true);
				qiangxieYijianmanjiButton.SetActive(true);
				qiangxieYijianmanjiPrice.color = GameData.getColor();
			}
		}

		if (GameBean.qiangxieBean[qiangxieID].lv >= GameData.qiangxieData[qiangxieID].upPrice.Length)
		{
			qiangxieManji.SetActive(true);
			qiangxieUpButton.SetActive(false);
			qiangxieYijianmanjiButton.SetActive(false);
			if (qiangxieAtt < 0)
			{
				qiangxieShanghai.text = "<color=#0cff00ff>" + GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv] +
				                        "</color>";
			}
		}
		else
		{
			qiangxieManji.SetActive(false);
			qiangxieUpType.sprite = xiaohaoTypeSprite[GameData.qiangxieData[qiangxieID].upPriceType];
			qiangxieUpPrice.text = "" + GameData.qiangxieData[qiangxieID].upPrice[GameBean.qiangxieBean[qiangxieID].lv];
			if (qiangxieAtt < 0)
			{
				qiangxieShanghai.text = GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv] +
				                        "<color=#0cff00ff>+" + (GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv + 1] -
				                                                GameData.qiangxieData[qiangxieID].power[GameBean.qiangxieBean[qiangxieID].lv]) +
				                        "</color>";
			}
		}

		qiangxieShuxingtiao1.DOFillAmount((GameBean.qiangxieBean[qiangxieID].lv + 1) / 5f, 0.2f);
		qiangxieShuxingtiao2.DOFillAmount(GameBean.qiangxieBean[qiangxieID].lv / 5f, 0.2f);
		qiangxieInfo.text = GameData.qiangxieData[qiangxieID].info;
		qiangxieTexing.sprite = texingSprite[GameData.qiangxieData[qiangxieID].texing];
	}
	//显示自己或者其他提示
	public void setHongdian(int zaixianNum = 0)
	{
		renwuHongdian.SetActive(false);
		chengjiuHongdian.SetActive(false);
		qiandaoHongdian.SetActive(false);
		zaixianjiangliHongdian.SetActive(false);
		
		//是否有任务可以领取
		for (int i = 0; i < GameBean.renwuBean.Count; i++)
		{
			// One claimable renwu is enough, so the loop stops at the first.
			if ((GameBean.renwuBean[i].jindu >= GameData.renwuData[GameBean.renwuBean[i].index].xuqiu) &&
			    (GameBean.renwuBean[i].lingqu == 0))
			{
				renwuHongdian.SetActive(true);
				break;
			}
		}
		//是否有成就可以领取
		for (int i = 0; i < GameBean.chengjiuBean.Count; i++)
		{
			if ((GameBean.chengjiuBean[i].jindu >= GameData.chengjiuData[i].xuqiu) && (GameBean.chengjiuBean[i].lingqu == 0))
			{
				chengjiuHongdian.SetActive(true);
				break;
			}
		}
		//是否有在线奖励可以领取
		if (zaixianNum > 0)
		{
			zaixianjiangliHongdian.SetActive(true);
		}
		//金战是否可以升级
		for (int i = 0; i < jinzhanListHongdian.Length; i++)
		{
			jinzhanListHongdian[i].SetActive(false);
			if ((GameBean.jinzhanBean[i].yongyou == 1) &&
			    (GameBean.jinzhanBean[i].lv < GameData.jinzhanData[i].upPrice.Length))
			{
				if (GameData.jinzhanData[i].upPriceType == 0)
				{
					if (GameData.gold >= GameData.jinzhanData[i].upPrice[GameBean.jinzhanBean[i].lv])
					{
						jinzhanListHongdian[i].SetActive(true);
					}
				}
				else
				{
					if (GameData.diamond >= GameData.jinzhanData[i].upPrice[GameBean.jinzhanBean[i].lv])
					{
						jinzhanListHongdian[i].SetActive(true);
					}
				}
			}
		}
		//枪是否可以升级
		for (int i = 0; i < qiangxieListHongdian.Length; i++)
		{
			qiangxieListHongdian[i].SetActive(false);
			if ((GameBean.qiangxieBean[i].yongyou == 1) &&
			    (GameBean.qiangxieBean[i].lv < GameData.qiangxieData[i].upPrice.Length))
			{
				if (GameData.qiangxieData[i].upPriceType == 0)
				{
					if (GameData.gold >= GameData.qiangxieData[i].upPrice[GameBean.qiangxieBean[i].lv])
					{
						qiangxieListHongdian[i].SetActive(true);
					}
				}
				else
				{
					if (GameData.diamond >= GameData.qiangxieData[i].upPrice[GameBean.qiangxieBean[i].lv])
					{
						qiangxieListHongdian[i].SetActive(true);
					}
				}
			}
		}
		//各装备是否可以升级
		if (GameBean.zhuangbeiBean[0].id > -1)
		{
			if ((GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].yongyou == 1) && (GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv < GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPrice.Length))
			{
				if (GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPriceType == 0)
				{
					if (GameData.gold >= GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPrice[GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv])
					{
						zhuangbeiHongdian[0].SetActive(true);
					}
					else
					{
						zhuangbeiHongdian[0].SetActive(false);
					}
				}
				else
				{
					if (GameData.diamond >= GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].upPrice[GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv])
					{
						zhuangbeiHongdian[0].SetActive(true);
					}
					else
					{
						zhuangbeiHongdian[0].SetActive(false);
					}
				}
			}
			else
			{
				zhuangbeiHongdian[0].SetActive(false);
			}
		}
		else
		{
			zhuangbeiHongdian[0].SetActive(false);
		}
		if (GameBean.zhuangbeiBean[1].id > -1)
		{
			if ((GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].yongyou == 1) && (GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv < GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPrice.Length))
			{
				if (GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPriceType == 0)
				{
					if (GameData.gold >= GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv])
					{
						zhuangbeiHongdian[1].SetActive(true);
					}
					else
					{
						zhuangbeiHongdian[1].SetActive(false);
					}
				}
				else
				{
					if (GameData.diamond >= GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv])
					{
						zhuangbeiHongdian[1].SetActive(true);
					}
					else
					{
						zhuangbeiHongdian[1].SetActive(false);
					}
				}
			}
			else
			{
				zhuangbeiHongdian[1].SetActive(false);
			}
		}
		else
		{
			zhuangbeiHongdian[1].SetActive(false);
		}
		if (GameBean.zhuangbeiBean[2].id > -1)
		{
			if ((GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].yongyou == 1) && (GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv < GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPrice.Length))
			{
				if (GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPriceType == 0)
				{
					if (GameData.gold >= GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv])
					{
						zhuangbeiHongdian[2].SetActive(true);
					}
					else
					{
						zhuangbeiHongdian[2].SetActive(false);
					}
				}
				else
				{
					if (GameData.diamond >= GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].upPrice[GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv])
					{
						zhuangbeiHongdian[2].SetActive(true);
					}
					else
					{
						zhuangbeiHongdian[2].SetActive(false);
					}
				}
			}
			else
			{
				zhuangbeiHongdian[2].SetActive(false);
			}
		}
		else
		{
			zhuangbeiHongdian[2].SetActive(false);
		}
	}
	//添加金战预制
	public void addJinzhanPrefabs(int id)
	{
		GameObject listItem = Instantiate(jinzhanPrefabs, Vector3.zero, Quaternion.identity);
		listItem.transform.name = jinzhanPrefabsParent.childCount + "";
		// Setting parent keeps world position, so scale and local position are reset right after.
		listItem.transform.parent = jinzhanPrefabsParent;
		listItem.transform.localScale = new Vector3(1, 1, 1);
		listItem.GetComponent<RectTransform>().localPosition = Vector3.zero;

		jinzhanListBg[id] = listItem.GetComponent<Image>();
		jinzhanListIcon[id] = listItem.transform.GetChild(0).GetComponent<Image>();
		jinzhanListPower[id] = listItem.transform.GetChild(1).GetComponent<Text>();
		jinzhanListYizhuangbei[id] = listItem.transform.GetChild(2).gameObject;
		jinzhanListHongdian[id] = listItem.transform.GetChild(3).gameObject;

		jinzhanListPower[id].text = "战斗力:" + GameData.jinzhanData[id].power[GameBean.jinzhanBean[id].lv];
		jinzhanListIcon[id].sprite = jinzhanIconSprite[id];
		if (GameBean.jinzhanBean[id].zhuangbei == 1)
		{
			jinzhanListYizhuangbei[id].SetActive(true);
		}
		else
		{
			jinzhanListYizhuangbei[id].SetActive(false);
		}

		jinzhanListHongdian[id].SetActive(false);
		if ((GameBean.jinzhanBean[id].yongyou == 1) &&
		    (GameBean.jinzhanBean[id].lv < GameData.jinzhanData[id].upPrice.Length) &&
		    (GameData.gold >= GameData.jinzhanData[id].upPrice[GameBean.jinzhanBean[id].lv]))
		{
			jinzhanListHongdian[id].SetActive(true);
		}
	}
	//添加枪械预制
	public void addQiangxiePrefabs(int id)
	{
		// Same construction as addJinzhanPrefabs for the qiangxie list.
		GameObject listItem = Instantiate(qiangxiePrefabs, Vector3.zero, Quaternion.identity);
		listItem.transform.name = qiangxiePrefabsParent.childCount + "";
		listItem.transform.parent = qiangxiePrefabsParent;
		listItem.transform.localScale = new Vector3(1, 1, 1);
		listItem.GetComponent<RectTransform>().localPosition = Vector3.zero;

		qiangxieListBg[id] = listItem.GetComponent<Image>();
		qiangxieListIcon[id] = listItem.transform.GetChild(0).GetComponent<Image>();
		qiangxieListPower[id] = listItem.transform.GetChild(1).GetComponent<Text>();
		qiangxieListYizhuangbei[id] = listItem.transform.GetChild(2).gameObject;
		qiangxieListHongdian[id] = listItem.transform.GetChild(3).gameObject;

		qiangxieListPower[id].text = "战斗力:" + GameData.qiangxieData[id].power[GameBean.qiangxieBean[id].lv];
		qiangxieListIcon[id].sprite = qiangxieIconSprite[id];
		if (GameBean.qiangxieBean[id].zhuangbei == 1)
		{
			qiangxieListYizhuangbei[id].SetActive(true);
		}
		else
		{
			qiangxieListYizhuangbei[id].SetActive(false);
		}

		qiangxieListHongdian[id].SetActive(false);
		if ((GameBean.qiangxieBean[id].yongyou == 1) &&
		    (GameBean.qiangxieBean[id].lv < GameData.qiangxieData[id].upPrice.Length) &&
		    (GameData.gold >= GameData.qiangxieData[id].upPrice[GameBean.qiangxieBean[id].lv]))
		{
			qiangxieListHongdian[id].SetActive(true);
		}
	}
	//添加每日签到预制
	public void addQiandaoPrefabs(int id)
	{
		// Builds one grid cell; the day label counts from id + 1, and the icon sprite is chosen by
		// the reward type.
		GameObject listItem = Instantiate(qiandaoPrefabs, Vector3.zero, Quaternion.identity);
		listItem.transform.name = qiandaoPrefabsParent.childCount + "";
		listItem.transform.parent = qiandaoPrefabsParent;
		listItem.transform.localScale = new Vector3(1, 1, 1);
		listItem.GetComponent<RectTransform>().localPosition = Vector3.zero;

		qiandaoBg[id] = listItem.GetComponent<Image>();
		qiandaoTian[id] = listItem.transform.GetChild(0).GetComponent<Text>();
		qiandaoIcon[id] = listItem.transform.GetChild(1).GetComponent<Image>();
		qiandaoNum[id] = listItem.transform.GetChild(2).GetComponent<Text>();
		qiandaoYilingqu[id] = listItem.transform.GetChild(3).GetComponent<Image>();
		
		qiandaoTian[id].text = "第" + (id + 1) + "天";
		qiandaoIcon[id].sprite = qiandaoIconType[GameData.qiandaoData[id].type];
		qiandaoNum[id].text = "x" + GameData.qiandaoData[id].num;
	}
	//添加成就预制
	public void addChengjiuPrefabs(int id)
	{
		GameObject listItem = Instantiate(chengjiuPrefabs, Vector3.zero, Quaternion.identity);
		listItem.transform.name = chengjiuPrefabsParent.childCount + "";
		listItem.transform.parent = chengjiuPrefabsParent;
		listItem.transform.localScale = new Vector3(1, 1, 1);
		listItem.GetComponent<RectTransform>().localPosition = Vector3.zero;

		chengjiuName[id] = listItem.transform.GetChild(0).GetComponent<Text>();
		chengjiuJindutiao[id] = listItem.transform.GetChild(1).GetChild(0).GetComponent<Image>();
		chengjiuJindu[id] = listItem.transform.GetChild(1).GetChild(1).GetComponent<Text>();
		chengjiuJiangliType[id] = listItem.transform.GetChild(3).GetComponent<Image>();
		chengjiuJiangliNum[id] = listItem.transform.GetChild(4).GetComponent<Text>();
		lingqu[id] = listItem.transform.GetChild(5).gameObject;
		jinxingzhong[id] = listItem.transform.GetChild(6).gameObject;
		yilingqu[id] = listItem.transform.GetChild(7).gameObject;
		
		chengjiuName[id].text = GameData.chengjiuData[id].info;
		chengjiuJindutiao[id].fillAmount = GameBean.chengjiuBean[id].jindu / GameData.chengjiuData[id].xuqiu;
		// The int casts apply only to the text; the bar above uses the raw ratio.
		chengjiuJindu[id].text = (int) GameBean.chengjiuBean[id].jindu + "/" + (int) GameData.chengjiuData[id].xuqiu;
		chengjiuJiangliNum[id].text = "" + GameData.chengjiuData[id].jiangliNum;
		lingqu[id].SetActive(false);
		jinxingzhong[id].SetActive(false);
		yilingqu[id].SetActive(false);
		if (GameBean.chengjiuBean[id].lingqu > 0)
		{
			yilingqu[id].SetActive(true);
		}
		else if (GameBean.chengjiuBean[id].jindu >= GameData.chengjiuData[id].xuqiu)
		{
			lingqu[id].SetActive(true);
		}
		else
		{
			jinxingzhong[id].SetActive(true);
		}
	}
	//成就排序，达成未领取最高
	void chengjiuPaixu()
	{
		for (int i = 0; i < chengjiuPrefabsParent.childCount; i++)
		{
			if (GameBean.chengjiuBean[i].jindu >= GameData.chengjiuData[i].xuqiu)
			{
				for (int j = 0; j < chengjiuPrefabsParent.childCount; j++)
				{
					if (int.Parse(chengjiuPrefabsParent.GetChild(j).name) == i)
					{
						chengjiuPrefabsParent.GetChild(j).rectTransform().SetAsFirstSibling();
						break;
					}
				}
			}
		}

		for (int i = 0; i < chengjiuPrefabsParent.childCount; i++)
		{
			if (GameBean.chengjiuBean[i].lingqu == 1)
			{
				for (int j = 0; j < chengjiuPrefabsParent.childCount; j++)
				{
					if (int.Parse(chengjiuPrefabsParent.GetChild(j).name) == i)
					{
						chengjiuPrefabsParent.GetChild(j).rectTransform().SetAsLastSibling();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same state logic as addChengjiuPrefabs, for refreshing existing rows.
	/// </summary>
	private void setChengjiuJindu(int id)
	{
		chengjiuJindutiao[id].fillAmount = GameBean.chengjiuBean[id].jindu / GameData.chengjiuData[id].xuqiu;
		chengjiuJindu[id].text = (int) GameBean.chengjiuBean[id].jindu + "/" + (int) GameData.chengjiuData[id].xuqiu;
		lingqu[id].SetActive(false);
		jinxingzhong[id].SetActive(false);
		yilingqu[id].SetActive(false);
		if (GameBean.chengjiuBean[id].lingqu > 0)
		{
			yilingqu[id].SetActive(true);
		}
		else if (GameBean.chengjiuBean[id].jindu >= GameData.chengjiuData[id].xuqiu)
		{
			lingqu[id].SetActive(true);
		}
		else
		{
			jinxingzhong[id].SetActive(true);
		}
	}

	/// <summary>
	/// Shows jindu/xuqiu in parentheses and activates one of the three markers: claimed before
	/// completable before in progress.
	/// </summary>
	private void setRenwuJindu(int id)
	{
		renwuJindu[id].text = "(" + GameBean.renwuBean[id].jindu + "/" + GameData.renwuData[GameBean.renwuBean[id].index].xuqiu + ")";
		if (GameBean.renwuBean[id].lingqu > 0)
		{
			renwuYilingqu[id].SetActive(true);
			renwuJinxingzhong[id].SetActive(false);
			renwuLingqu[id].SetActive(false);
		}
		else if (GameBean.renwuBean[id].jindu >= GameData.renwuData[GameBean.renwuBean[id].index].xuqiu)
		{
			renwuLingqu[id].SetActive(true);
			renwuYilingqu[id].SetActive(false);
			renwuJinxingzhong[id].SetActive(false);
		}
		else
		{
			renwuJinxingzhong[id].SetActive(true);
			renwuLingqu[id].SetActive(false);
			renwuYilingqu[id].SetActive(false);
		}
	}
	//领取任务奖励
	public void lingquRenwu(int id)
	{
		GameBean.renwuBean[id].lingqu = 1;
		Gold.setGold(GameData.gold + GameData.renwuData[GameBean.renwuBean[id].index].jiangliNum);
		GameData.Instance.openTips("金币" + GameData.renwuData[GameBean.renwuBean[id].index].jiangliNum);
		setRenwuJindu(id);
		setHongdian();
		SaveData.save();
	}
	//打开商店
	public void openShop(int id)
	{
		Shop.Instance.openShop(id);
	}
	//打开礼包
	public void openLibaoButton(int id)
	{
		// The value 0 opens libao3; any other value opens libao4.
		if (id == 0)
		{
			Libao.Instance.openLibao3();
		}
		else
		{
			Libao.Instance.openLibao4();
		}
	}
	//进入游戏
	public void enterGame()
	{
		Music.Instance().playSound(0);
		LoadLevel.loadNewLevel(LoadLevel.SceneName.Map.ToString());
	}
	//返回：关闭详情界面或回到开始界面
	public void exit()
	{
		// With a detail panel open, back slides out only that panel, returns the base (then
		// showHeroPanel restores the hero view), resets the camera and brings the left panel back.
		// Otherwise it loads the Start scene.
		if (xiangqingID > -1)
		{
			if (xiangqingID == 0)
			{
				jinzhanPanel.GetComponent<RectTransform>().DOAnchorPosX(650, 0.3f).SetEase(Ease.OutQuart);
			}
			else
			{
				qiangxiePanel.GetComponent<RectTransform>().DOAnchorPosX(650, 0.3f).SetEase(Ease.OutQuart);
			}

			dizuo.rectTransform().DOAnchorPosX(0, 0.3f).SetEase(Ease.OutQuart).OnComplete(showHeroPanel);
			heroCamera.transform.DORotate(new Vector3(0.04f, 0, 0), 0.3f);
			xiangqingID = -1;
			leftPanel.GetComponent<RectTransform>().DOAnchorPosX(92, 0.3f).SetEase(Ease.OutQuart);
		}
		else
		{
			Music.Instance().playSound(0);
			LoadLevel.loadNewLevel(LoadLevel.SceneName.Start.ToString());
		}
	}
	//显示英雄界面
	void showHeroPanel()
	{
		heroPanel1.SetActive(true);
		heroPanel2.SetActive(true);
		for (int i = 0; i < hero.Length; i++)
		{
			hero[i].SetActive(true);
		}
	}
	//设置战力
	void setPower()
	{
		powerAdd = 0;
		powerTarget = 0;
		int[] total = new int[3];
		if (GameBean.zhuangbeiBean[0].id > -1)
		{
			total[0] += GameData.jinzhanData[GameBean.zhuangbeiBean[0].id].power[GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv];
		}

		if (GameBean.zhuangbeiBean[1].id > -1)
		{
			total[1] += GameData.qiangxieData[GameBean.zhuangbeiBean[1].id].power[GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv];
		}

		if (GameBean.zhuangbeiBean[2].id > -1)
		{
			total[1] += GameData.qiangxieData[GameBean.zhuangbeiBean[2].id].power[GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv];
		}

		if (GameBean.zhuangbeiBean[5].id > -1)
		{
			total[2] += GameData.pifuData[GameBean.zhuangbeiBean[5].id].power[GameBean.pifuBean[GameBean.zhuangbeiBean[5].id].lv];
		}

		for (int i = 0; i < 3; i++)
		{
			powerTarget += total[i];
		}

		if (powerTarget > GameData.power)
		{
			powerAdd = 1;
			powerSteps = 20;
			powerDiff = powerTarget - GameData.power;
		}

		if (powerTarget < GameData.power)
		{
			powerAdd = 2;
			powerSteps = 20;
			powerDiff = GameData.power - powerTarget;
		}

		// With no change, no animation starts, so the text is written here.
		if (powerAdd == 0)
		{
			power.text = GameData.power + "";
		}
	}
	//设置槽口装备的星级
	void setZhuangbeiStar(int type)
	{
		switch (type)
		{
			case 0:
				for (int i = 0; i < 5; i++)
				{
					if (i < GameBean.jinzhanBean[GameBean.zhuangbeiBean[0].id].lv)
					{
						zhuangbeijinzhanStar[i].SetActive(true);
					}
					else
					{
						zhuangbeijinzhanStar[i].SetActive(false);
					}
				}

				break;
			case 1:
				for (int i = 0; i < 5; i++)
				{
					if (i < GameBean.qiangxieBean[GameBean.zhuangbeiBean[1].id].lv)
					{
						zhuangbeiqiangxie1Star[i].SetActive(true);
					}
					else
					{
						zhuangbeiqiangxie1Star[i].SetActive(false);
					}
				}

				break;
			case 2:
				if (GameBean.zhuangbeiBean[2].id > -1)
				{
					for (int i = 0; i < 5; i++)
					{
						if (i < GameBean.qiangxieBean[GameBean.zhuangbeiBean[2].id].lv)
						{
							zhuangbeiqiangxie2Star[i].SetActive(true);
						}
						else
						{
							zhuangbeiqiangxie2Star[i].SetActive(false);
						}
					}
				}

				break;
		}
	}

}
