using UnityEngine;

public class ArrawControl : MonoBehaviour
{
		public Transform array;
		private Transform arrayTransf;
		private Vector3 fwd;
		private RaycastHit hit;

		private Vector3 temp;
		private Vector2 pos;

		private GameObject arrayObj;


		public void Start ()
		{
				arrayObj = array.gameObject;
		}


		void Update ()
		{
				if (!LevelControl.Instance.isGoNextMap () && LevelControl.Instance.targetList.Count > LevelControl.Instance.mapCollect) {//如果依然在本地图
						arrayTransf = LevelControl.Instance.targetList [LevelControl.Instance.mapCollect];

						//如果离目标特别近了
						if (Vector3.Distance (arrayTransf.position, LevelControl.Instance.player.position) < 5) {
								if (arrayObj.activeSelf) {
										arrayObj.SetActive (false);
								}

								return;
						}

						if (!arrayObj.activeSelf) {
								arrayObj.SetActive (true);
						}
			
						if (RectTransformUtility.ScreenPointToLocalPointInRectangle (GameHUD.Instance.canvas.transform as RectTransform, LevelControl.Instance.getCamera ().WorldToScreenPoint (arrayTransf.position), GameHUD.Instance.canvas.worldCamera, out pos)) {


								temp = new Vector3 (pos.x, pos.y, transform.position.z);
								transform.LookAt (temp);

								fwd = transform.TransformDirection (Vector3.forward);        
			
								if (Physics.Raycast (transform.position, fwd, out hit, 1000)) {
										Debug.DrawLine (transform.position, hit.point);
										array.position = hit.point;
								}
						}


				} else {
						if (arrayObj.activeSelf) {
								arrayObj.SetActive (false);
						}
				}               
		}
}
