/*
 * Flies a thrown grenade on an arc: horizontal speed offx times dir stays constant, while offy
 * loses FrameworkInit.gravity per second. The first Map or Enemy contact sets isTouch. LateUpdate
 * then prepares and enables hitBox once, plays the explosion and sound, shakes the camera and
 * destroys the grenade 0.1 s later.
 */
using UnityEngine;

public class Throw_Grenades : MonoBehaviour
{
		float offx;
		float offy;
		
		Vector3 move = Vector3.zero;
		public GameObject hitBox;
		float speedX = 8f;
		float vectorY = 8f;
		float startAngle = 45f;
		
		
		bool isTouch;

		private int atk = 10;
	
		int dir = 1;
		
		bool openStart;
	bool isFirst=true;
		
		void Start ()
		{
				offx = speedX;
				offy = vectorY;
		}

		/// <summary>
		/// Resets the touch flags so a reused grenade can explode again.
		/// </summary>
		public void setDir (int dir)
		{
				this.dir = dir;
		isTouch=false;
		isFirst=true;
		}
	
		void Update ()
		{
		offy-=FrameworkInit.gravity*FrameworkInit.dTime;
		
				move.Set (offx * dir, offy, 0);
				move *= FrameworkInit.dTime;
				transform.position = transform.position + move;
		}

		public void LateUpdate ()
		{
		if (isTouch&&isFirst) {
			isFirst=false;
			Throw_GrenadesHit grenadesHit=hitBox.GetComponent<Throw_GrenadesHit>();
			grenadesHit.init();
						hitBox.SetActive (true);
						playEff ();
						LevelControl.Instance.shakeCamera ();
				}
		}
		
		

		public void OnTriggerEnter (Collider other)
		{
				if (isTouch) {
						return;
				}
				if (other.CompareTag ("Map") || other.CompareTag ("Enemy")) {
						isTouch = true;
				}
		}

		private void playEff ()
		{
		EffManager.Instance().addEff(EffManager.EFF_ThrowGrenade,transform.position+Vector3.up,1f);
				Music.Instance().playOtherSound(SoundName.Grenade);
				Destroy (this.gameObject, 0.1f);
		}
}
