/*
 * Drives a Unity game's in-level heads-up display. It sends attack, jump, grenade and item buttons
 * and the virtual joystick to LevelControl.Instance.playerObj, and shows health, score, item
 * counts and the level objective in UI widgets. It also runs the end-of-level panels. A win runs
 * openWin, then openWin1 after a slowed 0.6 s, then openWin2; openWin2 opens either the gold-grab
 * panel, whose closeGold leads to openWin3, or openWin3 directly, which may open the six-card
 * draw. A loss runs openLose, which opens the revive panel or the lose panel; the public win and
 * lose flags keep each path from starting once the other has begun. Update counts down the missile
 * cooldown, blinks jinggao, spins the card glow and rolls the shown win gold each frame.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class GameHUD : MonoBehaviour {
	private static GameHUD _instance;
	/// <summary>
	/// Lazily finds the scene's GameHUD if Awake has not yet stored one, so callers that run before
	/// this object's Awake still get an instance.
	/// </summary>
	public static GameHUD Instance {
		get {
			
			if (_instance == null) {
				_instance = FindObjectOfType<GameHUD> ();	
			}
			return _instance;
		}
	}
	/// <summary>
	/// Frame counter for the jinggao blink; -1 means idle, and openJinggao restarts it at 0.
	/// </summary>
	private int jinggaoTime=-1;
	/// <summary>
	/// Index of the draw card whose glow spins each frame; -1 means no card spins. Only randItem
	/// sets it to a card index, when it awards an unowned piece of equipment.
	/// </summary>
	private int xuanzhuan=-1;
	public Canvas canvas;
	public Transform parent;
	private System.Random rand;
	public GameObject topPanel;
	public GameObject bottomPanel;
	public GameObject jiantou;
	public Sprite[] playerHeadSprite;
	public Sprite[] playerNameSprite;
	public Image playerHead;
	public Image playerName;
	public Image hp;
	public Text fenshu;
	public GameObject jinggao;
	public Text[] itemNum;
	public Text mubiao;
	public Image mubiaoGuang;
	public GameObject renwumubiao;
	public GameObject goldPanel;
	public GameObject goldClose;
	public GameObject goldStr1;
	public GameObject goldStr2;
	public GameObject goldStr3;
	public GameObject goldLingqu;
	public GameObject goldQueding;
	public Image zhizhen;
	public Text goldNumText;
	public int goldNum;
	public GameObject goldPrice;
	public GameObject winPanel;
	public Transform winObj;
	public Image[] star;
	public Text winGold;
	public GameObject[] starTexiao;
	private int winStar;
	public GameObject chongxinkaishi;
	public Image jixuyouxi;
	public GameObject choujiangPanel;
	public Transform choujiangObj;
	public Sprite[] choujiangkapai;
	public Sprite[] choujiangIconSprite;
	public Sprite[] choujiangBuySprite;
	public GameObject choujiangClose;
	public GameObject choujiangXuanze;
	public GameObject quanbugoumai;
	public GameObject quanbulingqu;
	public Text quanbugoumaiPrice;
	public Image[] choujiangItem;
	private GameObject[] dianjichouqu;
	private GameObject[] fanpai1;
	private GameObject[] fanpai2;
	private Image[] guang;
	private Image[] choujiangIcon;
	private Text[] choujiangNum;
	/// <summary>
	/// Per-card angle in degrees for the spinning glow, incremented by one each frame while that
	/// card is selected by xuanzhuan.
	/// </summary>
	private int[] dushu;
	/// <summary>
	/// Reward type rolled for each draw card. Types 0–4 are currencies and consumables, 5–6 index
	/// jinzhanBean, 7–12 index qiangxieBean, and 13–14 index pifuBean.
	/// </summary>
	private int[] zhongjiangType;
	private int[] zhongjiangNum;
	public GameObject losePanel;
	public Transform loseObj;
	public Text[] shibaiItemNum;
	public GameObject pausePanel;
	public Toggle yinyue;
	public Toggle yinxiao;
	public Text zantingMubiao;
	public GameObject fuhuoPanel;
	public GameObject tuichuPanel;
	public GameObject shouleiLibao;
	public GameObject yiliaobaoLibao;
	public GameObject zhiyuanbaoLibao;
	public GameObject FrontBack;
	public GameObject bossHpImage;
	public Image bossHp;
	public RectTransform r_inputThumb;
	public GameObject etcInputLeft;
	public GameObject etcInputRight;
	public Image black;
	public Image playerhit;
	public Image playerHpWarning;
	public Image playerHpBoxWarning;
	public Image playerMissileBoxWarning;
	public Transform moneyFly_obj;
	private bool isDown=false;//是否按下攻击键;
	private bool isSecond=false;//是否使用第二武器;
	/// <summary>
	/// Time the HUD started. openWin1 subtracts it from the current time to get playSeconds for the
	/// star rating.
	/// </summary>
	private System.DateTime dateTime;
	public Transform guide_Dao;
	public Transform guide_YinLiaoBao;
	public Transform guide_ShouLei;
	public Transform guide_ZhiYuanBao;
	/// <summary>
	/// Static, so one cooldown is shared across HUD instances. Update lowers it by
	/// FrameworkInit.dTime, and useMissileBox refuses to fire while it is above zero.
	/// </summary>
	public static float time_waitUseMissileBox;//冲刺导弹计时器

	public void Awake(){
		_instance = this;
	}
	void Start () {
		// The music track index is the chapter id offset by 2.
		Music.Instance ().playMusic (GameData.zhangID + 2);
		dateTime = System.DateTime.Now;
		init ();
		// The black overlay stays opaque for 0.5 s, then fades out over 0.3 s, and fadeBlackEnd
		// disables it so it stops covering input.
		StartCoroutine (fadeBlack ());
	}

	/// <summary>
	/// Must run before setLevelMubiao and the draw code, because it builds the per-card lookup
	/// arrays those methods index.
	/// </summary>
	void init(){
		rand=new System.Random();
		isClick=false;
		// During the tutorial (guideProgress below 100), head and name sprite 2 are used.
		// Otherwise the sprites are indexed by the id of zhuangbeiBean slot 5.
		if (GameData.guideProgress < 100) {
			playerHead.sprite = playerHeadSprite [2];
			playerName.sprite = playerNameSprite [2];
		} else {
			playerHead.sprite = playerHeadSprite [GameBean.zhuangbeiBean [5].id];
			playerName.sprite = playerNameSprite [GameBean.zhuangbeiBean [5].id];
		}
		dianjichouqu=new GameObject[choujiangItem.Length];
		fanpai1=new GameObject[choujiangItem.Length];
		fanpai2 =new GameObject[choujiangItem.Length];
		guang=new Image[choujiangItem.Length];
		choujiangIcon=new Image[choujiangItem.Length];
		choujiangNum = new Text[choujiangItem.Length];
		dushu=new int[choujiangItem.Length];
		zhongjiangType=new int[choujiangItem.Length];
		zhongjiangNum = new int[choujiangItem.Length];
		// Each choujiangItem must have its children in this fixed order: 0 click prompt, 1
		// fanpai1, 2 fanpai2, 3 glow Image, 4 icon Image, 5 count Text. A missing child throws
		// here.
		for(int i=0;i<dianjichouqu.Length;i++){
			dianjichouqu [i] = choujiangItem [i].transform.GetChild (0).gameObject;
			fanpai1 [i] = choujiangItem [i].transform.GetChild (1).gameObject;
			fanpai2 [i] = choujiangItem [i].transform.GetChild (2).gameObject;
			guang [i] = choujiangItem [i].transform.GetChild (3).GetComponent<Image> ();
			choujiangIcon [i] = choujiangItem [i].transform.GetChild (4).GetComponent<Image> ();
			choujiangNum [i] = choujiangItem [i].transform.GetChild (5).GetComponent<Text> ();
		}
		setLevelMubiao (LevelControl.levelData.mubiao);
		setItemNum ();
		// Resets the score text to 0.
		addGold (0);
		if (GameData.guideProgress < 106 || GameRunSetting.getGameMode () == GameMode.GameTryOnMap) {
			renwumubiao.SetActive (false);
		}
	}

	IEnumerator fadeBlack(){
		yield return new WaitForSeconds (0.5f);
		black.DOFade (0, 0.3f).OnComplete(fadeBlackEnd);
	}
	void fadeBlackEnd(){
		black.gameObject.SetActive (false);
	}
	void Update () {
		// Stops decrementing once the value reaches zero or below, so a large dTime can leave it
		// slightly negative, which still counts as ready.
		if (time_waitUseMissileBox>0) {
			time_waitUseMissileBox -= FrameworkInit.dTime;
		}
		jinggaoUpdata ();
		AttBtn ();
		// The spin is one degree per frame, so its speed depends on frame rate.
		if (xuanzhuan>-1) {
			guang [xuanzhuan].transform.rotation = Quaternion.Euler(new Vector3 (0, 0, dushu [xuanzhuan]));
			dushu [xuanzhuan]++;
		}
		// Counts the shown win gold up by addGoldNum per frame and clamps at the total. The real
		// gold was already credited in openWin1, so this only animates the label. Example: total
		// 300, step 15, reaches 300 in 20 frames.
		if (goldAdd) {
			winGoldShown += addGoldNum;
			if (winGoldShown >= winGoldTotal) {
				winGoldShown = winGoldTotal;
				goldAdd = false;
			}
			winGold.text = string.Empty + winGoldShown;
		}
		// While the gold-grab round is still open, the tap count is compared with 1.5 taps per
		// elapsed unit of SaveData.miao. Example: 2 units elapsed gives a threshold of 3 taps, and
		// the third tap switches the panel to the 36000-gold purchase offer (endType 1).
		if (goldPanel.activeSelf && !goldClose.activeSelf) {
			if (SaveData.miao > miao) {
				if (dianjicishu >= (SaveData.miao - miao) * 1.5f) {
					endType = 1;
					goldTimeEnd ();
				}
			}
		}

	}
	public void LateUpdate()
	{
		// The thumb's x offset has a dead zone from -2 to 2 that hides both direction hints. Left
		// and right are checked separately, so only one side can be active at a time.
		if (r_inputThumb.anchoredPosition.x < -2) {
			etcInputLeft.SetActive (true);
		} else {
			if (etcInputLeft.activeInHierarchy) {
				etcInputLeft.SetActive (false);
			}
		}
		if (r_inputThumb.anchoredPosition.x > 2) {
			etcInputRight.SetActive (true);
		} else {
			if (etcInputRight.activeInHierarchy) {
				etcInputRight.SetActive (false);
			}
		}
	}

	public void setItemNum(){
		shibaiItemNum [0].text = "已拥有"+GameData.itemData [ItemData.ID_Hp].num + "个";
		shibaiItemNum [1].text = "已拥有"+GameData.itemData [ItemData.ID_Bomb].num + "个";
		shibaiItemNum [2].text = "已拥有"+GameData.itemData [ItemData.ID_Missile].num + "个";
		// itemNum slots 0–2 are filled from itemData entries 0–2 in that order, so the HUD slots
		// must match the item id order.
		for (int i = 0; i < 3; i++) {
			itemNum [i].text = string.Empty + GameData.itemData [i].num;
		}
	}
	public void uiCome(){
		// Slides the top bar to y -52 and the bottom bar to y 135 over 0.3 s. uiOut moves them off
		// screen to 66 and -152.
		topPanel.transform.GetComponent<RectTransform>().DOAnchorPosY (-52, 0.3f).SetEase(Ease.OutQuart);
		bottomPanel.transform.GetComponent<RectTransform>().DOAnchorPosY (135, 0.3f).SetEase(Ease.OutQuart);
	}
	public void uiOut(){
		topPanel.transform.GetComponent<RectTransform>().DOAnchorPosY (66, 0.3f).SetEase(Ease.OutQuart);
		bottomPanel.transform.GetComponent<RectTransform>().DOAnchorPosY (-152, 0.3f).SetEase(Ease.OutQuart);
	}
	public void moveLeft(){
		LevelControl.Instance.playerObj.setMove (BulletCode.DIR_LEFT,5);
	}
	public void moveLeftUP(){
		// Releasing either direction button sends DIR_STAY, so releasing one side stops movement
		// even if the other was pressed.
		LevelControl.Instance.playerObj .setMove (BulletCode.DIR_STAY,5);
	}
	public void moveRight(){
		LevelControl.Instance.playerObj.setMove (BulletCode.DIR_RIGHT,5);
	}
	public void moveRightUP(){
		LevelControl.Instance.playerObj.setMove (BulletCode.DIR_STAY,5);
	}

	/// <summary>
	/// Called every frame from Update. While Att is held, a box cast up to 2 units forward on the
	/// Enemy layer decides between melee and fire. The cast starts 1 unit along +x when the
	/// player's moveState is DIR_LEFT and 1 unit along -x otherwise.
	/// </summary>
	void AttBtn(){
		if (ETCInput.GetButton ("Att")) {
			RaycastHit hit;
			Vector3 castOffset = LevelControl.Instance.playerObj.moveState == BulletCode.DIR_LEFT ? new Vector3 (1, 0, 0) : new Vector3 (-1, 0, 0);
			if (Physics.BoxCast (LevelControl.Instance.playerObj.transform.position+castOffset, new Vector3 (0, 0.5f, 0), LevelControl.Instance.playerObj.transform.forward
				, out hit, Quaternion.identity, 2, 1 << LayerMask.NameToLayer("Enemy"))) {
				// A hit on a dead enemy does nothing this frame: there is no melee and no fire.
				if(!hit.transform.GetComponent<EnemyBase>().IsDeath()){
					LevelControl.Instance.playerObj.setPlayKnife();
				}
			} else {
				// isDown latches so firing starts once per press instead of every frame. It is
				// cleared in the else branch when the button is not held.
				if (!isDown) {
					LevelControl.Instance.playerObj.saveFire = true;
					LevelControl.Instance.playerObj.setPlayerFire (true);
					isDown = true;
				}
				LevelControl.Instance.playerObj.setKnifeEnd ();
			}
			bottomPanel.transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector2 (0.8f, 0.8f);
			// Tutorial step 1 advances when the player attacks. The guide overlay is dismissed,
			// joystick input is re-enabled, and guide_Dao is moved to the back of its siblings.
			if (GameData.guideProgress == 1) {
				GameData.guideProgress++;
				GuideControl.Instance.setTargetParentOld (guide_Dao);
				GuideControl.Instance.planeBack.SetActive (false);
				LevelControl.Instance.playerObj.setETCInPut (true);
				guide_Dao.SetAsFirstSibling ();
			}
		} else {
			isDown = false;
			if (ETCInput.GetButtonUp ("Att")) {
				LevelControl.Instance.playerObj.setKnifeEnd ();
				LevelControl.Instance.playerObj.saveFire = false;
				LevelControl.Instance.playerObj.setPlayerFire (false);
				bottomPanel.transform.GetChild (0).GetComponent<RectTransform> ().localScale = Vector2.one;
			}
		}
	}

	public void changeGun(){
		// With one gun, a tip is shown. With two or more, the weapon alternates between ids[0] and
		// ids[1]; any further ids are never selected. An empty array does nothing.
		int[] ids = GameRunSetting.getGunIDs ();
		if (ids.Length == 1) {
			GameData.Instance.openTips ("未装备其他武器");
		} else if (ids.Length > 1) {
			isSecond = !isSecond;
			if (isSecond) {
				LevelControl.Instance.playerObj.changeGunID_Item (ids [1]);
			} else {
				LevelControl.Instance.playerObj.changeGunID_Item (ids [0]);
			}
		}
	}
	public void qiangxieAtt(){
		// Unlike AttBtn, this cast has no layer mask, so any collider within 2 units in front
		// triggers melee instead of fire.
		if (Physics.BoxCast (LevelControl.Instance.playerObj.transform.position, new Vector3 (0, 0.1f, 0), LevelControl.Instance.playerObj.transform.forward
			, Quaternion.identity, 2)) {
			LevelControl.Instance.playerObj.setPlayKnife ();
		} else {
			LevelControl.Instance.playerObj.saveFire = true;
			LevelControl.Instance.playerObj.setPlayerFire (true);
		}
		bottomPanel.transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector2 (0.8f, 0.8f);
	}
	public void qiangxieAttUp(){
		LevelControl.Instance.playerObj.setKnifeEnd ();
		LevelControl.Instance.playerObj.saveFire = false;
		LevelControl.Instance.playerObj.setPlayerFire (false);
		bottomPanel.transform.GetChild (0).GetComponent<RectTransform> ().localScale = Vector2.one;
	}
	#region Att2
	public void shouleiAtt(){
		guide_ShouLei.GetComponent<RectTransform> ().localScale = new Vector2 (0.8f, 0.8f);
		// Tutorial step 1 can also be advanced here, the same as in AttBtn. Whichever of the two
		// runs first consumes the step.
		LevelControl.Instance.playerObj.setBomb ();
		if (GameData.guideProgress == 1) {
			GameData.guideProgress++;
			GuideControl.Instance.setTargetParentOld (guide_ShouLei);
			GuideControl.Instance.planeBack.SetActive (false);
			LevelControl.Instance.playerObj.setETCInPut (true);
		}
	}
	public void shouleiUp(){
		guide_ShouLei.GetComponent<RectTransform> ().localScale = Vector2.one ;
		// The count label is refreshed on release, so it shows the bomb count after setBomb has
		// run.
		guide_ShouLei.GetChild(0).GetComponent<Text>().text = GameData.itemData [ItemData.ID_Bomb].num + string.Empty;
	}
	public void jumpDown(){
		LevelControl.Instance.playerObj.setJump ();
		bottomPanel.transform.GetChild (3).GetComponent<RectTransform> ().localScale = new Vector2 (0.8f, 0.8f);
	}
	public void jumpUp(){
		bottomPanel.transform.GetChild (3).GetComponent<RectTransform> ().localScale = Vector2.one ;
	}
	#endregion
	public void setHp(float num){
		// Health is a 0–1 fill fraction that tweens over 0.2 s. openWin1 reads hp.fillAmount for
		// stars, so a tween still running at that moment can change the rating.
		hp.DOFillAmount (num, 0.2f);
	}
	public void openBossHp(){
		bossHpImage.SetActive (true);
	}
	public void closeBossHp(){
		bossHpImage.SetActive (false);
	}
	public void setBossHp(float num){
		bossHp.DOFillAmount (num, 0.2f);
	}
	public void useHpBox(){//使用医疗包
		// A full-health check returns early, so no box is used and tutorial step 3 cannot advance
		// on that press.
		if (LevelControl.Instance.playerObj.isHpFull ()) {
			GameData.Instance.openTips ("当前生命已满");
			return ;
		}
		LevelControl.Instance.playerObj.setUseHpBox ();
		if (GameData.guideProgress == 3) {
			GameData.guideProgress++;
			GuideControl.Instance.setTargetParentOld (guide_YinLiaoBao);
			GuideControl.Instance.planeBack.SetActive (false);
			LevelControl.Instance.playerObj.setETCInPut (true);
		}
	}
	public void useMissileBox(){//使用支援包
		// Returns early during the cooldown, so neither the missile nor tutorial step 5 fires.
		if (time_waitUseMissileBox > 0) {
			return;
		}
		LevelControl.Instance.playerObj.setMissile ();
		guide_ZhiYuanBao.GetChild (0).GetComponent<Text> ().text = GameData.itemData [ItemData.ID_Missile].num + string.Empty;
		if (GameData.guideProgress == 5) {
			GameData.guideProgress++;
			GuideControl.Instance.setTargetParentOld (guide_ZhiYuanBao);
			GuideControl.Instance.planeBack.SetActive (false);
			LevelControl.Instance.playerObj.setETCInPut (true);
		}
	}
	/// <summary>
	/// num is the remaining count for the current MapMode: enemies, chests, seconds or targets.
	/// Both the HUD line and the pause screen line are rewritten. During the tutorial, a fixed
	/// objective replaces every mode.
	/// </summary>
	public void setLevelMubiao(int num){
		if (GameData.guideProgress < 100) {
			mubiaoGuang.gameObject.SetActive (false);
			mubiao.text = "到达关底";
			zantingMubiao.text = "任务目标：到达关底";
		} else {
			switch (LevelControl.levelData.type) {
			case (int)MapMode.QuDiShaShou:
				mubiaoGuang.gameObject.SetActive (false);

				jiantou.SetActive (false);
				if (num > 0) {
					mubiao.text = "还需消灭怪物<color=#0cff00ff>" + num + "</color>只";
					zantingMubiao.text = "任务目标：还需消灭怪物<color=#0cff00ff>" + num + "</color>只";
				} else {
					mubiao.text = "完成";
					zantingMubiao.text = "任务目标：完成";
				}
				break;
			case (int)MapMode.FindKey:
				mubiaoGuang.gameObject.SetActive (false);

				jiantou.SetActive (true);
				if (num > 0) {
					mubiao.text = "还需找到<color=#0cff00ff>" + num + "</color>个宝箱";
					zantingMubiao.text = "任务目标：还需找到<color=#0cff00ff>" + num + "</color>个宝箱";
				} else {
					mubiao.text = "完成";
					zantingMubiao.text = "任务目标：完成";
					jiantou.SetActive (false);
				}
				break;
			case (int)MapMode.QuDiShaShou2:
				// In this countdown mode the glow blinks in the last seconds. It is on at even
				// values below 7 (6, 4, 2, 0) and off at odd ones, and always off from 7 upward.
				if (num < 7) {
					if (num % 2 == 0) {
						mubiaoGuang.gameObject.SetActive (true);
					} else {
						mubiaoGuang.gameObject.SetActive (false);
					}
				} else {
					mubiaoGuang.gameObject.SetActive (false);
				}
				jiantou.SetActive (false);
				if (num > 0) {
					mubiao.text = "坚持<color=#0cff00ff>" + num + "</color>秒";
					zantingMubiao.text = "任务目标：坚持<color=#0cff00ff>" + num + "</color>秒";
				} else {
					mubiao.text = "完成";
					zantingMubiao.text = "任务目标：完成";
				}
				break;
			case (int)MapMode.Find3Key:
				mubiaoGuang.gameObject.SetActive (false);
				jiantou.SetActive (true);
				if (num > 0) {
					mubiao.text = "还需消灭<color=#0cff00ff>" + num + "</color>个通缉怪";
					zantingMubiao.text = "任务目标：还需消灭<color=#0cff00ff>" + num + "</color>个通缉怪";
				} else {
					mubiao.text = "完成";
					zantingMubiao.text = "任务目标：完成";
					jiantou.SetActive (false);
				}
				break;
			case (int)MapMode.NormalEnd:
				mubiaoGuang.gameObject.SetActive (false);
				jiantou.SetActive (false);
				if (num > 0) {
					mubiao.text = "倒计时<color=#0cff00ff>" + num + "</color>秒内找到终点";
					zantingMubiao.text = "任务目标：<color=#0cff00ff>" + num + "</color>秒内找到终点";
				} else {
					// When the timer is at zero or below, 0 is shown instead of a negative count.
					mubiao.text = "倒计时<color=#0cff00ff>" + 0 + "</color>秒内找到终点";
					zantingMubiao.text = "任务目标：<color=#0cff00ff>" + 0 + "</color>秒内找到终点";
				}
				break;
			case (int)MapMode.NormalEnd2:
				mubiaoGuang.gameObject.SetActive (false);
				jiantou.SetActive (false);
				if (num > 0) {
					mubiao.text = "找到首领并成功击杀";
					zantingMubiao.text = "任务目标：找到首领并击杀";
				} else {
					mubiao.text = "完成";
					zantingMubiao.text = "任务目标：完成";
				}
				break;
			}
		}
	}
	public void addGold(int num){
		fenshu.text = string.Empty + num;
	}
	public void openPause(){
		Music.Instance ().playSound (0);
		jiantou.SetActive (false);
		pausePanel.SetActive (true);
		LevelControl.isPause = true;
	}
	public void closePause(){
		Music.Instance ().playSound (0);
		// The direction arrow is restored only in the two key-finding modes, matching where
		// setLevelMubiao shows it.
		if (LevelControl.levelData.type == (int)MapMode.FindKey || LevelControl.levelData.type == (int)MapMode.Find3Key) {
			jiantou.SetActive (true);
		}
		pausePanel.SetActive (false);
		LevelControl.isPause = false;
	}
	/// <summary>
	/// Ignored after a loss. Repeat calls still move the UI out and put the player into the win
	/// state, but the win flag lets only the first call schedule openWin1.
	/// </summary>
	public void openWin(int winType){
		if (lose) {
			return;
		}
		uiOut ();
		LevelControl.Instance.playerObj.setWin ();
		LevelControl.gameState = 1;
		if (!win) {
			// Slows time to 0.75 for the win. Invoke uses scaled time, so openWin1 runs about 0.8
			// real seconds later and restores timeScale to 1.
			Time.timeScale = 0.75f;
			win = true;
			Invoke ("openWin1", 0.6f);
		}
	}
	void openWin1(){
		Time.timeScale = 1;
		Music.Instance ().playSound (7);
		jiantou.SetActive (false);
		LevelControl.isPause = true;
		playSeconds = (int)(System.DateTime.Now - dateTime).TotalSeconds;
		winStar = 1;
		switch (LevelControl.levelData.type) {
		case (int)MapMode.QuDiShaShou:
		case (int)MapMode.FindKey:
		case (int)MapMode.Find3Key:
			// Timed modes need both speed and health. Example: 75 s at 0.85 health gives 3 stars;
			// 100 s at 0.6 gives 2; 75 s at 0.6 fails the 3-star health bar and gets 2.
			if (playSeconds <= 80 && hp.fillAmount >= 0.8f) {
				winStar = 3;
			} else if (playSeconds <= 110 && hp.fillAmount >= 0.5f) {
				winStar = 2;
			} else {
				winStar = 1;
			}
			break;
		case (int)MapMode.QuDiShaShou2:
		case (int)MapMode.NormalEnd:
		case (int)MapMode.NormalEnd2:
			if (hp.fillAmount >= 0.8f) {
				winStar = 3;
			} else if (hp.fillAmount >= 0.5f) {
				winStar = 2;
			} else {
				winStar = 1;
			}
			break;
		}
		// Before tutorial progress 107, the win always gives 3 stars, the restart button is hidden
		// and the continue button is re-centred. No level stars are saved below 107.
		if (GameData.guideProgress < 107) {
			winStar = 3;
			chongxinkaishi.SetActive (false);
			jixuyouxi.rectTransform.anchoredPosition = new Vector2 (0, -195.7f);
		}
		winPanel.SetActive (true);
		if (winStar == 2) {
			GameData.setRenwu (0, 1);
		} else if (winStar == 3) {
			GameData.setRenwu (1, 1);
		}
		if (GameData.guideProgress >= 107) {
			if (GameData.guanType == 0) {
				// Math.Max means a replay never lowers a saved rating. The next level's value is
				// raised to at least 0 when it is negative and otherwise left alone. guanType 0
				// writes star, and any other type writes starYX.
				GameBean.levelBean [GameData.guanID].star = System.Math.Max (GameBean.levelBean [GameData.guanID].star, winStar);
				if (GameData.guanID < GameData.levelData.Count - 1) {
					GameBean.levelBean [GameData.guanID + 1].star = System.Math.Max (GameBean.levelBean [GameData.guanID + 1].star, 0);
				}
			} else {
				GameBean.levelBean [GameData.guanID].starYX = System.Math.Max (GameBean.levelBean [GameData.guanID].starYX, winStar);
				if (GameData.guanID < GameData.levelData.Count - 1) {
					GameBean.levelBean [GameData.guanID + 1].starYX = System.Math.Max (GameBean.levelBean [GameData.guanID + 1].starYX, 0);
				}
			}
		}
		// The reward is three times GameRunSetting.getMoney(), credited and saved here before any
		// animation. addGoldNum is one twentieth of it, with a minimum of 1 so small totals still
		// count up.
		winGoldTotal = GameRunSetting.getMoney () * 3;
		winGoldShown = 0;
		addGoldNum = winGoldTotal / 20;
		if (addGoldNum < 1) {
			addGoldNum = 1;
		}
		Gold.setGold (GameData.gold + winGoldTotal);
		SaveData.save ();
		// When kaiguan_11 is on, the stars appear after 0.1 s instead of 1.5 s.
		if (GameData.kaiguan_11 == 1) {
			Invoke ("openWin2", 0.1f);
		} else {
			Invoke ("openWin2", 1.5f);
		}
	}
	void openWin2(){
		goldAdd = true;
		winObj.gameObject.SetActive (true);
		// Each star starts at triple size and shrinks to 1 over (i+1)*0.3 s, so they land at 0.3,
		// 0.6 and 0.9 s. Every landing calls winTexiao, which turns on the next effect in order.
		for (int i = 0; i < winStar; i++) {
			star [i].gameObject.SetActive (true);
			star [i].transform.localScale = new Vector2 (3, 3);
			star [i].transform.DOScale (1, (i + 1) * 0.3f).SetEase (Ease.InQuint).OnComplete (winTexiao);
		}
		if (GameData.kaiguan_qiangjinbi_20 == 1) {
			openGold ();
		} else {
			openWin3 ();
		}
	}
	void openWin3(){
		// id is the one-based level number. With kaiguan_11 on, the draw opens after levels whose
		// one-based number is even.
		int id = GameData.guanID + 1;
		if (GameData.kaiguan_11 == 1) {
			if (id % 2 == 0) {
				openChoujiang ();
			}
		}
		// The gift panels 3 and 4 are offered only in try-on mode, after guanID 2 and guanID 4.
		if (Map.isTryOn) {
			if (GameData.guanID == 2) {
				Libao.Instance.openLibao3 ();
			} else if (GameData.guanID == 4) {
				Libao.Instance.openLibao4 ();
			}
		}
	}
	/// <summary>
	/// Resets the tap count, the baseline time and endType, then spins the pointer a full turn over
	/// 5 s. When the spin completes it calls goldTimeEnd, which also ends the round if the tap-rate
	/// check in Update has not already done so.
	/// </summary>
	void openGold(){
		miao = SaveData.miao;
		dianjicishu = 0;
		endType = 0;
		goldPanel.SetActive (true);
		goldClose.SetActive (false);
		goldStr1.SetActive (true);
		goldStr2.SetActive (false);
		goldStr3.SetActive (false);
		goldLingqu.SetActive (true);
		goldQueding.SetActive (false);
		goldPrice.SetActive (false);
		goldNum = 0;
		goldNumText.text = "x" + 0;
		if (!goldClose.activeSelf) {
			zhizhen.transform.DOLocalRotate (new Vector3 (0, 0, -360),5, RotateMode.FastBeyond360).OnComplete(goldTimeEnd);
		}
	}
        int playSeconds = 0;
        public bool win = false;
        private int winGoldTotal;
	private int winGoldShown;
	private bool goldAdd=false;
	private int addGoldNum;
	int miao;
	int dianjicishu;
	public ParticleSystem baojinbi;
	int endType = 0;//游戏结束时的类型;(0:疯狂抢金币、1:购买36000个金币)
	public void qiangjinbi(){
		// Each tap adds 50 gold, so the shown total is always 50 times dianjicishu.
		goldNum += 50;
		goldNumText.text = "x" + goldNum;
		dianjicishu++;
		baojinbi.Play ();
	}
	/// <summary>
	/// endType 0 shows the collected amount with a confirm button. Any other value replaces it with
	/// the fixed 36000 offer and its price.
	/// </summary>
	void goldTimeEnd(){//抢金币定时结束
		if (endType == 0) {
			goldClose.SetActive (true);
			goldStr1.SetActive (false);
			goldStr2.SetActive (true);
			goldLingqu.SetActive (false);
			goldQueding.SetActive (true);
			goldNumText.text = "x" + goldNum;
		} else {
			goldClose.SetActive (true);
			goldStr1.SetActive (false);
			goldStr3.SetActive (true);
			goldLingqu.SetActive (false);
			goldQueding.SetActive (true);
			goldPrice.SetActive (true);
			goldNumText.text = "x" + 36000;
		}
	}
	/// <summary>
	/// 通过金币获取界面购买或获取金币;
	/// </summary>
	public void buyGold(){
		// endType 0 adds the tapped gold straight to GameData.gold. Otherwise billing item 3 is
		// requested, and the panel stays open.
		if (endType == 0) {
			GameData.gold += Instance.goldNum;
			GameData.Instance.openTips ("金币+" + Instance.goldNum);
			closeGold ();
		} else {
			SdkControl.onBilling (3);
		}
	}
	public void closeGold(){
		goldPanel.SetActive (false);
		// On the win path the flow continues to openWin3. On the lose path, closing the panel ends
		// the flow.
		if (win) {
			openWin3 ();
		}
	}
	int texiaoID = 0;
	/// <summary>
	/// texiaoID is never reset, so it relies on this HUD being rebuilt for each level and on there
	/// being at least as many effects as stars.
	/// </summary>
	void winTexiao(){
		starTexiao [texiaoID].SetActive (true);
		texiaoID++;
	}
	/// <summary>
	/// 关闭结果界面
	/// </summary>
	public void closeWin(){
		Music.Instance ().playSound (0);
		winPanel.SetActive (false);
	}
	public void openJinggao(){
		jinggao.SetActive (true);
		jinggaoTime = 0;
		// Before tutorial progress 106, raising jinggao also starts guide step 6.
		if (GameData.guideProgress < 106) {
			StartCoroutine(GuideControl.Instance.showGuide (6));
		}
	}
	/// <summary>
	/// 主角受伤后的样子
	/// </summary>
	public void openPlayerHit(){
		// The hit flash is skipped entirely when SdkControl.isPingShen is set.
		if (SdkControl.isPingShen) {
			return;
		}
		playerhit.gameObject.SetActive (true);
		playerhit.color = new Color (1, 1, 1, 1);
		// Kills any running fade first, so a new hit restarts the one-second flash at full opacity
		// instead of stacking tweens.
		playerhit.DOKill ();
		playerhit.DOColor (Color.clear, 1);
	}
	public void openPlayerHpWarning(){
	}
	public void openPlayerHpBoxWarning(bool isShow){
	}
	public void openPlayerMissileBoxWarning(bool isShow){
		if (isShow) {
			// The looping fade starts only on the hidden-to-shown change. Repeated show calls
			// leave the running yoyo alone, and hiding only disables the object.
			if (!playerMissileBoxWarning.gameObject.activeSelf) {
				playerMissileBoxWarning.gameObject.SetActive (isShow);
				playerMissileBoxWarning.color = new Color (1, 1, 1, 1);
				playerMissileBoxWarning.DOKill ();
				playerMissileBoxWarning.DOColor (Color.clear, 0.5f).SetLoops(-1,LoopType.Yoyo);
			}
		} else {
			if (playerMissileBoxWarning.gameObject.activeSelf) {
				playerMissileBoxWarning.gameObject.SetActive (isShow);
			}
		}
	}
	/// <summary>
	/// The counter is frame-based: jinggao toggles every 20 frames and is forced off at 200, about
	/// five on/off cycles. Real duration depends on frame rate.
	/// </summary>
	private void jinggaoUpdata(){
		if (jinggaoTime > -1) {
			jinggaoTime++;
			if (jinggaoTime % 20 == 0) {
				if (jinggao.activeSelf == true) {
					jinggao.SetActive (false);
				} else {
					jinggao.SetActive (true);
				}
			}
			if (jinggaoTime >= 200) {
				jinggaoTime = -1;
				jinggao.SetActive (false);
			}
		}
	}
	public void openLose(int type){//0-剩余生命复活;1-完全失败
		// A loss after a win is ignored. lose is set on both branches, which blocks openWin until
		// fuhuo clears it.
		if (win) {
			return;
		}
		setItemNum ();
		Music.Instance ().playSound (8);
		LevelControl.isPause = true;
		jiantou.SetActive (false);
		// A Dead loss offers revival first. closeFuhuo then calls back in with 1 to reach the lose
		// panel.
		if (type == (int)LevelLoseType.Dead) {
			openFuhuo ();
		} else {
			losePanel.SetActive (true);
			Invoke ("openLose1", 1.5f);
		}
		lose = true;
	}
        public bool lose=false;
	public void closeLose(){
		Music.Instance ().playSound (0);
		losePanel.SetActive (false);
		loseObj.gameObject.SetActive (false);
	}
	void openLose1(){
		loseObj.gameObject.SetActive (true);
		// If gold grab is on, it takes priority over the gift offers. Otherwise, with kaiguan_8
		// on, gift 4 is offered when pifuBean 2 is not owned, else gift 3 when pifuBean 1 is not
		// owned.
		if (GameData.kaiguan_qiangjinbi_20 == 1) {
			openGold ();
		} else {
			if (GameData.kaiguan_8 == 1) {
				if (GameBean.pifuBean [2].yongyou == 0) {
					Libao.Instance.openLibao4 ();
				} else {
					if (GameBean.pifuBean [1].yongyou == 0) {
						Libao.Instance.openLibao3 ();
					}
				}
			}
		}
	}
	public void openFuhuo(){
		fuhuoPanel.SetActive (true);
	}
	public void closeFuhuo(){//不复活
		fuhuoPanel.SetActive (false);
		openLose (1);
	}
	public void openTuichu(){
		tuichuPanel.SetActive (true);
	}
	public void closeTuichu(){
		tuichuPanel.SetActive (false);
	}
	public void backMap(){
		// Exit is blocked below tutorial progress 106. Exactly 106 goes to the lobby, and later
		// progress goes to the map, unless either moni switch routes to the lobby.
		if (GameData.guideProgress < 106) {
			GameData.Instance.openTips ("新手教学关，无法退出游戏");
		} else if (GameData.guideProgress == 106) {
			backLobby ();
		} else {
			if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1) {
				backLobby ();
			} else {
				Music.Instance ().playSound (0);
				LoadLevel.loadLevel (LoadLevel.SceneName.Map.ToString ());
			}
		}
	}
	public void backLobby(){
		Music.Instance ().playSound (0);
		LoadLevel.loadLevel (LoadLevel.SceneName.Lobby.ToString ());
	}
	public void backLobbyUp(){
		Lobby.up = true;
		Music.Instance ().playSound (0);
		LoadLevel.loadLevel (LoadLevel.SceneName.Lobby.ToString ());
	}
	public void chonglai(){
		Music.Instance ().playSound (0);
		// The scene name uses guanID modulo 12. Example: chapter 1, guanID 14 gives Level1_2.
		LoadLevel.loadLevel ("Level" + GameData.zhangID 
			+ "_" + GameData.guanID %12);
	}
	public void openShop(int id){
		Shop.Instance.openShop (id);
	}
	public void openNext(TweenCallback action){
		FrontBack.SetActive (true);
		// Slides the cover panel down over 0.5 s and then runs the caller's callback. closeNext
		// slides it back, and closeNextFinish hides it.
		FrontBack.GetComponent<RectTransform>().DOAnchorPosY(-800,0.5f).SetEase (Ease.OutQuart).OnComplete(action);
	}
	public void closeNext(){
		LevelControl.Instance.playerObj.setPassDoor ();
		FrontBack.GetComponent<RectTransform>().DOAnchorPosY (10, 0.5f).SetEase (Ease.OutQuart).OnComplete(closeNextFinish);
	}
	void closeNextFinish(){
		FrontBack.SetActive (false);
	}

	public void buyItem(int id){
		// Ids 0, 1 and 2 buy five health, bomb or missile items for 300, 400 or 500 diamonds. Any
		// other id does nothing, and a short balance opens the diamond shop.
		switch(id){
		case 0:
			if(GameData.diamond >= 300){
				GameData.diamond -= 300;
				GameData.itemData [ItemData.ID_Hp].num += 5;
				GameData.Instance.openTips (GameData.itemData [ItemData.ID_Hp].name + 5);
				setItemNum ();
				SaveData.save ();
			}else{
				GameData.openDiamond();
			}
			break;
		case 1:
			if(GameData.diamond >= 400){
				GameData.diamond -= 400;
				GameData.itemData[ItemData.ID_Bomb].num += 5;
				GameData.Instance.openTips (GameData.itemData[ItemData.ID_Bomb].name + 5);
				setItemNum ();
				SaveData.save ();
			}else{
				GameData.openDiamond();
			}
			break;
		case 2:
			if(GameData.diamond >= 500){
				GameData.diamond -= 500;
				GameData.itemData[ItemData.ID_Missile].num += 5;
				GameData.Instance.openTips (GameData.itemData[ItemData.ID_Missile].name +5);
				setItemNum ();
				SaveData.save ();
			}else{
				GameData.openDiamond();
			}
			break;
		}
	}
	/// <summary>
	/// 复活按钮;
	/// </summary>
	public void fuhuo(){
		// Revival costs GameData.fuhuoPrice diamonds. In NormalEnd mode with the timer run out, it
		// also restarts the timer at 60 and sets isRun.
		if (GameData.diamond >= GameData.fuhuoPrice) {
			if (LevelControl.levelData.type == (int)MapMode.FindKey || LevelControl.levelData.type == (int)MapMode.Find3Key) {
				jiantou.SetActive (true);
			}
			GameData.diamond-=GameData.fuhuoPrice;
			GameData.setChengjiu (5, 1, 0);
			LevelControl.Instance.playerObj.newLife ();
			fuhuoPanel.SetActive (false);
			if (LevelControl.Instance.mapMode == (int)MapMode.NormalEnd && LevelControl.Instance.mapTime <= 0) {
				LevelControl.Instance.mapTime = 60;
				LevelControl.Instance.isRun = true;
			}
			lose = false;
			SaveData.save ();
		} else {
			GameData.openDiamond ();
		}
	}
	/// <summary>
	/// Pauses the level and resets the pick state and the spinning glow. Picks are refused for 2 s
	/// until setChouquClick, so early taps during the opening bounce do nothing.
	/// </summary>
	public void openChoujiang(){
		LevelControl.isPause = true;
		choujiangID1 = -1;
		choujiangID2 = -1;
		xuanzhuan = -1;
		choujiangPanel.SetActive (true);
		choujiangObj.transform.localScale = Vector3.zero;
		choujiangObj.transform.DOScale (1, 0.3f).SetEase (Ease.OutBounce);
		Invoke ("setChouquClick", 2f);
		isClick = false;
	}
	public void closeChoujiang(){
		Music.Instance ().playSound (0);
		choujiangObj.transform.DOScale(0,0.3f).SetEase(Ease.InBack).OnComplete(closeChoujiang1);
	}
	void closeChoujiang1(){
		choujiangPanel.SetActive (false);
		// Reuses openWin to finish the flow. Since win is already set, this only moves the UI out
		// and sets the player's win state again; openWin1 is not scheduled a second time.
		openWin ((int)LevelWinType.HeroDead);//3关抽奖后进入结算;
	}
	/// <summary>
	/// Only the first pick after clicks are enabled counts. The picked card gets a type 0 reward,
	/// which is applied at once. One other card gets an unowned equipment item, and the rest get
	/// type 2 display rewards. Cards are revealed after 1 s.
	/// </summary>
	public void chouqu(int id){
		if (!isClick) {
			return;
		}
		if (choujiangID1 > -1) {
			return;
		}
		choujiangID1 = id;
		fanpai2 [id].SetActive (true);
		choujiangItem [id].sprite = choujiangkapai [2];
		dianjichouqu [id].SetActive (false);
		randItem (0,id);
		// Assumes exactly six cards, indexes 0–5, and draws until it gets one different from the
		// pick.
		while (true) {
			choujiangID2 = rand.Next (0, 6);
			if (choujiangID2 != choujiangID1) {
				break;
			}
		}
		// If no unowned item is found, randItem sets choujiangID2 to -1. The loop below then
		// treats that card like the others and gives it a type 2 reward.
		randItem(1,choujiangID2);
		for (int i = 0; i < 6; i++) {
			if (i != choujiangID1 && i != choujiangID2) {
				randItem (2,i);	
			}
		}
		Invoke ("openAllKapai", 1);
	}
	void setChoujiangItem(int type,int id){
		// Type 0 is the picked card and uses card face 0. Every other card uses face 1. The icon
		// scale depends on the reward type, with native size applied after scaling; types 13 and
		// 14 keep the icon's current scale and size.
		if (type == 0) {
			fanpai2 [id].SetActive (false);
			choujiangItem [id].sprite = choujiangkapai [0];
		} else {
			fanpai1 [id].SetActive (false);
			choujiangItem [id].sprite = choujiangkapai [1];
		}
		choujiangIcon[id].gameObject.SetActive(true);
		choujiangIcon [id].sprite = choujiangIconSprite [zhongjiangType [id]];
		switch (zhongjiangType [id]) {
		case 0:
		case 1:
			choujiangIcon [id].transform.localScale = new Vector2 (2, 2);
			choujiangIcon [id].SetNativeSize ();
			break;
		case 2:
		case 3:
		case 4:
			choujiangIcon [id].transform.localScale = new Vector2 (0.8f, 0.8f);
			choujiangIcon [id].SetNativeSize ();
			break;
		case 5:
		case 6:
			choujiangIcon [id].transform.localScale = new Vector2 (0.8f, 0.8f);
			choujiangIcon [id].SetNativeSize ();
			break;
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
			choujiangIcon [id].transform.localScale = new Vector2 (0.7f, 0.7f);
			choujiangIcon [id].SetNativeSize ();
			break;
		case 13:
		case 14:
			break;
		}
		choujiangNum [id].gameObject.SetActive (true);
		choujiangNum [id].text = "x" + zhongjiangNum [id];
	}
	/// <summary>
	/// Reveals the picked card first, then flips every other card face down. After 1 s, openAllItem
	/// reveals their contents and turns on the spinning glow if an equipment card was rolled.
	/// </summary>
	void openAllKapai(){
		setChoujiangItem (0,choujiangID1);
		for (int i = 0; i < 6; i++) {
			if (i != choujiangID1) {
				dianjichouqu [i].SetActive (false);
				choujiangItem [i].sprite = choujiangkapai [2];
				fanpai1 [i].SetActive (true);
			}
		}
		Invoke ("openAllItem", 1f);
	}
	void openAllItem(){
		for(int i=0;i<6;i++){
			if (i != choujiangID1) {
				setChoujiangItem (1,i);
			}
		}
		if (xuanzhuan>-1) {
			guang [xuanzhuan].gameObject.SetActive (true);
		}
		choujiangXuanze.SetActive (false);
		choujiangClose.SetActive (true);
		quanbugoumaiPrice.color = GameData.getColor ();
		// kaiguan_1 chooses between the paid buy-all button and the free claim-all button.
		if (GameData.kaiguan_1 == 1) {
			quanbugoumai.SetActive (true);
		} else {
			quanbulingqu.SetActive (true);
		}
	}
	/// <summary>
	/// 随机奖励;
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void randItem(int type,int id){
		// Type 0 chooses a random row and reads that chapter's reward type and count range;
		// chapters outside 0–3 leave the previous values. Random.Next excludes its upper bound, so
		// a range of 10 and 20 gives 10 to 19. Only types 0–4 are credited here.
		if (type == 0) {
			int i = rand.Next (0, GameData.winChoujiang1Data.Count);
			switch (GameData.zhangID) {
			case 0:
				zhongjiangType [id] = GameData.winChoujiang1Data [i].zhang1ID;
				zhongjiangNum [id] = rand.Next (GameData.winChoujiang1Data [i].zhang1Num [0], GameData.winChoujiang1Data [i].zhang1Num [1]);
				break;
			case 1:
				zhongjiangType [id] = GameData.winChoujiang1Data [i].zhang2ID;
				zhongjiangNum [id] = rand.Next (GameData.winChoujiang1Data [i].zhang2Num [0], GameData.winChoujiang1Data [i].zhang2Num [1]);
				break;
			case 2:
				zhongjiangType [id] = GameData.winChoujiang1Data [i].zhang3ID;
				zhongjiangNum [id] = rand.Next (GameData.winChoujiang1Data [i].zhang3Num [0], GameData.winChoujiang1Data [i].zhang3Num [1]);
				break;
			case 3:
				zhongjiangType [id] = GameData.winChoujiang1Data [i].zhang4ID;
				zhongjiangNum [id] = rand.Next (GameData.winChoujiang1Data [i].zhang4Num [0], GameData.winChoujiang1Data [i].zhang4Num [1]);
				break;
			}
			switch(zhongjiangType[id]){
			case 0:
				Gold.setGold(GameData.gold + zhongjiangNum[id]);
				GameData.Instance.openTips ("金币"  +zhongjiangNum[id]);
				break;
			case 1:
				Diamond.setDiamond(GameData.diamond + zhongjiangNum[id]);
				GameData.Instance.openTips ("钻石"  + zhongjiangNum [id]);
				break;
			case 2:
				GameData.itemData[ItemData.ID_Hp].num+=zhongjiangNum[id];
				GameData.Instance.openTips ("医疗包" + zhongjiangNum[id]);
				break;
			case 3:
				GameData.itemData[ItemData.ID_Missile].num+=zhongjiangNum[id];
				GameData.Instance.openTips ("支援包" + zhongjiangNum[id]);
				break;
			case 4:
				GameData.itemData[ItemData.ID_Bomb].num+=zhongjiangNum[id];
				GameData.Instance.openTips ("手雷" + zhongjiangNum[id]);
				break;
			}
		} else if (type == 1) {
			// Type 1 draws up to 20 random rows, looking for equipment the player does not own
			// yet. Ids 5–6 map to jinzhanBean 1–2, 7–12 to qiangxieBean 1–6, and 13–14 to pifuBean
			// 1–2. Any other id counts as owned and is drawn again.
			int tries = 0;
			int i = rand.Next (0, GameData.winChoujiang2Data.Count);
			while (true) {
				bool owned=true;
				tries++;
				switch (GameData.winChoujiang2Data [i].id) {
				case 5:
				case 6:	
					if (GameBean.jinzhanBean [GameData.winChoujiang2Data [i].id - 4].yongyou < 1) {
						owned = false;
					}
					break;
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
					if (GameBean.qiangxieBean [GameData.winChoujiang2Data [i].id - 6].yongyou < 1) {
						owned = false;
					}
					break;
				case 13:
				case 14:
					if (GameBean.pifuBean [GameData.winChoujiang2Data [i].id - 12].yongyou < 1) {
						owned = false;
					}
					break;
				}
				if (!owned) {
					zhongjiangType [id] = GameData.winChoujiang2Data [i].id;
					zhongjiangNum [id] = 1;
					xuanzhuan = id;
					break;
				} else if(tries >= 20) {
					choujiangID2 = -1;
					break;
				}
				i = rand.Next (0, GameData.winChoujiang2Data.Count);
			}
		} else {
			int n = 0;
			n = rand.Next (0, GameData.winChoujiang3Data.Count);
			zhongjiangType[id]=GameData.winChoujiang3Data[n].id;
			// Type 2 takes its count from the row's pinzhi field instead of a random range.
			zhongjiangNum[id]=GameData.winChoujiang3Data[n].pinzhi;
		}
	}
	/// <summary>
	/// 抽奖全部购买;
	/// </summary>
	public void buyAll(){
			SdkControl.onBilling(14);
			Debug.Log ("全部购买");
	}
	public void buyOk(){
		// Grants every card except the picked one, whose reward randItem already applied.
		// Equipment types mark the matching bean as owned and new; the index offsets match
		// randItem's ownership checks.
		for (int i = 0; i < 6; i++) {
			if (i != choujiangID1) {
				switch (zhongjiangType [i]) {
				case 0:
					Gold.setGold(GameData.gold + zhongjiangNum [i]);
					break;
				case 1:
					Diamond.setDiamond(GameData.diamond+zhongjiangNum [i]);
					break;
				case 2:
					GameData.itemData [0].num += zhongjiangNum [i];
					break;
				case 3:
					GameData.itemData [1].num += zhongjiangNum [i];
					break;
				case 4:
					GameData.itemData [2].num += zhongjiangNum [i];
					break;
				case 5:
				case 6:
					GameBean.jinzhanBean [zhongjiangType [i] - 4].yongyou = 1;
					GameBean.jinzhanBean [zhongjiangType [i] - 4].isNew = 1;
					break;
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
					GameBean.qiangxieBean [zhongjiangType [i] - 6].yongyou = 1;
					GameBean.qiangxieBean [zhongjiangType [i] - 6].isNew = 1;
					break;
				case 13:
				case 14:
					GameBean.pifuBean [zhongjiangType [i] - 12].yongyou = 1;
					GameBean.pifuBean [zhongjiangType [i] - 12].isNew = 1;
					break;
				}
			}
		}
		GameData.Instance.openTips ("奖励已全部获取");
		SaveData.save ();
		closeChoujiang ();
	}
	public void huanqiang(){
		LevelControl.Instance.playerObj.changeGun();
	}
	public void flushHUDTxt(){
		guide_YinLiaoBao.GetChild (0).GetComponent<Text> ().text = GameData.itemData [ItemData.ID_Hp].num + string.Empty;
		guide_ZhiYuanBao.GetChild (0).GetComponent<Text> ().text = GameData.itemData [ItemData.ID_Missile].num + string.Empty;
		guide_ShouLei.GetChild (0).GetComponent<Text> ().text = GameData.itemData [ItemData.ID_Bomb].num + string.Empty;
	}
	private int choujiangID1;
	private int choujiangID2;
	private bool isClick=false;
	/// <summary>
	/// Called by Invoke 2 s after openChoujiang; until then chouqu ignores picks.
	/// </summary>
	public void setChouquClick(){
		isClick = true;
	}
	public void setYinyue(){
		GameData.setYinyue (yinyue);
	}
	public void setYinxiao(){
		GameData.setYinxiao (yinxiao);
	}
	#region Libao
	public void openShouleiLibao(){
		StartCoroutine(GuideControl.Instance.showGuide(0));
		LevelControl.Instance.playerObj.addEnemyStudy_Tank();
	}
	public void openYiliaobaoLibao(){
		StartCoroutine(GuideControl.Instance.showGuide(3));
	}
	public void openZhiyuanbaoLibao(){
		// yindaoID is static, so this value outlives the HUD. It is 3 here, and 1 is set in
		// buyYiliaobaoLibao on the moni path.
		yindaoID = 3;
		if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1) {
			Libao.Instance.openLibao6 ();
		} else {
			StartCoroutine (GuideControl.Instance.showGuide ( 4));
		}
	}
	public static int yindaoID =0;
	public void buyShouleiLibao(){
		// Each gift hides its panel, adds one of its item, refreshes the counts and then starts
		// the guide step for that item. The health gift goes to gift panel 6 instead when either
		// moni switch is on.
		shouleiLibao.SetActive (false);
		GameData.itemData [ItemData.ID_Bomb].num++;
		setItemNum ();
		StartCoroutine(GuideControl.Instance.showGuide(0));
		LevelControl.Instance.playerObj.addEnemyStudy_Tank();
	}
	public void buyYiliaobaoLibao(){
		yiliaobaoLibao.SetActive (false);
		GameData.itemData [ItemData.ID_Hp].num++;
		setItemNum ();
		if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1) {
			yindaoID =1;
			Libao.Instance.openLibao6 ();
		} else {
			StartCoroutine(GuideControl.Instance.showGuide(3));
		}
	}
	public void buyZhiyuanbaoLibao(){
		zhiyuanbaoLibao.SetActive (false);
		GameData.itemData [ItemData.ID_Missile].num++;
		setItemNum ();
		StartCoroutine (GuideControl.Instance.showGuide (4));
	}
	#endregion
}
