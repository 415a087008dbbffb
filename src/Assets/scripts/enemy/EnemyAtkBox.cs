using UnityEngine;

// 敌人的攻击判定框，轰炸机的炸弹
public class EnemyAtkBox : MonoBehaviour
{
    public EnemyBase enemy;
    // 炸弹爆炸特效
    public GameObject BulletEffect1007;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            LevelControl.Instance.playerObj.setHit(-(int)enemy.attack, 1);
            if (BulletEffect1007 == null)
            {
                GetComponent<Collider>().enabled = false;
            }
            else
            {
                boom();
            }
        }
        else if (other.tag == "Map" && BulletEffect1007 != null)
        {
            boom();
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
