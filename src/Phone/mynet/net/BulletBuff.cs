using UnityEngine;

/**
 * 子弹类型
 */
public enum BulletType {
    /// <summary>
    /// These numbers match the codes BulletData.getBType reads. That parser yields only 0 to 14,
    /// never none or obusier.
    /// </summary>
    normal = 0,//正常
    beatback = 1,//击退
    ice = 2,//冰冻
    fire = 3,//燃烧
    kill = 4,//击杀
    doubleatk = 5,//双倍伤害
    suckblood = 6,//吸血
    penetrate = 7,//穿透
    bomb = 8,//爆炸
    lockon = 9,//锁定
    split = 10,//分裂
    toxin = 11,//毒素
    laser = 12,//激光
    addAtk = 13, //攻击力增加
    addHp = 14, //增加血量
    none = 15,//无
    obusier = 16//抛物线
}

/**
 * 子弹BUff类
 */
public class BulletBuff {
    public BulletType type;
    public float value;
    public float time;
    public float timeCount;

    /// <summary>
    /// This is shared by every gun without buffs through GunBuff.GunBuffNomal, so changing its
    /// fields affects all of them.
    /// </summary>
    public static BulletBuff normalBuff = new BulletBuff().init(BulletType.normal, 0, 0, 0);

    /**初始化函数 */

    public BulletBuff init(BulletType type, float value, float time, float timeCount) {
        this.type = type;
        this.value = value;
        this.time = time;
        this.timeCount = timeCount;
        return this;
    }
}
