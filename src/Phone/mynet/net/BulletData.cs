/*
 * Loads the gun, temporary-skill, knife and attack tables from text resources into static lists
 * that the rest of the game reads by index. MyTools splits each table into rows and row 0 is
 * skipped; every other row is split on tabs and parsed, so row i lands at list index i-1.
 * BulletMaker uses that index as its gunID and treats each column of an attack row as a level.
 * Buff cells hold entries separated by ';', each made of four comma-separated numbers, then '>',
 * then a trigger chance, with -1 meaning no buff. load appends without clearing, so a second call
 * duplicates every entry.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 子弹数据资料类
 */

public class BulletData {
    public static List<GunMakerBaseData> gunMaker = new List<GunMakerBaseData>();
    public static List<GunMakerBaseData> liaoJiMaker = new List<GunMakerBaseData>();
    public static List<KnifeBaseBuff> knifeBuff = new List<KnifeBaseBuff>();
    /**武器攻击力设置*/
    public static List<float[]> gunATK = new List<float[]>();
    /**临机技能攻击力设置*/
    public static List<float[]> liaojiATK = new List<float[]>();

    /**加载枪械设置*/
    public static void load() {
        string[] gunIDs = MyTools.splitTxt(MyTools.loadTxt("gunMakers"));
        for (int i = 1; i < gunIDs.Length; i++) {
            gunMaker.Add(getData(gunIDs[i]));
        }
        string[] ljIDs = MyTools.splitTxt(MyTools.loadTxt("liaoJiMaker"));
        for (int i = 1; i < ljIDs.Length; i++) {
            liaoJiMaker.Add(getData(ljIDs[i]));
        }
        string[] knifeIDs = MyTools.splitTxt(MyTools.loadTxt("knifeMaker"));
        for (int i = 1; i < knifeIDs.Length; i++) {
            knifeBuff.Add(getKnifeBuff(knifeIDs[i]));
        }

        string[] gunAtks = MyTools.splitTxt(MyTools.loadTxt("gunAtks"));
        for (int i = 1; i < gunAtks.Length; i++) {
            gunATK.Add(getATKS(gunAtks[i]));
        }
        string[] ljAtks = MyTools.splitTxt(MyTools.loadTxt("liaoJiAtks"));
        for (int i = 1; i < ljAtks.Length; i++) {
            liaojiATK.Add(getATKS(ljAtks[i]));
        }
    }


    /// <summary>
    /// Every tab-separated column becomes one float, so a row yields one value per column; a
    /// non-numeric cell makes float.Parse throw.
    /// </summary>
    private static float[] getATKS(string data) {
        string[] strATK = data.Trim().Split('\t');
        float[] floats = new float[strATK.Length];
        for (int i = 0; i < floats.Length; i++) {
            floats[i] = float.Parse(strATK[i]);
        }
        return floats;
    }

    /**加载枪械数据*/
    private static GunMakerBaseData getData(string data) {
        GunMakerBaseData gunData = new GunMakerBaseData();
        // Column 0 is not read for guns; columns 1 through 12 are required, and a shorter row
        // throws IndexOutOfRangeException.
        string[] fields = data.Trim().Split('\t');
        gunData.iconID = int.Parse(fields[1]);//设置图标ID
        gunData.atk = int.Parse(fields[2]);//设置基础攻击力
        gunData.atkLvAdd = float.Parse(fields[3]);//设置等级加成攻击力
        gunData.time_fire = float.Parse(fields[4]);//设置连发时间
        gunData.speed = float.Parse(fields[5]);//设置子弹速度
        gunData.gunType = int.Parse(fields[6]);//设置子弹样式
        gunData.onceFireNum = int.Parse(fields[7]);//每次开枪的颗数
        gunData.time_onceFireOver = float.Parse(fields[8]);//开枪动画时间
        gunData.range_onceFirefire = float.Parse(fields[9]);//开枪角度差
        // The cell is compared with "-1" exactly; anything else is parsed as buff entries.
        if (!(fields[10].Equals("-1"))) {
            string[] gbuff = fields[10].Trim().Split(';');
            for (int i = 0; i < gbuff.Length; i++) {
                gunData.gunBuff.Add(getGunBuff(gbuff[i]));
            }
        } else {
            // The shared static GunBuffNomal is added rather than a new object, so every gun
            // without buffs holds the same instance.
            gunData.gunBuff.Add(GunBuff.GunBuffNomal);
        }
        gunData.range_BaoJi = int.Parse(fields[11]);
        gunData.reloadTime = float.Parse(fields[12]);


        return gunData;
    }

