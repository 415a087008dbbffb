/*
 * Parses its GameObject name as an id in Start and passes it to Lobby.tabJinzhan on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class jinzhan : MonoBehaviour {
	private Transform mTransform;
	private int id;

	// Use this for initialization
	void Start () {
		mTransform = transform;
		id = int.Parse (name);
	}

	public void open(){
		Lobby.Instance.tabJinzhan(id);
	}
}
