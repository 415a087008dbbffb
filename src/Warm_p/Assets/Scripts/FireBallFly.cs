/*
 * A boss fireball that rises along its own forward axis at 10 units per second until it is 50
 * pixels above the top of the screen. There it is repositioned, to the player's x with z 0 for
 * attackType 0, or to local x 0 with a random z for attackType 1. It then falls straight down at
 * 10 units per second while its first child is active. Hitting the player deals the boss's attack,
 * destroys the fireball and sets boss.isHit; hitting the map shakes the camera, swaps its children
 * and removes it after 0.5 seconds.
 */
using UnityEngine;

public class FireBallFly : MonoBehaviour
{

    //是否向上飞
    private bool isUp;

    /// <summary>
    /// Static, so all fireballs share one reference, and each fireball's Start overwrites it with
    /// its own grandparent's BossBase.
    /// </summary>
    public static BossBase boss;

    private float atk;

    private float z;

    public int attackType;

    // Use this for initialization
    void Start()
    {
        isUp = true;
        boss = transform.parent.parent.GetComponent<BossBase>();
        atk = boss.attack;

        // The random depth of 3 to 15 is only used when attackType is 1.
        z = UnityEngine.Random.Range(3f, 15f);
    }

    // Update is called once per frame
    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
            return;

        if (Camera.main.WorldToScreenPoint(this.transform.position).y >= Screen.height + 50)
        {
            if (attackType == 0)
                this.transform.position = new Vector3(LevelControl.Instance.player.position.x, transform.position.y, 0);
            else if (attackType == 1)
                this.transform.localPosition = new Vector3(0, transform.localPosition.y, z);

            isUp = false;
        }


        if(isUp)
            this.transform.Translate(Vector3.forward * 10 * Time.deltaTime, Space.Self);
        else if(this.transform.GetChild(0).gameObject.activeSelf)
            this.transform.Translate(Vector3.down * 10 * Time.deltaTime, Space.World);

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            LevelControl.Instance.player.GetComponent<player>().setHit(-(int)atk, 1);
            Destroy(this.gameObject);

            boss.isHit = true;
        }
        if (other.tag == "Map")
        {
            LevelControl.Instance.shakeCamera();
            this.transform.GetChild(0).gameObject.SetActive(false);
            this.transform.GetChild(1).gameObject.SetActive(false);
            this.transform.GetChild(2).gameObject.SetActive(true);
            // Disabling the collider stops any further hits while the impact child plays out
            // during the 0.5-second delay.
            this.transform.GetComponent<Collider>().enabled = false;
            Destroy(this.gameObject, 0.5f);
        }
    }
}
