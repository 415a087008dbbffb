/*
 * Level-select screen. On start it slides the panels in, records each level icon's position and
 * selection marker, and applies the stored difficulty. Choosing a difficulty picks the first level
 * without stars in that mode, draws every icon and scrolls to it. Opening a level fills the info
 * panel with targets and suggested power. Entering may first show a skin offer or a strength-trial
 * panel; otherwise settingGameDate fills LevelControl.levelData and GameRunSetting with mode,
 * rewards and equipment, then loads that level's scene. Item purchases spend diamonds and save.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class Map : MonoBehaviour
{
		/// <summary>
		/// Set in Awake; Instance falls back to a scene search when accessed before that.
		/// </summary>
		static Map _instance;

		//选关界面上移动的地图
		public Transform parent;
		private System.Random rand;

		//顶部面版
		public GameObject topPanel;
		//右侧面板
		public GameObject rightPanel;

		//顶部菜单切换按钮（普通关和精英关切换）
		public Toggle putong;

		public Toggle jingying;

		public GameObject bg1;
		public GameObject bg2;

		public Image[] levelIcon;

		public Sprite[] levelType;

		// 每一关按钮图片的位置
		private float[] levelX;
		/// <summary>
		/// levelX and levelY hold each icon's anchored position, indexed like levelIcon.
		/// </summary>
		private float[] levelY;

		//上一次进入的关（用于定位滚动条位置）     
		private GameObject[] xuanzhong;

		//地图滚动条
		public Scrollbar scrollbar;

		//每关发打开后的信息
		public GameObject levelInfoPanel;
		public Transform levelInfoObj;

		//每关发打开后的信息--目标
		public GameObject[] levelMubiao;
		public Text[] levelMubiaoText;

		//每关发打开后的信息--本关建议战力
		public Text levelPower;
		public Text levelID;

		//当前战斗力
		public Text power;

		//宝箱已拥有数量
		public Text[] yiyongyouNum;

		public GameObject[] itemObj;
		public GameObject next;
		public GameObject lingqu;
		public Text lingquPrice;
		/// <summary>
		/// Set once the skin offer has been shown (or is skipped); closeLevelInfo1 then enters the
		/// level instead of only hiding the panel.
		/// </summary>
		private bool tuijianBuy = false;


		//英雄力量试炼
		public GameObject yingchuangPanel;
		public Transform yingchuangObj;

		private int guanNum = 0;

		//首次进入的关
		private bool foundGuan;

		/// <summary>
		/// 0 or 1, choosing which skin bundle is shown and which billing id (10 or 11) buyLibao
		/// sends.
		/// </summary>
		private int libaoID;

	/// <summary>
	/// True when settingGameDate replaces the chosen level with a trial map.
	/// </summary>
	public static bool isTryOn;

		public static Map Instance {
				get {            
						if (_instance == null) {            
								_instance = FindObjectOfType<Map> ();            
						}            
						return _instance;            
				}          
		}

		public void Awake ()
		{
				_instance = this;
		}

		void Start ()
		{
				init ();
		}

		//初始化方法
		void init ()
		{
				rand = new System.Random ();
				//将顶部面版移动到顶部
				topPanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 70);
				rightPanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (854, 0);

				topPanel.GetComponent<RectTransform> ().DOAnchorPosY (-50, 0.3f).SetEase (Ease.OutQuart);
				rightPanel.GetComponent<RectTransform> ().DOAnchorPosX (0, 1.0f).SetEase (Ease.OutQuart);

				setItemNum ();

				levelX = new float[levelIcon.Length];
				levelY = new float[levelIcon.Length];
				xuanzhong = new GameObject[levelIcon.Length];

				for (int i = 0; i < levelX.Length; i++) {
						levelX [i] = levelIcon [i].rectTransform.anchoredPosition.x;
						levelY [i] = levelIcon [i].rectTransform.anchoredPosition.y;
						// Each icon must have at least four children; the marker is child 3.
						xuanzhong [i] = levelIcon [i].transform.GetChild (3).gameObject;
						xuanzhong [i].SetActive (false);
				}

				// tabNandu may refuse the stored type, so tabToggle afterwards syncs the toggles
				// to whatever guanType ends up as.
				tabNandu (GameData.guanType);

				tabToggle ();
		}

		void Update ()
		{
				if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) {
						back ();
				}                
		}

		//设置已拥有道具数
		void setItemNum ()
		{
				yiyongyouNum [0].text = "已拥有" + GameData.itemData [ItemData.ID_Hp].num + "个";
				yiyongyouNum [1].text = "已拥有" + GameData.itemData [ItemData.ID_Bomb].num + "个";
				yiyongyouNum [2].text = "已拥有" + GameData.itemData [ItemData.ID_Missile].num + "个";
		}

		//地图定位到id
		void dingwei (int id)
		{
				guanNum = id;

				// Levels 0–5 keep the map at its start. Otherwise the icon's x is divided by the
				// last icon's x, subtracting the first icon's x in the first half: levelX[0]=100,
				// levelX[id]=1100, last=5000 gives (1100-100)/5000 = 0.2. The result is clamped to
				// 0–1.
				if (id > 5) {
						//到达中间位置开始
						if (id < levelX.Length / 2) {
								scrollbar.value = (levelX [id] - levelX [0]) / levelX [levelX.Length - 1];
						} else {
								scrollbar.value = (levelX [id]) / levelX [levelX.Length - 1];
						}

				} else {// 不定位在等待加载地图时的位置
						scrollbar.value = 0;
				}

				if (scrollbar.value < 0) {
						scrollbar.value = 0;
				}

				if (scrollbar.value > 1) {
						scrollbar.value = 1;
				}
		}

		//切换难度
		public void tabNandu (int id)
		{
				// Elite mode needs at least one star on normal level index 9; otherwise a tip
				// shows, the toggles revert and nothing else changes.
				if (id == 1 && GameBean.levelBean [9].star < 1) {
						GameData.Instance.openTips ("通关普通关第10关后开启");
						tabToggle ();
						return;
				} 

				Music.Instance ().playSound (0);

				foundGuan = false;
				GameData.guanType = id;

				if (GameData.guanType == 0) {
						bg1.SetActive (true);
						bg2.SetActive (false);
				} else {
						bg1.SetActive (false);
						bg2.SetActive (true);
				}

				// Picks the first level with zero stars in the chosen mode; levelBean must be at
				// least as long as levelData.
				if (id == 0) {// 普通模式
						for (int i = 0; i < GameData.levelData.Count; i++) {
								if (GameBean.levelBean [i].star == 0) {
										guanNum = i;
										foundGuan = true;
										break;
								}
						}
				} else {//精英模式
						for (int i = 0; i < GameData.levelData.Count; i++) {
								if (GameBean.levelBean [i].starYX == 0) {
										guanNum = i;
										foundGuan = true;
										break;
								}
						}
				}

				// Every level has stars, so the last one is chosen.
				if (!foundGuan) {
						guanNum = GameData.levelData.Count - 1;
				}

				// Must be set before setLevelIcon, which shows the marker at guanID.
				GameData.guanID = guanNum;

				setLevelIcon ();

				dingwei (guanNum);
		}

		//设置上方选关面板（切换按钮）
		void tabToggle ()
		{
				if (GameData.guanType == 0) {
						putong.isOn = true;
						jingying.isOn = false;
				} else {
						putong.isOn = false;
						jingying.isOn = true;
				}
		}

		//设置选关按钮（关被通关显示星星，否则显示锁）
		void setLevelIcon ()
		{
				// levelIcon must have at least as many entries as levelData.
				int star = 0;

				for (int i = 0; i < GameData.levelData.Count; i++) {
						if (GameData.guanType == 0) {
								star = GameBean.levelBean [i].star;
						} else {
								star = GameBean.levelBean [i].starYX;
						}

						// Earned stars show container child 2 and turn on its children 3, 4, 5 for
						// each star: 2 stars lights 3 and 4 and hides 5. Boss levels (NormalEnd2)
						// use their own sprites throughout.
						if (star > 0) {
								if (GameData.levelData [i].type == (int)MapMode.NormalEnd2) {
										levelIcon [i].sprite = Instance.levelType [5];
								} else {
										levelIcon [i].sprite = Instance.levelType [2];
								}

								levelIcon [i].transform.GetChild (2).gameObject.SetActive (true);

								for (int j = 0; j < 3; j++) {
										if (star > j) {
												levelIcon [i].transform.GetChild (2).GetChild (3 + j).gameObject.SetActive (true);
										} else {
												levelIcon [i].transform.GetChild (2).GetChild (3 + j).gameObject.SetActive (false);
										}
								}
						} else {
								if (star == 0) {
										if (GameData.levelData [i].type == (int)MapMode.NormalEnd2) {
												levelIcon [i].transform.GetComponent<Image> ().sprite = Instance.levelType [5];
										} else {
												levelIcon [i].transform.GetComponent<Image> ().sprite = Instance.levelType [2];
										}

										levelIcon [i].transform.GetChild (2).gameObject.SetActive (false);
								} else {
										// Negative star counts select sprites 0 or 3 and hide the
										// stars.
										if (GameData.levelData [i].type == (int)MapMode.NormalEnd2) {
												levelIcon [i].transform.GetComponent<Image> ().sprite = Instance.levelType [3];
										} else {
												levelIcon [i].transform.GetComponent<Image> ().sprite = Instance.levelType [0];
										}

										levelIcon [i].transform.GetChild (2).gameObject.SetActive (false);
								}
						}
						levelIcon [i].SetNativeSize ();
				}

				for (int i = 0; i < xuanzhong.Length; i++) {
						xuanzhong [i].SetActive (false);
				}

				xuanzhong [GameData.guanID].SetActive (true);
		}

		//打开选关信息界面
		public void openLevelInfo (int id)
		{
				GameData.guanID = id;
				setLevelMubiao ();
				// Twelve levels per chapter: id 25 gives chapter 2; the label shows id 26.
				GameData.zhangID = id / 12;

				levelID.text = "" + (id + 1);

				power.text = "" + GameData.power;
				
				if (GameData.guanType == 0) {
						levelPower.text = "" + GameData.levelData [id].power;
				} else {
						// Elite suggested power is normal power times heroLevelNum, truncated to
						// int.
						levelPower.text = "" + (int)(GameData.levelData [id].power * GameData.heroLevelNum);
				}

				setItemNum ();

				levelInfoPanel.SetActive (true);
				levelInfoObj.localScale = Vector3.zero;
				levelInfoObj.DOScale (1, 0.3f).SetEase (Ease.OutBounce);
		}

		//关闭关卡信息面板
		public void closeLevelInfo ()
		{
				// Panel is hidden only after the shrink tween ends, via closeLevelInfo1.
				levelInfoObj.DOScale (0, 0.3f).SetEase (Ease.InBack).OnComplete (closeLevelInfo1);
		}

		void closeLevelInfo1 ()
		{
				if (!tuijianBuy) {
						levelInfoPanel.SetActive (false);
				} else {
						enterGame (1);
				}
		}

		//购买道具
		public void buyItem (int id)
		{
				switch (id) {
						case 0://买生命药片
								// Each case spends 300, 400 or 500 diamonds for five of one item,
								// refreshes counts and saves; short of diamonds, it opens the
								// diamond screen instead.
								if (GameData.diamond >= 300) {
										Diamond.setDiamond (GameData.diamond - 300);

										GameData.itemData [ItemData.ID_Hp].num += 5;

										GameData.Instance.openTips (GameData.itemData [ItemData.ID_Hp].name + 5);

										setItemNum ();

										SaveData.save ();
								} else {
										GameData.openDiamond ();
								}
								break;
						case 1://买护盾
								if (GameData.diamond >= 400) {
										Diamond.setDiamond (GameData.diamond - 400);

										GameData.itemData [ItemData.ID_Bomb].num += 5;

										GameData.Instance.openTips (GameData.itemData [ItemData.ID_Bomb].name + 5);

										setItemNum ();

										SaveData.save ();
								} else {
										GameData.openDiamond ();
								}
								break;
						case 2://买双倍之翼
								if (GameData.diamond >= 500) {
										Diamond.setDiamond (GameData.diamond - 500);

										GameData.itemData [ItemData.ID_Missile].num += 5;

										GameData.Instance.openTips (GameData.itemData [ItemData.ID_Missile].name + 5);

										setItemNum ();

										SaveData.save ();
								} else {
										GameData.openDiamond ();
								}
								break;
				}
		}

		//设置关卡目标
		public void setLevelMubiao ()
		{
				// The first text states the numeric target; the third row is hidden for survival,
				// countdown and boss modes. Unlisted types leave the texts as they were.
				int mubiao = GameData.levelData [GameData.guanID].mubiao;
				//目标数字
				switch (GameData.levelData [GameData.guanID].type) {
						case (int)MapMode.QuDiShaShou://打怪
								levelMubiaoText [0].text = "消灭怪物" + "<color=#0cff00ff>" + mubiao + "</color>" + "只";
								levelMubiaoText [1].text = "通关时间少于80秒";
								levelMubiaoText [2].text = "剩余血量大于80%";
								levelMubiao [2].gameObject.SetActive (true);
								break;
						case (int)MapMode.FindKey://开宝箱
								levelMubiaoText [0].text = "找到" + "<color=#0cff00ff>" + mubiao + "</color>" + "个宝箱";
								levelMubiaoText [1].text = "通关时间少于80秒";
								levelMubiaoText [2].text = "剩余血量大于80%";
								levelMubiao [2].gameObject.SetActive (true);
								break;
						case (int)MapMode.QuDiShaShou2://坚持下去
								levelMubiaoText [0].text = "坚持" + "<color=#0cff00ff>" + mubiao + "</color>" + "秒";
								levelMubiaoText [1].text = "剩余血量大于80%";
								levelMubiao [2].gameObject.SetActive (false);
								break;
						case (int)MapMode.Find3Key://杀怪
								levelMubiaoText [0].text = "消灭" + "<color=#0cff00ff>" + mubiao + "</color>" + "个通缉怪";
								levelMubiaoText [1].text = "通关时间少于80秒";
								levelMubiaoText [2].text = "剩余血量大于80%";
								levelMubiao [2].gameObject.SetActive (true);
								break;
						case (int)MapMode.NormalEnd://找终点
								levelMubiaoText [0].text = "倒计时" + "<color=#0cff00ff>" + mubiao + "</color>" + "秒内找到终点";
								levelMubiaoText [1].text = "剩余血量大于80%";
								levelMubiao [2].gameObject.SetActive (false);
								break; 
						case (int)MapMode.NormalEnd2://boss
								levelMubiaoText [0].text = "找到首领并成功击杀";
								levelMubiaoText [1].text = "剩余血量大于80%";
								levelMubiao [2].gameObject.SetActive (false);
								break;
				}
		}

		//英雄力量试炼
		public void openYingchuang ()
		{
				yingchuangPanel.SetActive (true);
				yingchuangObj.localScale = Vector3.zero;
				yingchuangObj.DOScale (1, 0.3f).SetEase (Ease.OutBounce);
		}

		public void closeYingchuang ()
		{
				yingchuangObj.DOScale (0, 0.3f).SetEase (Ease.InBack).OnComplete (closeYingchuang1);
		}

		void closeYingchuang1 ()
		{
				yingchuangPanel.SetActive (false);
		}

		//打开商城界面
		public void openShop (int id)
		{
				Shop.Instance.openShop (id);
		}

		//促销礼包
		public void buyLibao ()
		{
				if (libaoID == 0) {
						SdkControl.onBilling (10);
				} else {
						SdkControl.onBilling (11);
				}
			
		}

		public void buyLibaoOK ()
		{
				// Purchase success starts the level directly with settingGameDate.
				Music.Instance ().playSound (6);

				//购买成功
				settingGameDate ();
		}

		//进入游戏主界面
		public void enterGame (int type)
		{
				//如果是试炼体验关
				if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1) {
						//两款皮肤都已拥有，不再弹出礼包
						if (GameBean.pifuBean [1].yongyou == 1 && GameBean.pifuBean [2].yongyou == 1) {
								// Owning both skins skips the offer by marking it as already
								// shown.
								tuijianBuy = true;
						}

						if (!tuijianBuy) {
								
								//还没弹出
								tuijianBuy = true;
								// Swaps the item row for a claim button and returns without
								// entering; closing the panel later enters via enterGame(1).
								itemObj [0].SetActive (false);
								next.SetActive (false);
								lingqu.SetActive (true);
								lingquPrice.color = GameData.getColor ();

										// Random 0 or 1, then forced to the skin not yet owned:
										// skin 1 owned gives 1, skin 2 owned gives 0.
										libaoID = rand.Next (0, 2);

										if (GameBean.pifuBean [1].yongyou == 1) {
												libaoID = 1;
										} else if (GameBean.pifuBean [2].yongyou == 1) {
												libaoID = 0;
										}

										switch (libaoID) {
												case 0:
														itemObj [1].SetActive (true);
														lingquPrice.text = "￥20.00";
														break;
												case 1:
														itemObj [2].SetActive (true);
														lingquPrice.text = "￥29.00";
														break;
										}

						} else {//已经弹出了，如果还进入试炼关
								// The offer was already shown, so the level starts at once.
								Music.Instance ().playSound (6);
								settingGameDate ();
						}
				} else {//如果不是试炼体验关
						
						//玩家战力不够时弹出英雄力量试炼
						if (type == 0 && ((GameData.guanType==0 && GameData.levelData [GameData.guanID].power > GameData.power) || (GameData.guanType==1 && GameData.levelData [GameData.guanID].power*GameData.heroLevelNum > GameData.power))) {
						
								// Only reached for type 0 when suggested power (scaled by
								// heroLevelNum in elite) exceeds the player's power. The trial
								// panel opens and entry stops; with kaiguan_5 on, a gift for an
								// unowned skin also opens, checking skin 2 before skin 1.
								if (GameData.kaiguan_5 == 1) {
										openYingchuang ();

										if (GameBean.pifuBean [2].yongyou == 0) {
												Libao.Instance.openLibao4 ();
										} else if (GameBean.pifuBean [1].yongyou == 0) {
												Libao.Instance.openLibao3 ();
										}
								} else {
										openYingchuang ();
								}
								return;
						}

						Music.Instance ().playSound (6);

						settingGameDate ();
				}
		} 

		void settingGameDate ()
		{
				// Finds the data entry whose zhang and jie match guanID; if none matches,
				// LevelControl.levelData keeps its earlier value.
				for (int i = 0; i < GameData.levelData.Count; i++) {   
						if (GameData.zhangID == GameData.levelData [i].zhang && GameData.guanID % 12 == GameData.levelData [i].jie) {
								LevelControl.levelData = GameData.levelData [i];
								
								break;
						}
				}

				isTryOn = false;
				int mapID = -1;
				//如果第二步弹窗功能已开启
				if (GameData.kaiguan_9 == 1) {
						// With kaiguan_9 on, level 2 without skin 1 or level 4 without skin 2 is
						// swapped for a trial map of the same index.
						if (GameData.guanID == 2 && GameBean.pifuBean[1].yongyou == 0) {
								isTryOn = true;
								mapID = GameData.guanID;
						} else if (GameData.guanID == 4 && GameBean.pifuBean[2].yongyou == 0) {
								isTryOn = true;
								mapID = GameData.guanID;
						}
				}

				if (isTryOn) {
						
						setGameModeTryOn (mapID);
				} else {
						// Reset comes first so the buff and mode below are applied to a clean
						// setting.
						GameRunSetting.Reset ();

						//如果有神秘奖励
						if(GameData.shenmiIndex > -1)
						{
								// The reward is applied once, then the index is cleared to -1 and
								// saved so it is consumed.
								GameRunSetting.setGameBuff (GameData.shenmijiangliData [GameData.shenmiIndex].type, GameData.shenmijiangliData [GameData.shenmiIndex].num);
								GameData.shenmiIndex = -1;
								SaveData.save ();
						}

						GameRunSetting.setGameMode (GameMode.GameNormal, -1);
			
						// Two passes, count then fill, over equipment slots 1 up to Count-4; an id
						// above -1 marks a filled slot.
						int chuangbei = 0;

						//获取佩戴的装备
						for (int i = 1; i < GameBean.zhuangbeiBean.Count-3; i++) {
								if (GameBean.zhuangbeiBean [i].id > -1) {
										chuangbei++;
								}
						}

						int[] chuangbeiList = new int[chuangbei];

						chuangbei = 0;
						for (int i = 1; i < GameBean.zhuangbeiBean.Count-3; i++) {
								if (GameBean.zhuangbeiBean [i].id > -1) {
										chuangbeiList [chuangbei] = GameBean.zhuangbeiBean [i].id;
										chuangbei++;
								}
						}

						Debug.Log (GameBean.pifuBean.Count + "    " + GameBean.zhuangbeiBean [5].id);
						Debug.Log (	GameBean.jinzhanBean.Count + "    " + GameBean.zhuangbeiBean [0].id);
						
						// Slot 5 holds the skin id and slot 0 the melee id; their levels come from
						// pifuBean and jinzhanBean at those ids.
						GameRunSetting.setPlayer (GameBean.zhuangbeiBean [5].id, GameBean.pifuBean [GameBean.zhuangbeiBean [5].id].lv, GameBean.zhuangbeiBean [0].id, GameBean.jinzhanBean [GameBean.zhuangbeiBean [0].id].lv, chuangbeiList);

						// guanID 14 loads "Level1_2".
						LoadLevel.loadLevel ("Level" + GameData.guanID / 12 + "_" + GameData.guanID % 12);
				}		
		}

		//进入体验关
		public void setGameModeTryOn (int mapID)
		{
				Debug.Log ("进入试用关----------------mapID=" + mapID);
				// A fresh LevelData of type NormalEnd with a target of 999999999 stands in for the
				// table entry.
				LevelControl.levelData = new LevelData ();
				LevelControl.levelData.type=(int)MapMode.NormalEnd;
			LevelControl.levelData.mubiao = 999999999;

				GameRunSetting.Reset ();
				GameRunSetting.setGameMode (GameMode.GameTryOnMap, mapID);
		
				int chuangbei = 0;
				for (int i = 1; i < GameBean.zhuangbeiBean.Count-3; i++) {
						if (GameBean.zhuangbeiBean [i].id > -1) {
								chuangbei++;
						}
				}

				int[] chuangbeiList = new int[chuangbei];

				chuangbei = 0;
				for (int i = 1; i < GameBean.zhuangbeiBean.Count-3; i++) {
						if (GameBean.zhuangbeiBean [i].id > -1) {
								chuangbeiList [chuangbei] = GameBean.zhuangbeiBean [i].id;
								chuangbei++;
						}
				}

				GameRunSetting.setPlayer (GameBean.zhuangbeiBean [5].id, GameBean.pifuBean [GameBean.zhuangbeiBean [5].id].lv, GameBean.zhuangbeiBean [0].id, GameBean.jinzhanBean [GameBean.zhuangbeiBean [0].id].lv, chuangbeiList);

				// mapID 2 loads "Level003".
				LoadLevel.loadLevel ("Level00" + (mapID + 1));
		}

		public void back ()
		{    
				Music.Instance ().playSound (0);
				LoadLevel.loadNewLevel (LoadLevel.SceneName.Lobby.ToString ());
		}

		public void upBack ()
		{
				// Same as back, but sets Lobby.up first.
				Lobby.up = true;
				Music.Instance ().playSound (0);
				LoadLevel.loadNewLevel (LoadLevel.SceneName.Lobby.ToString ());
		}
}
