/*
 * Pairs a bullet effect with a trigger chance; GunBuffNomal wraps the shared normal effect at
 * chance 1.
 */
using UnityEngine;

/**
 * 枪械效果
 */
public class GunBuff {
    public static GunBuff GunBuffNomal = new GunBuff().init(BulletBuff.normalBuff, 1);
    public BulletBuff bBuff;//枪械子弹效果
    public float random;//触发概率

    //初始化函数
    public GunBuff init(BulletBuff bBuff, float random) {
        this.bBuff = bBuff;
        this.random = random;
        return this;
    }
}
