/*
 * Damages each Enemy-tagged EnemyBase entering its trigger, using the player's bombATK loaded by
 * init before activation.
 */
using UnityEngine;

public class Throw_GrenadesHit : MonoBehaviour
{
		int atk=200;
	
		public void init(){
		atk=LevelControl.Instance.playerObj.bombATK;
		Debug.Log("init=手雷伤害="+atk);
	}
		public void OnTriggerEnter (Collider other)
		{ 
				if (other.tag == "Enemy") {
						EnemyBase eb = other.GetComponent<EnemyBase> ();
						if (eb != null) {
								eb.Hit (atk,null, EnemyHitType.Gun,false);
						}
				}
		}
}
