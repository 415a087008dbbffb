/*
 * Singleton holding a panel object that other code can show or hide through Instance.
 */
using UnityEngine;

public class Jiankangzhonggao : MonoBehaviour
{
    public GameObject plane;
    private static Jiankangzhonggao _instance;
    public static Jiankangzhonggao Instance
    {
        get
        {
            if (_instance == null)
            {
                // Used only if Instance is read before this object's Awake has run, or after the
                // stored object has been destroyed.
                _instance = FindObjectOfType<Jiankangzhonggao>();
            }
            return _instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void openPlane()
    {
        plane.SetActive(true);
    }

    public void closePlane()
    {
        plane.SetActive(false);
    }
}
