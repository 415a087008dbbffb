/*
 * Shows online-time rewards. SaveData.miao seconds become whole minutes (fen), which are compared
 * with five GameData.zaixianTime thresholds. Each frame Update fills a tiered progress bar, lets
 * checkLingqu unlock reached tiers and count them in lingquNum, and updates the tip. lingquItem
 * spends one pending claim: it marks the first unclaimed tier and rolls a random reward from
 * zaixianjiangliData.
 */
using UnityEngine;
using UnityEngine.UI;

public class Zaixianjiangli : MonoBehaviour {
	private static Zaixianjiangli instance;
	private System.Random rand;
	public GameObject lingqu;
	public Image jindutiao;
	public Sprite[] iconSprite;
	public Image[] icon;
	public Text[] time;
	public Text Tips;
	private string fenStr;
	private string miaoStr;
	private int fen;
	private int lingquNum;

	public static Zaixianjiangli Instance(){
		return instance;
	}

	// Use this for initialization
	void Start () {
		instance = this;
		rand = new System.Random();
		lingquNum = 0;
		for (int i=0; i< time.Length; i++) {
			if(GameData.zaixianLingqu[i] == 0){
				icon[i].sprite = iconSprite[0];
			}else{
				icon[i].sprite = iconSprite[1];
			}
			time[i].text = GameData.zaixianTime[i]+"分钟";
			// Update has not run yet, so fen is still 0 here and only a zero-minute tier can
			// unlock now.
			checkLingqu(i);
		}
		if (GameData.zaixianLingqu [4] > 0) {
			Tips.text = "今日所有奖励已领取";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// This is integer division, so 125 seconds gives fen 2.
		fen = SaveData.miao / 60;
		if (fen < GameData.zaixianTime [0]) {
			// Each tier owns a fixed bar fraction (0.17, 0.375, 0.579, 0.783, 1.0), scaled by
			// elapsed seconds over that tier's threshold and floored at the previous mark. For
			// example, with a 10-minute second tier, 300 seconds gives 0.375*300/600 = 0.1875,
			// which is raised to 0.17.
			jindutiao.fillAmount = 0.17f * SaveData.miao / (GameData.zaixianTime[0] * 60);
		} else if (fen < GameData.zaixianTime [1]) {
			jindutiao.fillAmount = 0.375f * SaveData.miao / (GameData.zaixianTime[1] * 60);
			if(jindutiao.fillAmount < 0.17f){
				jindutiao.fillAmount = 0.17f;
			}
		} else if (fen < GameData.zaixianTime [2]) {
			jindutiao.fillAmount = 0.579f * SaveData.miao / (GameData.zaixianTime[2] * 60);
			if(jindutiao.fillAmount < 0.375f){
				jindutiao.fillAmount = 0.375f;
			}
		} else if (fen < GameData.zaixianTime [3]) {
			jindutiao.fillAmount = 0.783f * SaveData.miao / (GameData.zaixianTime[3] * 60);
			if(jindutiao.fillAmount < 0.579f){
				jindutiao.fillAmount = 0.579f;
			}
		} else {
			jindutiao.fillAmount = 1 * SaveData.miao/(GameData.zaixianTime[4]*60);
			if(jindutiao.fillAmount < 0.783f){
				jindutiao.fillAmount = 0.783f;
			}
		}
		for (int i=0;i<GameData.zaixian.Length;i++) {
			checkLingqu(i);
		}
		if (GameData.zaixianLingqu [4] > 0) {
			Tips.text = "今日所有奖励已领取";
		} else {
			for(int i=0;i<GameData.zaixianLingqu.Length;i++) {
				// While nothing is claimable, the tip shows the minutes left until the first
				// unclaimed tier.
				if(GameData.zaixianLingqu[i] < 1 && lingquNum == 0){
					Tips.text = "还需"+(GameData.zaixianTime[i]-fen)+"分钟就可以领取奖励";
					break;
				}
			}
		}
	}

	private void checkLingqu(int id){
			if(GameData.zaixian[id] < 2 && fen >= GameData.zaixianTime[id] && GameData.zaixianLingqu[id] < 1){
				// Setting zaixian to 2 marks the tier as counted, so later frames cannot add it to
				// lingquNum again.
				GameData.zaixian[id] = 2;
				lingqu.SetActive(true);
				Tips.gameObject.SetActive(false);
				lingquNum ++;
			}
	}

	public void lingquItem(){
		if(lingquNum > 0){
			Music.Instance ().playSound (1);
			lingquNum --;
			// This marks the lowest-index unclaimed tier, and the loop relies on zaixianLingqu
			// having at least zaixianjiangliData.Count entries.
			for(int i=0;i<GameData.zaixianjiangliData.Count;i++){
				if(GameData.zaixianLingqu[i] == 0){
					GameData.zaixianLingqu[i] = 1;
					icon[i].sprite = iconSprite[1];
					if(i == 4){
						Tips.text = "今日所有奖励已领取";
					}
					break;
				}
			}
			// The roll is 1 to 99, and the first entry whose jilv is at least the roll wins, so
			// jilv works as ascending cumulative limits. With 40, 70 and 100, a roll of 55 picks
			// entry 1. With no match, entry 0 is used as gold.
			int rad = rand.Next (1, 100);
			int type = 0;
			int index = 0;
			for(int i=0;i<GameData.zaixianjiangliData.Count;i++){
				if(rad <= GameData.zaixianjiangliData[i].jilv){
					index = i;
					type = GameData.zaixianjiangliData[i].type;
					break;
				}
			}
			switch(type){
			case 0:
				Gold.setGold(GameData.gold+GameData.zaixianjiangliData[index].num);
				GameData.Instance.openTips("金币"+GameData.zaixianjiangliData[index].num);
				break;
			case 1:
				Diamond.setDiamond(GameData.diamond+GameData.zaixianjiangliData[index].num);
				GameData.Instance.openTips("钻石"+GameData.zaixianjiangliData[index].num);
				break;
			case 2:
				GameData.itemData[ItemData.ID_Hp].num+=GameData.zaixianjiangliData[index].num;
				GameData.Instance.openTips("医疗包"+GameData.zaixianjiangliData[index].num);
				break;
			case 3:
				GameData.Instance.openTips("手雷"+GameData.zaixianjiangliData[index].num);
				GameData.itemData[ItemData.ID_Bomb].num+=GameData.zaixianjiangliData[index].num;
				break;
			case 4:
				GameData.itemData[ItemData.ID_Missile].num+=GameData.zaixianjiangliData[index].num;
				GameData.Instance.openTips("援护攻击"+GameData.zaixianjiangliData[index].num);
				break;
			}
			// Once the last pending claim is spent, the claim button is hidden and the tip is
			// shown again.
			if(lingquNum == 0){
				lingqu.SetActive(false);
				Tips.gameObject.SetActive(true);
				Lobby.Instance.setHongdian(0);
			}
			SaveData.save();
		}
	}
}