    /**
     * 加载刀数据
     */
    private static KnifeBaseBuff getKnifeBuff(string data) {
        KnifeBaseBuff kf = new KnifeBaseBuff();
        string[] fields = data.Trim().Split('\t');
        // Unlike guns, knives read their id from column 0 and their buff cell from column 1.
        kf.id = int.Parse(fields[0]);
        if (!(fields[1].Equals("-1"))) {
            string[] gbuff = fields[1].Trim().Split(';');
            for (int i = 0; i < gbuff.Length; i++) {
                kf.gunBuff.Add(getGunBuff(gbuff[i]));
            }
        } else {
            kf.gunBuff.Add(GunBuff.GunBuffNomal);
        }
        return kf;
    }

    /**加载枪械buff*/
    private static GunBuff getGunBuff(string data) {
        GunBuff buff = new GunBuff();
        //获取枪械效果
        string[] buffAndChance = data.Trim().Split('>');
        buff.bBuff = new BulletBuff();
        string[] buffFields = buffAndChance[0].Trim().Split(',');
        // The type number is parsed as an int and mapped, while the other three numbers are
        // floats.
        buff.bBuff.init(getBType(int.Parse(buffFields[0])), float.Parse(buffFields[1]), float.Parse(buffFields[2]), float.Parse(buffFields[3]));

        buff.random = float.Parse(buffAndChance[1]);//设置概率
        return buff;
    }

    /**
     * 子弹类型
     */
    private static BulletType getBType(int value)
    {
        // Numbers outside 0 to 14, including 15 and 16 which BulletType also defines, fall back to
        // normal.
        BulletType type = BulletType.normal;
        switch (value)
        {
            case 0:
                type = BulletType.normal;
                break;
            case 1:
                type = BulletType.beatback;
                break;
            case 2:
                type = BulletType.ice;
                break;
            case 3:
                type = BulletType.fire;
                break;
            case 4:
                type = BulletType.kill;
                break;
            case 5:
                type = BulletType.doubleatk;
                break;
            case 6:
                type = BulletType.suckblood;
                break;
            case 7:
                type = BulletType.penetrate;
                break;
            case 8:
                type = BulletType.bomb;
                break;
            case 9:
                type = BulletType.lockon;
                break;
            case 10:
                type = BulletType.split;
                break;
            case 11:
                type = BulletType.toxin;
                break;
            case 12:
                type = BulletType.laser;
                break;
            case 13:
                type = BulletType.addAtk;
                break;
            case 14:
                type = BulletType.addHp;
                break;
        }
        return type;
    }

}

/**
 * 刀数据
 */
public class KnifeBaseBuff {

    public int id;//刀id
    /// <summary>
    /// Knives reuse GunBuff entries, filled by getKnifeBuff.
    /// </summary>
    public List<GunBuff> gunBuff = new List<GunBuff>();//刀效果
}

/**
 * 武器生产类
 */
public class GunMakerBaseData {
    public int iconID;//图标ID
    public int atk;//基础攻击力
    public float atkLvAdd;//等级攻击力成长
    public float time_fire;//连续开火的间隔时间
    public float speed;//子弹飞行速度
    public int gunType;//子弹图样
    public int onceFireNum;//一次开火的颗数
    public float time_onceFireOver;//一次开火的结束时间 0代表一起射击
    public float range_onceFirefire;//一次开火子弹间角度差
    public List<GunBuff> gunBuff = new List<GunBuff>();//枪效果
    /// <summary>
    /// A percent chance, compared against Random.Range(0, 100) in BulletMaker.
    /// </summary>
    public int range_BaoJi;//暴击概率
    public float reloadTime;//换弹时间
}
