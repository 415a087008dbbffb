/*
 * Deals a fixed 300 gun damage to each Enemy-tagged EnemyBase entering its trigger.
 */
using UnityEngine;

public class PlayerMissileHit : MonoBehaviour
{

		int atk = 300;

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
