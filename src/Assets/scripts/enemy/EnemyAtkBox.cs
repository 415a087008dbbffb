/*
 * Deals the owner enemy's attack to the player once per enable, switching its collider off after a
 * hit until OnEnable turns it back on. Boxes with a Rigidbody also end when they touch the player
 * or a Map collider: they are hidden when no explosion prefab is set, and otherwise explode and
 * are destroyed.
 */
using UnityEngine;

// 敌人的攻击判定框（近战框、飞行怪的撞击框），投弹兵扔出的球，轰炸机的炸弹
public class EnemyAtkBox : MonoBehaviour
{
    public EnemyBase enemy;
    // 炸弹爆炸特效
    public GameObject BulletEffect1007;

    // 每次打开判定框，可以再打中一次
    void OnEnable()
    {
        GetComponent<Collider>().enabled = true;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The cast truncates before the value is negated, so attack 12.7 gives -12.
            LevelControl.Instance.playerObj.setHit(-(int)enemy.attack, 1);
            GetComponent<Collider>().enabled = false;
        }
        // 扔出的球落地或打中玩家后收起，炸弹爆炸
        if ((other.tag == "Player" || other.tag == "Map") && GetComponent<Rigidbody>() != null)
        {
            if (BulletEffect1007 == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                boom();
            }
        }
    }

    void boom()
    {
        GameObject eff = Instantiate(BulletEffect1007, transform.position, Quaternion.identity);
        eff.SetActive(true);
        Destroy(eff, 1f);
        Destroy(gameObject);
    }
}
