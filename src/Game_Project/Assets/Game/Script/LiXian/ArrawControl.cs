/*
 * Points an on-screen arrow at the current collection target of the map, and hides the arrow when
 * the target is close or the map is finished. Each frame it takes the target at index mapCollect
 * of LevelControl's target list. It projects that target through the level camera into the local
 * space of the HUD canvas, turns this object to face it, and moves the arrow to wherever a forward
 * raycast hits.
 */
using UnityEngine;

public class ArrawControl : MonoBehaviour
{
		public Transform array;
		private Transform targetTransf;
		private Vector3 fwd;
		private RaycastHit hit;

		private Vector3 lookPoint;
		private Vector2 pos;

		private GameObject arrowObj;


		public void Start ()
		{
				arrowObj = array.gameObject;
		}


		void Update ()
		{
				// The count check keeps mapCollect a valid index into targetList; once it reaches
				// the count, or the map can be left, the else branch hides the arrow.
				if (!LevelControl.Instance.isGoNextMap () && LevelControl.Instance.targetList.Count > LevelControl.Instance.mapCollect) {//如果依然在本地图
						targetTransf = LevelControl.Instance.targetList [LevelControl.Instance.mapCollect];

						//如果离目标特别近了
						if (Vector3.Distance (targetTransf.position, LevelControl.Instance.player.position) < 5) {
								if (arrowObj.activeSelf) {
										arrowObj.SetActive (false);
								}

								return;
						}

						if (!arrowObj.activeSelf) {
								arrowObj.SetActive (true);
						}
			
						// World position to screen pixels via the level camera, then into the
						// canvas rect's local coordinates via the canvas camera; on failure the
						// arrow keeps its last place.
						if (RectTransformUtility.ScreenPointToLocalPointInRectangle (GameHUD.Instance.canvas.transform as RectTransform, LevelControl.Instance.getCamera ().WorldToScreenPoint (targetTransf.position), GameHUD.Instance.canvas.worldCamera, out pos)) {


								// Keeping this object's own z makes LookAt turn it only toward the
								// target's on-canvas x/y.
								lookPoint = new Vector3 (pos.x, pos.y, transform.position.z);
								transform.LookAt (lookPoint);

								fwd = transform.TransformDirection (Vector3.forward);        
			
								// The arrow moves only when something within 1000 units lies along
								// the facing direction.
								if (Physics.Raycast (transform.position, fwd, out hit, 1000)) {
										Debug.DrawLine (transform.position, hit.point);
										array.position = hit.point;
								}
						}


				} else {
						if (arrowObj.activeSelf) {
								arrowObj.SetActive (false);
						}
				}               
		}
}
