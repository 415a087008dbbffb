/*
 * Claims one chengjiu reward, using the GameObject name parsed as its index. It adds that entry's
 * diamonds, sets lingqu to 1, moves the row last among its siblings, refreshes the lobby badge and
 * saves.
 */
using UnityEngine;

public class Chengjiulingqu : MonoBehaviour {
	private Transform mTransform;
	private int id;
	// Use this for initialization
	public void Start () {
		mTransform = transform;
		id = int.Parse (name);
	}

	public void chengjiuLingqu(){
		Music.Instance ().playSound (1);
		Diamond.setDiamond (GameData.diamond + GameData.chengjiuData [id].jiangliNum);
		GameBean.chengjiuBean [id].lingqu = 1;
		mTransform.rectTransform ().SetAsLastSibling();
		Lobby.Instance.setHongdian (0);
		SaveData.save();
		GameData.Instance.openTips ("钻石" + GameData.chengjiuData [id].jiangliNum);
	}

}
