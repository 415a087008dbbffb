/*
 * Lazily built singleton that keeps deactivated enemies for reuse; EnemyPush hides the object and
 * adds it only if it is absent, so pushing one enemy twice leaves a single entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyPool
{
    private static EnemyPool instance;
    public static EnemyPool Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EnemyPool();
            }
            return instance;
        }
    }

    // 用过的敌人
    public List<GameObject> pool = new List<GameObject>();

    // 放回池子
    public void EnemyPush(GameObject enemy)
    {
        enemy.SetActive(false);
        if (!pool.Contains(enemy))
        {
            pool.Add(enemy);
        }
    }
}
