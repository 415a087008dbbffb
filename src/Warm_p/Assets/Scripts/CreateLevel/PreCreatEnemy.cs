/*
 * Loads enemy and boss stats from tab-separated text tables into EnemyInfo and BossInfo objects.
 * StrategyEnemy picks the loader: the teaching loader while GameData.guideProgress is below 107,
 * the trial loader in GameTryOnMap mode, and the common loader otherwise. BossStrategy always uses
 * CommonBoss. Each loader reads a named table with MyTools.loadTxt, splits it into rows with
 * MyTools.splitTxt, skips row 0 and parses columns 0 to 6. A malformed number makes int.Parse or
 * float.Parse throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// The fields map to table columns in order: name, id, attack distance, move speed, hp, attack and
/// attack speed.
/// </summary>
public class EnemyInfo
{
    public void Initialize(string name, int id, float attackDis, float moveSpeed, int hp, int attack, float attackSpeed)
    {
        this.name = name;
        this.id = id;
        this.attackDis = attackDis;
        this.moveSpeed = moveSpeed;
        this.hp = hp;
        this.attack = attack;
        this.attackSpeed = attackSpeed;
    }

    public string name;
    public int id;
    public float attackDis;
    public float moveSpeed;
    public int hp;
    public int attack;
    public float attackSpeed;
}
/// <summary>
/// Same layout as EnemyInfo except that attack is a float and the last column is an attack
/// interval.
/// </summary>
public class BossInfo
{
    public void Initialize(string name, int id, float attackDis, float moveSpeed, int hp, float attack, float attackInterval)
    {
        this.name = name;
        this.id = id;
        this.attackDis = attackDis;
        this.moveSpeed = moveSpeed;
        this.hp = hp;
        this.attack = attack;
        this.attackInterval = attackInterval;
    }

    public string name;
    public int id;
    public float attackDis;
    public float moveSpeed;
    public int hp;
    public float attack;
    public float attackInterval;
}
public class LoadEnemy
{
    /// <summary>
    /// The base loader returns null; only the subclasses read a table.
    /// </summary>
    public virtual IDictionary<int, EnemyInfo> LoadEnemyFun()
    {
        return null;
    }
}
/// <summary>
/// 教学关读取小怪数据
/// </summary>
public class TeachingEnemy : LoadEnemy
{
    public override IDictionary<int, EnemyInfo> LoadEnemyFun()
    {
        // Every row after the header becomes one entry keyed by its row index minus one, so row 1
        // gets key 0, and column 1 is parsed directly as the id.
        string t = MyTools.loadTxt("EnemyStudy");
        string[] s = MyTools.splitTxt(t);

        IDictionary<int, EnemyInfo> dic = new Dictionary<int, EnemyInfo>();

        for (int i = 1; i < s.Length; i++)
        {
            string[] el = s[i].Split('\t');
            EnemyInfo einfo = new EnemyInfo();
            einfo.Initialize(el[0], int.Parse(el[1]), float.Parse(el[2]), float.Parse(el[3]), int.Parse(el[4]), int.Parse(el[5]), float.Parse(el[6]));
            dic.Add(i - 1, einfo);
        }

        return dic;
    }
}

/// <summary>
/// 试用关读取小怪数据
/// </summary>
public class TrialEnemy : LoadEnemy
{ 
    public override IDictionary<int, EnemyInfo> LoadEnemyFun()
    {

        // The table is read in 15 blocks of three rows, with key i covering rows 3i+1 to 3i+3 (key
        // 2 reads rows 7 to 9). Column 1 has the form id_map, and the first row whose map equals
        // getTryOnMapID()+1 fills key i; a block with no match leaves its key absent. The table
        // must have at least 46 rows.
        string t = MyTools.loadTxt("EnemyTry");
        string[] s = MyTools.splitTxt(t);

        IDictionary<int, EnemyInfo> dic = new Dictionary<int, EnemyInfo>();

       for(int i =0; i< 15; i++)
        {
            if(i == 0)
            {
                for (int j = 1; j <= 3; j++)
                {
                    string[] sj = s[j].Split('\t');

                    string[] stry = sj[1].Split('_');

                    if (int.Parse(stry[1]) == (GameRunSetting.getTryOnMapID()+1))//先找到属于当前试用关的敌人属性
                    {
                        EnemyInfo einfo = new EnemyInfo();
                        einfo.Initialize(sj[0], int.Parse(stry[0]), float.Parse(sj[2]), float.Parse(sj[3]), int.Parse(sj[4]), int.Parse(sj[5]), float.Parse(sj[6]));

                        Debug.Log("读取的敌人id为==================="+ einfo.id);

                        dic.Add(i, einfo);

                        break;
                    }
                }
            }
            else
            {
                for(int k = 3*i+1; k <= 3*(i+1); k++)
                {
                    string[] sk = s[k].Split('\t');

                    string[] stry = sk[1].Split('_');
                    if (int.Parse(stry[1]) == (GameRunSetting.getTryOnMapID() + 1))//先找到属于当前试用关的敌人属性
                    {
                        EnemyInfo einfo = new EnemyInfo();
                        einfo.Initialize(sk[0], int.Parse(stry[0]), float.Parse(sk[2]), float.Parse(sk[3]), int.Parse(sk[4]), int.Parse(sk[5]), float.Parse(sk[6]));

                        dic.Add(i, einfo);

                        Debug.LogFormat("第{0}行读取的敌人attack为==================={1}", k , einfo.attack);

                        break;
                    }
                }
            }
        }
        return dic;
    }
}

/// <summary>
/// 普通关读取小怪数据
/// </summary>
public class CommonEnemy : LoadEnemy
{
    public override IDictionary<int, EnemyInfo> LoadEnemyFun()
    {
        // The table is read in 15 blocks of 48 rows, with key i covering rows 48i+1 to 48i+48.
        // Column 1 has the form id_chapter_level, matched against guanID/12 and guanID%12 (guanID
        // 27 gives chapter 2, level 3). Only the first match per block is kept, and a block with
        // no match leaves its key absent.
        string t = MyTools.loadTxt("EnemySmall");
        string[] s = MyTools.splitTxt(t);

        IDictionary<int, EnemyInfo> dic = new Dictionary<int, EnemyInfo>();

        Debug.Log(s.Length + "EnemyTxt的数组长度");

        for (int i = 0; i < 15; i++)
        {
            if (i == 0)
            {
                for (int j = 1; j <= 48; j++)
                {
                    string[] sj = s[j].Split('\t');

                    string[] stry = sj[1].Split('_');

                    if (int.Parse(stry[1]) == GameData.guanID/12 && int.Parse(stry[2]) == GameData.guanID-GameData.guanID/12*12)//先找到属于当前关卡章节的敌人属性
                    {
                        EnemyInfo einfo = new EnemyInfo();
                        einfo.Initialize(sj[0], int.Parse(stry[0]), float.Parse(sj[2]), float.Parse(sj[3]), int.Parse(sj[4]), int.Parse(sj[5]), float.Parse(sj[6]));

                        Debug.Log("读取的敌人1001atk为===================" + einfo.attack);

                        dic.Add(i, einfo);

                        break;
                    }
                   
                }
            }
            else
            {
                for (int k = 48 * i + 1; k <= 48 * (i + 1); k++)
                {
                    string[] sk = s[k].Split('\t');

                    string[] stry = sk[1].Split('_');
                    if (int.Parse(stry[1]) == GameData.guanID / 12 && int.Parse(stry[2]) == GameData.guanID - GameData.guanID / 12 * 12)//先找到属于当前关卡章节的敌人属性
                    {
                        EnemyInfo einfo = new EnemyInfo();
                        einfo.Initialize(sk[0], int.Parse(stry[0]), float.Parse(sk[2]), float.Parse(sk[3]), int.Parse(sk[4]), int.Parse(sk[5]), float.Parse(sk[6]));
                       
                       dic.Add(i, einfo);

                        Debug.LogFormat("第{0}行读取的敌人attack为==================={1}", k, einfo.attack);

                        break;
                    }
                }
            }
        }
        return dic;
    }
}



//读取BOSS数据
public class LoadBoss
{
    public virtual BossInfo[] LoadBossInfo()
    {
        return null;
    }
}

//读取普通关boss的数据
public class CommonBoss : LoadBoss
{
    public override BossInfo[] LoadBossInfo()
    {
        string t = MyTools.loadTxt("BOSS");
        string[] s = MyTools.splitTxt(t);

        // One slot per data row; a table with only a header gives an empty array.
        BossInfo[] infoList = new BossInfo[s.Length - 1];

        for (int i = 1; i < s.Length; i++)
        {
            string[] el = s[i].Split('\t');
            BossInfo einfo = new BossInfo();
            einfo.Initialize(el[0], int.Parse(el[1]), float.Parse(el[2]), float.Parse(el[3]), int.Parse(el[4]), float.Parse(el[5]), float.Parse(el[6]));
            infoList[i - 1] = einfo;
        }

        return infoList;
    }
}



public class StrategyEnemy
{
    public LoadEnemy Strategy()
    {
        LoadEnemy loadEnemy = null;
        // The guide check comes first, so trial mode still gets the teaching data while
        // guideProgress is below 107.
        if(GameData.guideProgress<107)
        {
            loadEnemy = new TeachingEnemy();
            Debug.Log("读取教学关敌人信息");
        } else if(GameRunSetting.getGameMode() == GameMode.GameTryOnMap)
        {
            loadEnemy = new TrialEnemy();
            Debug.Log("读取试用关敌人信息");
        }else
        {
            loadEnemy = new CommonEnemy();
            Debug.Log("读取普通关敌人信息");
        }

        return loadEnemy;
    }

    //读取boss信息的策略
    public BossInfo[] BossStrategy()
    {
        LoadBoss loadBoss = new CommonBoss();
        return loadBoss.LoadBossInfo();
    }
}
