/*
 * Moves a missile that spawns 10 units above the player in a straight line, at a random angle
 * between 225 and 315 degrees, and removes it through EffManager once it leaves the screen's lower
 * edge. On contact with a Map or Enemy collider it explodes: it plays an effect, shakes the
 * camera, schedules its removal and damages every enemy on screen.
 */
using UnityEngine;

public class PlayerMissle : MonoBehaviour
{
		float offx;
		float offy;
		
		Vector3 move = Vector3.zero;
		public GameObject hitBox;
		float speedX = 20f;
		bool isBoom;
	
		void Start ()
		{
		}
	
		public void init ()
		{
		transform.position = LevelControl.Instance.player.position + Vector3.up * 10;
				float fAngle=UnityEngine.Random.Range(225f,315f);
				offx = MyFUNC.getX_ (fAngle, speedX);
				offy = MyFUNC.getY_ (fAngle, speedX);
				move.Set (offx, offy, 0);
		
			transform.rotation = Quaternion.Euler (0f, 0f, fAngle);
		}
	
		void Update ()
		{
				transform.position += move * FrameworkInit.dTime;
				if (!LevelControl.Instance.InThisScreen_down (gameObject, 0f)) {
					Debug.Log("Destroy(this.gameObject)");
					EffManager.Instance().remove(this.transform);
				}
		}

		public void OnTriggerEnter (Collider other)
		{
				if (other.CompareTag ("Map")) {
						playEff ();
				}
				if (other.CompareTag ("Enemy")) {
						playEff ();
				}
		}

		private void playEff ()
		{
				// isBoom stops a second contact, e.g. Map then Enemy, from exploding again during
				// the 0.2 s removal delay.
				if (isBoom) {
						return;
				}
				isBoom = true;
		EffManager.Instance().addEff(EffManager.EFF_MissileBoom,transform.position,1);
		
				LevelControl.Instance.shakeCamera ();
				EffManager.Instance().remove(this.transform,0.2f);

				//自爆后屏幕内敌人被攻击掉血
				LevelControl.Instance.setInScreenEnemyHit ();
		}

}
