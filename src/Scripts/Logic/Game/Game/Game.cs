using UnityEngine;

/// <summary>
/// 游戏场景
/// </summary>
public class Game : MonoBehaviour {

	/// <summary>
	/// Adds the HUD scene on top of this one as soon as the game scene wakes.
	/// </summary>
	public void Awake()
    {
        //加载游戏界面
        LoadLevel.loadLevelAdd(LoadLevel.SceneName.Game_HUD.ToString());
	}

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
