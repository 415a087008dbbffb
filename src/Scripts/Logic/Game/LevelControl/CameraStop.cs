/*
 * Trigger volume that applies its inspector-chosen camera stop type while the player is inside and
 * restores move mode on exit.
 */
using UnityEngine;

public class CameraStop : MonoBehaviour
{
	public StopType type;

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			LevelControl.Instance.setStopCamera(this.type);
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			LevelControl.Instance.setStopCamera(StopType.move);
		}
	}
}
