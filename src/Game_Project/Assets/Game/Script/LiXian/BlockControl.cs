/*
 * A destructible block with a health bar. BlockBase declares hit and boom as empty virtual
 * methods, and BlockControl overrides hit. BlockControl reads its starting HP from GameData.mBlock
 * for the current level. Each hit lowers HP, tweens the slider, shakes the block and spawns an
 * effect, and a hit that takes HP to zero or below plays the explosion and destroys the block. A
 * coroutine recolours the bar from the slider value every 0.1 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class BlockBase : MonoBehaviour
{
		public virtual void hit (int att)
		{

		}

		public virtual void boom ()
		{
				
		}
}

public class BlockControl : BlockBase
{
		public GameObject hitEff;



		public GameObject boomEff;

		private int hp = 100;
		private int hpMax = 100;

		private Vector3 oPoint;

		public Image hpImage;
		public Slider hpSlider;

		public Transform shakeTransform;

		public void Start ()
		{
				// The key is built from chapter and stage of guanID: guanID 14 gives 14/12 = 1 and
				// 14 - 12 = 2, so "level1_2".
				hp = GameData.mBlock ["level" + GameData.guanID / 12 + "_" + (GameData.guanID - GameData.guanID / 12 * 12)];

				hpMax = hp;
				hpSlider.value = 1;

				// Rest position, restored after every shake so repeated shakes cannot drift the
				// block.
				oPoint = shakeTransform.localPosition;

				StartCoroutine (HpCanvasIE ());
		}

		public override void hit (int att)
		{
				hp -= att;

				if (hp <= 0) {
						boomEffect ();
						StopCoroutine (HpCanvasIE ());
						Destroy (gameObject);
				} else {
						hpSlider.DOValue ((float)hp / hpMax, 0.3f);

						hitEffect ();
				}                
		}

		private void hitEffect ()
		{
				// Killing the running tween and snapping back before starting a new shake keeps
				// overlapping shakes from stacking offsets.
				shakeTransform.DOKill ();
				ShakeFinish ();

				shakeTransform.DOShakePosition (0.2f, 20f, 15, 0).OnComplete (ShakeFinish);

				GameObject obj = Instantiate (hitEff);
				obj.transform.position = transform.position + Vector3.up * 0.5f;

				Destroy (obj, 2);
		}

		private void boomEffect ()
		{
				//生成特效
				GameObject obj = Instantiate (boomEff);
				obj.transform.position = transform.position + Vector3.up * 0.5f;

				Destroy (obj, 2);
		}

		void ShakeFinish ()
		{
				shakeTransform.localPosition = oPoint;
		}

		IEnumerator HpCanvasIE ()
		{
				// Loops until HP reaches zero or below.
				while (hp> 0) {
						yield return new WaitForSeconds (0.1f);
			
						float hpRatio = hpSlider.value;
						// Reads the slider, which is mid-tween after a hit, so the colour follows
						// the animation from green to red: a ratio of 0.25 gives (0.75, 0.25, 0).
						hpImage.color = new Color ((1 - hpRatio), hpRatio, 0);
				}
		}
}
