using UnityEngine;

/// <summary>
/// 教学关的敌人的攻击脚本
/// </summary>
public class EnemyStudyAtkBox : MonoBehaviour {

    //攻击力
    public int atk = 15;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Deals damage each time the player enters the trigger, with no cooldown. setHit receives the
    /// damage negated.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            LevelControl.Instance.playerObj.setHit(-atk, 1);
        }
    }
}
