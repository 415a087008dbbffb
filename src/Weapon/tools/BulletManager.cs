/*
 * Pools player bullets in one stack per bullet id, and BulletBuff objects in one shared stack.
 * addBullet reuses a pooled bullet of that id or instantiates its prefab under this object, then
 * places, activates and initializes it; remove later hides the bullet and pushes it onto its id's
 * stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 子弹池
public class BulletManager : MonoBehaviour
{
    private static BulletManager instance;

    public static BulletManager Instance()
    {
        return instance;
    }

    // 按子弹id排列的子弹预设
    public Playerbullet[] bullet;

    private Dictionary<int, Stack<Playerbullet>> pool = new Dictionary<int, Stack<Playerbullet>>();
    private Stack<BulletBuff> buffPool = new Stack<BulletBuff>();

    void Awake()
    {
        instance = this;
    }

    public void addBullet(int bulletID, Vector3 position, List<BulletBuff> bBuffs, int atk, float angle, float speed, BulletType type, bool isBaoJi, Transform firePoint)
    {
        Playerbullet b;
        if (pool.ContainsKey(bulletID) && pool[bulletID].Count > 0)
        {
            b = pool[bulletID].Pop();
        }
        else
        {
            b = Instantiate(bullet[bulletID], transform);
            // Only new copies are given an ID; pooled ones keep theirs, and removeLater uses it to
            // file the bullet back on the right stack.
            b.ID = bulletID;
        }
        b.transform.position = position;
        b.gameObject.SetActive(true);
        b.setInit(bBuffs, atk, angle, speed, type, isBaoJi, firePoint);
    }

    public BulletBuff getBulletBuff()
    {
        return buffPool.Count > 0 ? buffPool.Pop() : new BulletBuff();
    }

    public void removeBulletBuff(List<BulletBuff> bBuffs)
    {
        for (int i = 0; i < bBuffs.Count; i++)
        {
            buffPool.Push(bBuffs[i]);
        }
        // The list is emptied so the caller cannot keep pointing at buffs that getBulletBuff may
        // hand out again.
        bBuffs.Clear();
    }

    public void remove(Transform t, float delay)
    {
        StartCoroutine(removeLater(t.GetComponent<Playerbullet>(), delay));
    }

    IEnumerator removeLater(Playerbullet b, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        // The activeSelf check keeps a bullet that is removed twice from entering its stack twice.
        if (b != null && b.gameObject.activeSelf)
        {
            b.gameObject.SetActive(false);
            if (!pool.ContainsKey(b.ID))
            {
                pool[b.ID] = new Stack<Playerbullet>();
            }
            pool[b.ID].Push(b);
        }
    }
}
