/*
 * Spawns prefab copies for effects, coins, support missiles, EnemyStudyCreate objects and dropped
 * items, and lets the player collect the items. Effects and coins are destroyed after a given
 * number of seconds. Items instead stay in two parallel lists, one of objects and one of their
 * PropType, until Update finds the player within 1.5 units; it then grants the item, plays the
 * pickup sound, refreshes the HUD count and drops that index from both lists.
 */
using UnityEngine;
using System.Collections.Generic;

// 特效、掉落、支援导弹
public class EffManager : MonoBehaviour
{
    /// <summary>
    /// These constants index into eff, so each prefab must sit at its constant's position.
    /// </summary>
    public const int EFF_bullet_Pos = 0;
    public const int EFF_bullet_hit = 1;
    public const int EFF_bullet_sqBomb = 2;
    public const int EFF_BulletBomb = 3;
    public const int EFF_ThrowGrenade = 4;
    public const int EFF_MissileBoom = 5;
    public const int EFF_bullet8_Fire = 6;
    public const int Eff_enemy_deadBoom = 7;
    public const int Eff_Boss_deadBoom = 8;

    private static EffManager instance;

    public static EffManager Instance()
    {
        return instance;
    }

    // 按上面的id排列的特效
    public GameObject[] eff;
    // 按PropType排列的道具
    public GameObject[] propItem;
    public GameObject money;
    public PlayerMissle missile;
    public EnemyStudyCreate enemyStudyCreate;

    private List<GameObject> props = new List<GameObject>();
    private List<PropType> propTypes = new List<PropType>();

    void Awake()
    {
        instance = this;
    }

    public GameObject addEff(int id, Vector3 pos, float time)
    {
        return show(eff[id], pos, time);
    }

    public void addEff_dir(int id, Vector3 pos, int dir, float time)
    {
        // dir becomes the x scale, so -1 mirrors the effect sideways and 1 leaves it as authored.
        addEff(id, pos, time).transform.localScale = new Vector3(dir, 1, 1);
    }

    GameObject show(GameObject prefab, Vector3 pos, float time)
    {
        GameObject obj = Instantiate(prefab, pos, Quaternion.identity);
        obj.SetActive(true);
        Destroy(obj, time);
        return obj;
    }

    public void remove(Transform t, float delay = 0)
    {
        Destroy(t.gameObject, delay);
    }

    public void addMissile()
    {
        PlayerMissle m = Instantiate(missile);
        m.gameObject.SetActive(true);
        m.init();
    }

    public void addEnemyStudy(Vector3 pos, int type = 0)
    {
        EnemyStudyCreate c = Instantiate(enemyStudyCreate, pos, Quaternion.identity);
        c.gameObject.SetActive(true);
        c.init(type);
    }

    public void addPropItem(PropType type, Vector3 pos)
    {
        GameObject obj = Instantiate(propItem[(int)type], pos, Quaternion.identity);
        obj.SetActive(true);
        // props and propTypes grow together, so index i of each describes the same item.
        props.Add(obj);
        propTypes.Add(type);
    }

    public void addMoney(int gold, Vector3 pos, int count)
    {
        GameRunSetting.setAddMoney(gold);
        for (int i = 0; i < count; i++)
        {
            // Each coin appears 0 to 1 units up and -1 to 1 units sideways from pos, while the
            // gold is added only once, however many coins are shown.
            show(money, pos + Vector3.up * Random.Range(0f, 1f) + Vector3.right * Random.Range(-1f, 1f), 1f);
        }
    }

    // 玩家碰到道具就拾取
    void Update()
    {
        // The loop walks backwards so that RemoveAt cannot shift an unvisited item into the slot
        // just checked.
        for (int i = props.Count - 1; i >= 0; i--)
        {
            if (Vector3.Distance(props[i].transform.position, LevelControl.Instance.player.position) > 1.5f)
            {
                continue;
            }
            switch (propTypes[i])
            {
                case PropType.item_addHpBox:
                    GameData.itemData[ItemData.ID_Hp].num++;
                    break;
                case PropType.item_addGrenades:
                    GameData.itemData[ItemData.ID_Bomb].num++;
                    break;
                case PropType.item_addhp:
                    // item_addhp changes the player's hp directly through setHit_100(20), unlike
                    // the two kinds that are added to the stock.
                    LevelControl.Instance.playerObj.setHit_100(20);
                    break;
            }
            Music.Instance().playOtherSound(SoundName.Pickup);
            GameHUD.Instance.setItemNum();
            Destroy(props[i]);
            props.RemoveAt(i);
            propTypes.RemoveAt(i);
        }
    }
}
