using UnityEngine;

public class CameraStop : MonoBehaviour
{
	public StopType type;

	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			LevelControl.Instance.setSotpCamera(this.type);
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			LevelControl.Instance.setSotpCamera(StopType.move);
		}
	}
}
