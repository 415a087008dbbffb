/*
 * Publishes itself as Instance in Awake and loads the level's enemy stats, gold drop and GoodsDrop
 * table there. It then replaces HeroLevel's default of 1 with GameData.heroLevelNum; the kill
 * counters start at 0, and nothing here changes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyControl : MonoBehaviour
{
    public static EnemyControl Instance;

    // 当前关卡的小怪属性
    public IDictionary<int, EnemyInfo> enemyInfo_idiction;
    // 当前关卡的金币掉落
    public GoldDrop goldDrop;
    // 物品掉落
    public List<GoodsDrop> goodsDrop;
    // 精英关血量加成
    public float HeroLevel = 1;
    // 战力加成
    public float PowerAddition = 1;
    // 本关杀敌数
    public int everyLevelNum;
    // 近战杀敌数
    public int swordKillNum;

    void Awake()
    {
        Instance = this;
        enemyInfo_idiction = new StrategyEnemy().Strategy().LoadEnemyFun();
        goldDrop = new StrategyGold().Strategy().LoadGoldFun();
        goodsDrop = GoodsDrop.load("GoodsDrop");
        HeroLevel = GameData.heroLevelNum;
    }
}
