/*
 * Static helper that, called once per frame, eases a shared scrollbar toward a target value, snaps
 * it once within 0.005, then drops the reference.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
public class MyListButton : MonoBehaviour {
	public int id;
	private static Scrollbar sb;
	private static float value;
	public void OnMouseUpAsButton(){
	}


	public static void updateScrollbarValue(){
		if(sb != null){
			if(sb.value != value){
				sb.value = Mathf.Lerp(sb.value, value, 10f*Time.deltaTime);
				if (Mathf.Abs(sb.value - value) < 0.005f) sb.value = value;
			}else{
				sb = null;
			}
		}
	}
}
