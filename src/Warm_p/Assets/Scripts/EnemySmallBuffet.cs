/*
 * A projectile fired by an EnemySmall. Start finds the owner (two parents up if none is assigned),
 * detaches from it and copies its attack. Update moves the projectile forward at 6 units per
 * second while the level is open and not paused, and removes it once it is more than 50 pixels off
 * either side of the screen. Touching the player deals that damage and removes the projectile,
 * enemies are passed through, and map pieces without a PlatformType stop it.
 */
using UnityEngine;

public class EnemySmallBuffet : MonoBehaviour
{
    public EnemySmall enemy;

    private Transform transform_this;

    //敌人的攻击力
    private float atk;

    // Use this for initialization
    void Start()
    {
        transform_this = this.transform;

        if (enemy == null)
        {
            enemy = this.transform.parent.parent.GetComponent<EnemySmall>();
        }

        // Detaching must come after the owner lookup, which walks parent.parent; afterwards the
        // projectile no longer follows the owner's transform.
        transform_this.parent = null;

        // The attack is read once, so later changes to the owner's attack do not affect a
        // projectile already in flight.
        atk = enemy.attack;
    }

    // Update is called once per frame
    void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != LevelState.Open)
            return;

        transform_this.Translate(Vector3.forward * 6 * Time.deltaTime, Space.Self);
        if (Camera.main.WorldToScreenPoint(transform_this.position).x > Screen.width + 50 || Camera.main.WorldToScreenPoint(transform_this.position).x < -50)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 和人物碰撞后子弹没有减速删除自己
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            LevelControl.Instance.player.GetComponent<player>().setHit(-(int)atk, 1);
            // When the owner's id is 1012, the projectile also spawns BulletEffect1013 one unit
            // above the player and removes that effect after 1 second.
            if (enemy.id == 1012)
            {
                GameObject go = GameObject.Instantiate(BulletEffect1013);
                go.transform.position = LevelControl.Instance.player.position + Vector3.up;
                Destroy(go, 1f);

                Destroy(this.gameObject);
            }
            else
            {
                Destroy(this.gameObject);
            }

        }
        else if (other.tag == "Enemy")
        {
            return;
        }
        else if (other.tag == "Map")
        {
            PlatformType platform = other.GetComponent<PlatformType>();
            // Map pieces that carry a PlatformType let the projectile pass; any other map collider
            // destroys it.
            if (platform == null)
            {
                Destroy(this.gameObject);
            }

        }
    }


    //子弹的特效
    public GameObject BulletEffect1013;

}
