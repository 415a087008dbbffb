/*
 * Drives the shop panel and its purchase results. Start fills the price labels from GameData,
 * openShop selects a tab by id and pops the panel in with a bounce, and closeShop shrinks it
 * before deactivating it. Buy buttons send a billing id to SdkControl.onBilling, and buyGoldOK and
 * buyDiamondOK credit the currency, show a tip, refresh the lobby badge and save. Awake sets the
 * static instance, and Instance falls back to FindObjectOfType if Awake has not run yet.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Timers;

public class Shop : MonoBehaviour {
	public Transform parent;
	public GameObject shangchengPlane;
	public Transform allObj;
	public GameObject libaoObj;
	public GameObject goldObj;
	public GameObject diamondObj;
	public GameObject huodePlane;
	public Transform huodeObj;
	public Toggle[] toggle;
	public Text[] goldPrice;
	public Text[] diamondPrice;
	public Sprite[] huodeIconSprite;
	public Image huodeIcon;
	private static Shop _instance;

	public static Shop Instance
	{
		get{
			if(_instance==null)
				_instance = FindObjectOfType<Shop>();
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		// The loop is bounded by goldData.Count but also indexes diamondData and diamondPrice, so
		// those need at least as many entries.
		for(int i=0;i<GameData.goldData.Count;i++){
			goldPrice[i].text = GameData.goldData[i].price+"元";
			diamondPrice[i].text = GameData.diamondData[i].price+"元";
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Both branches give every gold and diamond price label a colour from GameData.getColor().
	/// </summary>
	private void getCs(){
		if(GameData.kaiguan_1 == 1){
			for(int i=0;i<GameData.goldData.Count;i++){
				goldPrice[i].color = GameData.getColor();
                diamondPrice[i].color = GameData.getColor();
			}
		}else{
			for(int i=0;i<GameData.goldData.Count;i++){
				goldPrice[i].color = GameData.getColor();
				diamondPrice[i].color = GameData.getColor();
			}
		}
	}

	/// <summary>
	/// Id 0 selects the gold tab (toggle 1), id 1 the diamond tab (toggle 2), and id 2 the libao
	/// tab (toggle 0); any other id only recolours the prices. The scale is reset to zero first so
	/// the bounce always starts from nothing.
	/// </summary>
	public void openShop(int id){
		getCs ();
		if(id == 0){
			toggle[0].isOn = false;
			toggle[2].isOn = false;
			toggle[1].isOn = true;
			shangchengPlane.SetActive(true);
			goldObj.SetActive(true);
			allObj.localScale = Vector3.zero;
			allObj.DOScale(1f,0.3f).SetEase(Ease.OutBounce);
		}else if(id == 1){
			toggle[0].isOn = false;
			toggle[1].isOn = false;
			toggle[2].isOn = true;
			shangchengPlane.SetActive(true);
			diamondObj.SetActive(true);
			allObj.localScale = Vector3.zero;
			allObj.DOScale(1f,0.3f).SetEase(Ease.OutBounce);
		}else if(id == 2){
			toggle[1].isOn = false;
			toggle[2].isOn = false;
			toggle[0].isOn = true;
			shangchengPlane.SetActive(true);
			libaoObj.SetActive(true);
			allObj.localScale = Vector3.zero;
			allObj.DOScale(1f,0.3f).SetEase(Ease.OutBounce);
		}
		
	}

	public void closeShop(){
		// The panel is deactivated in the tween's OnComplete, so the shrink plays out before it
		// disappears.
		allObj.DOScale(0f,0.3f).SetEase(Ease.InBack).OnComplete(closeShop1);
	}

	private void closeShop1(){
		shangchengPlane.SetActive(false);
	}


	public void openLibao(int id){
		switch (id) {
		case 0:
			// A bundle opens if any one of its three items still has yongyou == 0; the tip is
			// shown only when all three are owned.
			if(GameBean.pifuBean[1].yongyou == 0 || GameBean.jinzhanBean[2].yongyou == 0 || GameBean.qiangxieBean[5].yongyou == 0){
				Libao.Instance.openLibao3();
			}else{
				GameData.Instance.openTips1(parent,"已拥有");
			}
			break;
		case 1:
			if(GameBean.pifuBean[2].yongyou == 0 || GameBean.jinzhanBean[1].yongyou == 0 || GameBean.qiangxieBean[6].yongyou == 0){
				Libao.Instance.openLibao4();
			}else{
				GameData.Instance.openTips1(parent,"已拥有");
			}
			break;
		case 2:
			Libao.Instance.openLibao6();
			break;
        case 3:
            if (GameData.isBuyXinShouBox < 1)
            {
                Libao.Instance.openLibao7();
            }
            else
            {
                GameData.Instance.openTips1(parent, "已拥有");
            }
            break;
		}
	}

	public void openHuode(int type,int id){
		huodePlane.SetActive(true);
		huodeObj.localScale = Vector3.zero;
		huodeObj.DOScale(1f,0.5f).SetEase(Ease.OutBounce);
		// The sprites are laid out three per type, so type 1 with id 2 reads index 5.
		huodeIcon.sprite = huodeIconSprite[type*3+id];
		huodeIcon.SetNativeSize ();
	}
	public void closeHuode(){
		// This only closes once fully scaled in, so a tap during the opening tween is ignored.
		if(huodeObj.localScale.x >= 1f){
			huodeObj.DOScale(0f,0.3f).SetEase(Ease.InBack).OnComplete(closeHuode1);
		}
	}

	private void closeHuode1(){
		huodePlane.SetActive(false);
	}

	public void buyGold(int id){
		SdkControl.onBilling (id);
	}

	public void buyDiamond(int id){
		// Gold ids pass through unchanged and diamond ids are shifted by 4, so diamond 0 bills as
		// 4.
		SdkControl.onBilling (id+4);
	}

	public void buyGoldOK(int id){
		Gold.setGold (GameData.gold + GameData.goldData [id].num);
		GameData.Instance.openTips1 (parent, "金币+" + GameData.goldData[id].num);
		Music.Instance ().playSound (1);
		// Id 2 flags buyZiyuan. Id 3 bought during a win or lose screen also closes that gold
		// prompt and adds the HUD's goldNum on top.
		if(id == 2){
			Libao.Instance.buyZiyuan = true;
		}
		if(GameHUD.Instance != null){
			if(id == 3){
				if(GameHUD.Instance.win || GameHUD.Instance.lose){
					GameHUD.Instance.closeGold();
					Gold.setGold (GameData.gold + GameHUD.Instance.goldNum);
					GameData.Instance.openTips1 (parent, "金币+" + GameHUD.Instance.goldNum);
				}
			}
		}
		if(Lobby.Instance != null){
			Lobby.Instance.setHongdian(0);
		}
		SaveData.save();
	}

	public void buyDiamondOK(int id){
		Diamond.setDiamond (GameData.diamond + GameData.diamondData [id].num);
		GameData.Instance.openTips1 (parent, "钻石+" + GameData.diamondData[id].num);
		Music.Instance ().playSound (1);
		SaveData.save();
		if(id == 2){
			Libao.Instance.buyZiyuan = true;
		}
		if(Lobby.Instance != null){
			Lobby.Instance.setHongdian(0);
		}
	}
}
