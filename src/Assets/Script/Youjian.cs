/*
 * Mail row: Start parses the object's name as its mail index, and open passes that index to
 * StartHUD.openMailInfoPanel.
 */
using UnityEngine;

public class Youjian : MonoBehaviour {

	// Use this for initialization
    Transform mTransform;
    int id;
	void Start () {
        mTransform = transform;
        id = int.Parse(name);
	}

    public void open()
    {
        StartHUD.Instance.openMailInfoPanel(id);
        Debug.Log("打开" + id);
    }
    public void delete()
    {
        Destroy(gameObject);
        Debug.Log("删除" + id);
    }
}
