/*
 * An explosive block. A bullet entering its trigger sets a flag, and the next LateUpdate calls
 * boom. boom damages the player and every live enemy within boomRadius of centerPoint by
 * attPercentage of their own max HP, spawns the blast effect and destroys the block.
 */
using UnityEngine;

public class TntControl : BlockBase
{
    public GameObject effBoom;
    public float boomRadius = 2.0f;
    [Range(0, 1)]
    public float attPercentage = 0.3f;//炸弹百分比伤害
    private bool isBoom = false;
    private int finalAtt;//血量值 不是 血量百分比


    public Transform centerPoint;
    public void Start()
    {

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bullet"))
        {
            // Using a flag means several bullets in one frame still trigger only one boom.
            isBoom = true;
        }
    }
    public void LateUpdate()
    {
        if (isBoom)
        {
            this.boom();
        }
    }

    public override void boom()
    {
        if (Vector3.Distance(LevelControl.Instance.player.position, centerPoint.position) < boomRadius)
        {
            finalAtt = (int)(LevelControl.Instance.playerObj.getHpMax() * attPercentage);
            LevelControl.Instance.playerObj.setHit(-finalAtt, (int)BlockType.TNT, null);
        }
        for (int i = 0; i < LevelControl.enemyList.Count; i++)
        {
            Transform item = LevelControl.enemyList[i];
            // The distance test uses the list transform, but the damage goes to its parent's
            // EnemyBase. Only strictly inside the radius counts.
            if (Vector3.Distance(item.position, centerPoint.position) < boomRadius)
            {
                EnemyBase enemyBase = item.parent.GetComponent<EnemyBase>();
                if (enemyBase && !enemyBase.IsDeath())
                {
                    // For example, maxHp 500 × 0.3 gives 150.
                    finalAtt = (int)(enemyBase.maxHp * attPercentage);
                    enemyBase.Hit(finalAtt, null, EnemyHitType.Gun, false);
                }
            }
        }
        this.playEffect();
        Destroy(this.gameObject);
    }
    void playEffect()
    {
        GameObject obj = Instantiate(effBoom);
        obj.transform.position = this.transform.position;
        Destroy(obj, 2);
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(centerPoint.position, boomRadius);
    }
}
