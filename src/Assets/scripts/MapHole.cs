/*
 * A pit trigger. A player entering it freezes the camera through isInHoleDead, gets newLifePoint
 * with life state 1, opens the lose screen and is pushed 3 units down. An enemy entering takes
 * damage equal to its full maxHp.
 */
using UnityEngine;

public class MapHole : MonoBehaviour
{
    public Transform newLifePoint;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            LevelControl.isInHoleDead = true;
            LevelControl.Instance.playerObj.setNewLifePoint(newLifePoint);
            LevelControl.Instance.playerObj.setNewLifeState(1);
            GameHUD.Instance.openLose((int)LevelLoseType.Dead);
            other.transform.position = other.transform.position + Vector3.down * 3;
        }
        else if (other.CompareTag("Enemy"))
        {
            EnemySmall enemy = other.GetComponent<EnemySmall>();
            enemy.Hit(enemy.maxHp, null, EnemyHitType.Gun, false);
        }
    }
}
