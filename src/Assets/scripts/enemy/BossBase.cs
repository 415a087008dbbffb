/*
 * Boss of the current chapter, with stats from StrategyEnemy's list at GameData.zhangID. Update
 * waits while the level is paused or not open, and it moves the level's bossState from 0 to 1 to
 * start the fight. It then clones fireBall once every attackInterval seconds. Hit lowers hp and
 * updates the HUD bar; at zero it opens the win screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossBase : EnemyBase
{
    // 是否打中了玩家
    public bool isHit;

    /// <summary>
    /// 火球，每次攻击复制一个放出
    /// </summary>
    public GameObject fireBall;
    /// <summary>
    /// 攻击间隔
    /// </summary>
    private float attackInterval;
    /// <summary>
    /// 攻击计时器
    /// </summary>
    private float atkTimer;
    /// <summary>
    /// 是否开始战斗
    /// </summary>
    private bool isFight;

    public void Start()
    {
        Init();
    }

    /// <summary>
    /// 读取本章boss数据
    /// </summary>
    public void Init()
    {
        BossInfo bossInfo = new StrategyEnemy().BossStrategy()[GameData.zhangID];
        hp = bossInfo.hp;
        maxHp = bossInfo.hp;
        attack = bossInfo.attack;
        attackInterval = bossInfo.attackInterval;
        attackDis = bossInfo.attackDis;
        moveSpeed = bossInfo.moveSpeed;
        // The timer starts full, so the first fireball comes one whole interval after the fight
        // begins.
        atkTimer = attackInterval;
    }

    public void Update()
    {
        if (LevelControl.isPause || LevelControl.gameState != LevelState.Open || IsDeath())
        {
            return;
        }

        // 进场结束，开始战斗
        if (LevelControl.Instance.bossState == 0)
        {
            // Once bossState is 1, this step is skipped and isFight alone keeps the attacks going.
            LevelControl.Instance.bossState = 1;
            isFight = true;
        }

        if (!isFight)
        {
            return;
        }

        // 攻击
        atkTimer -= Time.deltaTime;
        if (atkTimer <= 0)
        {
            atkTimer = attackInterval;
            Attack();
        }
    }

    /// <summary>
    /// 放出火球：向上飞出屏幕，再落向玩家
    /// </summary>
    private void Attack()
    {
        // The template itself is untouched; each clone goes under the same parent and is switched
        // on.
        GameObject ball = Instantiate(fireBall, fireBall.transform.parent);
        ball.SetActive(true);
    }

    /// <summary>
    /// 玩家命中boss
    /// </summary>
    public override void Hit(int attack_out, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
    {
        if (IsDeath())
        {
            return;
        }

        hp -= attack_out;

        // 死亡，胜利
        if (hp <= 0)
        {
            // hp is pinned at 0, and the boss bar is closed on this hit rather than set.
            hp = 0;
            EffManager.Instance().addEff(EffManager.Eff_Boss_deadBoom, centre.position, 0.5f);
            GameHUD.Instance.closeBossHp();
            GameHUD.Instance.openWin((int)LevelWinType.HeroDead);
            return;
        }

        // 血条变化
        GameHUD.Instance.setBossHp((float)hp / maxHp);
    }
}
