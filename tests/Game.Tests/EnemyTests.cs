/*
 * Runs the small enemies of the game's levels frame by frame through Play.run and checks, from the
 * player's side, how they walk, aim, strike, react to bullet buffs, die, drop loot, go back to the
 * pool and read their stats from the tables. The helpers work together: alone picks one enemy and
 * places the player, untilHit waits on the player's hit counter, and settle reads the HP the
 * player lost from the HUD bar and then heals. They read LevelControl.Instance and
 * GameHUD.Instance, so each test enters a level before it calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests
{
    // The level's enemies, those put away too.
    static EnemySmall[] enemies => Engine.allObjects().Select(g => g.GetComponent<EnemySmall>()).Where(e => e != null).ToArray();

    // The enemy of that id alone in the level (the others put away), the player dx to its left on the floor.
    static EnemySmall alone(int id, float dx)
    {
        // The truth test on other skips enemies already destroyed, so that only the chosen enemy
        // is left active and able to hit the player.
        foreach (EnemySmall other in enemies) if (other) other.gameObject.SetActive(false);
        // First throws when the level holds no enemy with that id, which fails the test at once.
        EnemySmall e = enemies.First(x => x.id == id);
        e.gameObject.SetActive(true);
        // The player is placed dx to the left of the enemy, or to its right when dx is negative,
        // on the floor at y and z 0. For example, an enemy at x 20 with dx 12 puts the player at x
        // 8.
        LevelControl.Instance.player.position = new Vector3(e.transform.position.x - dx, 0, 0);
        return e;
    }

    static int hits => GameRunSetting.getPlayerHit();
    /// <summary>
    /// The missing part of the bar times the HP of the first skin gives the HP lost. For example, a
    /// fill of 0.9 with an HP of 500 rounds to 50.
    /// </summary>
    static int hpLost => (int)Math.Round((1 - GameHUD.Instance.hp.fillAmount) * GameData.pifuData[0].getHP(0));

    // Runs frames until the player is hit (or seconds pass), noting what was seen on the way.
    static bool untilHit(float seconds, Func<bool> seen, out bool wasSeen)
    {
        int before = hits;
        wasSeen = false;
        // The loop ends at the first change in the hit count, so at most one burst of hits is
        // counted per call. At 0.05 s a step, 6 seconds is at most 120 steps.
        for (float t = 0; t < seconds && hits == before; t += 0.05f)
        {
            Play.run("wait 0.05");
            // The OR keeps wasSeen true once any single step has seen the weapon, even if it is
            // gone by the time of the hit.
            wasSeen |= seen();
        }
        return hits > before;
    }

    // Puts the enemy away, clears what it threw, lets the HP bar settle and heals the player.
    static int settle(EnemySmall e)
    {
        // The enemy may already have destroyed itself (the diving 1006), and settle(null) is used
        // when there is no enemy at all.
        if (e) e.gameObject.SetActive(false);
        // Shells and bombs still in flight are destroyed so that they cannot hit during the wait
        // and add to the HP counted as lost.
        foreach (var p in Object.FindObjectsOfType<EnemySmallBuffet>()) Object.Destroy(p.gameObject);
        foreach (var p in Object.FindObjectsOfType<SmallBomb>()) Object.Destroy(p.gameObject);
        Play.run("wait 0.5");
        int lost = hpLost;
        // A positive setHit restores HP; the burning hit below is given as negative. The wait that
        // follows lets the bar fill again before the next measure.
        LevelControl.Instance.playerObj.setHit(1000);
        Play.run("wait 0.5");
        return lost;
    }

    [Fact]
    public void an_enemy_patrols_turns_to_the_player_and_attacks_by_its_id()
    {
        Play.enterLevel(0);
        EnemySmall e = alone(1001, 12);
        float start = e.transform.position.x;
        var xs = new List<float>();
        var states = new HashSet<EnemySmall.EnemyState>();
        // 120 steps of 0.05 s watch the enemy for 6 seconds, with the player 12 units away and out
        // of its reach.
        for (int i = 0; i < 120; i++)
        {
            Play.run("wait 0.05");
            xs.Add(e.transform.position.x);
            states.Add(e.enemyState);
        }
        Assert.Contains(EnemySmall.EnemyState.Patrol, states);
        Assert.True(xs.Max() - xs.Min() > 1);
        Assert.All(xs, x => Assert.InRange(x, start - 3.2f, start + 3.2f)); // within its patrol range
        Assert.Equal(0, hits);

        // near, it turns to the player, walks up and strikes with its attack box, from either side
        foreach (float dx in new[] { 4f, -4f })
        {
            LevelControl.Instance.player.position = e.transform.position - new Vector3(dx, 0, 0);
            Assert.True(untilHit(6, () => false, out _));
            // A yaw of 270 faces the player on the left and 90 faces the player on the right,
            // compared to one decimal place.
            Assert.Equal(dx > 0 ? 270 : 90, e.transform.eulerAngles.y, 1);
            Assert.Equal(EnemySmall.EnemyState.Attack, e.enemyState);
            // A single strike costs the player exactly the enemy's attack. The enemy is turned on
            // again afterwards, since settle put it away.
            Assert.Equal((int)e.attack, settle(e));
            e.gameObject.SetActive(true);
        }

        // each id by its own weapon: a charge, shells, a claw, a lobbed ball, the tank's shell, rolling bombs
        var weapons = new Dictionary<int, Func<EnemySmall, bool>>
        {
            [1003] = x => x.transform.Find("AtkBox").gameObject.activeSelf,
            [1008] = x => Object.FindObjectsOfType<EnemySmallBuffet>().Any(),
            [1009] = x => x.anim.IsPlaying("attack01"),
            [1011] = x => x.bullet.activeSelf,
            [1012] = x => Object.FindObjectsOfType<EnemySmallBuffet>().Any(b => b.enemy == x),
            [1015] = x => Object.FindObjectsOfType<SmallBomb>().Any(),
        };
        foreach (var w in weapons)
        {
            e = alone(w.Key, 5);
            int before = hits;
            // Each id's weapon test is polled at every step, so a weapon that shows for only part
            // of the approach still counts as seen.
            Assert.True(untilHit(8, () => w.Value(e), out bool seen), "no hit from " + w.Key);
            Assert.True(seen, "no weapon from " + w.Key);
            // Each hit costs one attack. For example, 2 hits from an attack of 15 give 30 lost.
            Assert.Equal((hits - before) * (int)e.attack, settle(e));
        }
        Assert.False(enemies.First(x => x.id == 1011).bullet.activeSelf); // the ball is put away, ready to be thrown again
        Play.noErrors();
    }

    [Fact]
    public void hits_knock_back_freeze_double_and_kill()
    {
        LevelControl lc = Play.enterLevel(0);
        EnemySmall e = alone(1001, 12);
        // Half a second lets the newly placed enemy start its own frames before it is hit.
        Play.run("wait 0.5");
        Material body = e.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material;
        BulletBuff buff(BulletType t, float value, float time) => new BulletBuff().init(t, value, time, 0);

        float x = e.transform.position.x;
        e.Hit(10, new List<BulletBuff> { buff(BulletType.beatback, 6, 0) });
        // The knockback moves the enemy 6 units a second for one frame towards +x, away from a
        // player on its left. It also stops the enemy until 0.6 s have passed.
        Assert.Equal(x + 6 * Time.deltaTime, e.transform.position.x, 3); // away from the player
        Assert.Equal(0, e.moveSpeed);
        Play.run("wait 0.6");
        Assert.Equal(e.maxMoveSpeed, e.moveSpeed);

        e.Hit(10, new List<BulletBuff> { buff(BulletType.ice, 0, 1) });
        // Ice turns the body blue and halves both its walk speed and the speed of its attack clip.
        // After 1.2 s, past the buff's 1 s, all three are back.
        Assert.Equal((Color.blue, e.maxMoveSpeed / 2, 0.5f), (body.color, e.moveSpeed, e.anim["attack01"].speed));
        Play.run("wait 1.2");
        Assert.Equal((Color.white, e.maxMoveSpeed, 1f), (body.color, e.moveSpeed, e.anim["attack01"].speed));

        int hp = e.hp;
        e.Hit(10, new List<BulletBuff> { buff(BulletType.doubleatk, 0, 0) });
        // doubleatk turns a hit of 10 into 20, and the floating number shows 20 as well.
        Assert.Equal(hp - 20, e.hp);
        Assert.Contains("hitNum1(Clone): 20", Play.screen());

        e.Hit(1, new List<BulletBuff> { buff(BulletType.kill, 0, 0) });
        Assert.Equal(0, e.hp);
        Assert.Equal(EnemySmall.EnemyState.Death, e.enemyState);
        Assert.NotNull(lc.gameWorldCanvasTrans.Find("hitBisha(Clone)"));
        Play.noErrors();
    }

    [Fact]
    public void a_killed_enemy_counts_drops_gold_and_items_by_the_tables_and_goes_back_to_the_pool()
    {
        LevelControl lc = Play.enterLevel(0); // 1-1: kill 10
        EnemyControl ec = EnemyControl.Instance;
        // The drop chances are changed on the live tables, so this kill is sure to drop gold.
        ec.goldDrop.probability = 100;
        ec.goodsDrop.ForEach(g => g.probability = 1);
        EnemySmall e = alone(1001, 8);
        // The attack button is held for 2 seconds, which is enough for the player's gun to kill
        // the enemy.
        Play.run("wait 1", "button Att down", "wait 2", "button Att up", "wait 1");
        Assert.Equal(EnemySmall.EnemyState.AlreadyDeath, e.enemyState);
        Assert.DoesNotContain(LevelControl.enemyList, t => t == e.centre);
        Assert.Equal((1, 0, 1), (ec.everyLevelNum, ec.swordKillNum, GameRunSetting.getKillEnemy()));
        // The kill objective of 1-1 goes down from 10 to 9, and the HUD text shows the same 9.
        Assert.Equal(9, lc.killEnmeyNumMax);
        Assert.Contains("还需消灭怪物<color=#0cff00ff>9</color>只", Play.screen());
        int money = GameRunSetting.getMoney();
        // The gold must be a whole number of units, from minNum to maxNum of them. For example,
        // with a unitPrice of 5 and from 2 to 4 units, it is 10, 15 or 20.
        Assert.True(money % ec.goldDrop.unitPrice == 0 && money >= ec.goldDrop.minNum * ec.goldDrop.unitPrice && money <= ec.goldDrop.maxNum * ec.goldDrop.unitPrice);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "propItem0(Clone)"); // 医疗包 for 1001, not 手雷 or 血瓶

        // Within 2.5 s more, the dead enemy is back in the pool, inactive, at the origin and with
        // its full HP.
        Play.run("wait 2.5");
        Assert.Contains(e.gameObject, EnemyPool.Instance.pool);
        Assert.False(e.gameObject.activeSelf);
        Assert.Equal((Vector3.zero, e.maxHp), (e.transform.position, e.hp));

        // a knife kill counts as one; the 1012's drop is 血瓶; 手雷 (1008, 1011) only once the tutorial is over
        e = alone(1012, 3);
        // A hit of type Sword counts towards swordKillNum as well as towards the level's kills.
        e.Hit(e.hp, null, EnemyHitType.Sword);
        Play.run("wait 1.2");
        Assert.Equal((2, 1, 8), (ec.everyLevelNum, ec.swordKillNum, lc.killEnmeyNumMax));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "propItem2(Clone)");
        foreach (int guide in new[] { 106, 112 })
        {
            GameData.guideProgress = guide;
            e = alone(guide < 107 ? 1008 : 1011, 3);
            e.Hit(e.hp);
            Play.run("wait 1.2");
            // At guide 106 the 1008 leaves no propItem1. At 112 the 1011 leaves exactly one.
            Assert.Equal(guide < 107 ? 0 : 1, Object.FindObjectsOfType<Transform>().Count(t => t.name == "propItem1(Clone)"));
        }
        Play.noErrors();

        // 1-4, the wanted mode: one wanted enemy in each section, each kill counts towards the objective
        lc = Play.enterLevel(3);
        // The wanted enemies are sorted by x, so wanted[0] is the one in the first section.
        EnemySmall[] wanted = enemies.Where(x => x.isWanted).OrderBy(x => x.transform.position.x).ToArray();
        Assert.Equal(new[] { 12f, 40, 57 }, wanted.Select(x => x.transform.position.x));
        Assert.True(wanted[0].canvas.transform.Find("Wanted").gameObject.activeSelf);
        wanted[0].Hit(wanted[0].hp);
        Play.run("wait 1.2");
        Assert.Equal(1, lc.mapCollect);
        Play.noErrors();
    }

    [Fact]
    public void the_flyers_and_the_bombers_bombs_hurt_the_player()
    {
        Play.enterLevel(0);
        EnemySmall e = alone(1006, 3); // dives at the player and bursts on the floor
        int attack = (int)e.attack;
        Assert.True(untilHit(3, () => false, out _));
        Play.run("wait 2");
        // The diver has destroyed itself by now, so it tests as null through the Unity operator.
        Assert.False(e);
        Assert.Equal(attack, settle(e));

        e = alone(1007, 4); // flies along through the player
        Assert.True(untilHit(3, () => false, out _));
        Assert.Equal((int)e.attack, settle(e));

        e = alone(1013, 4); // flies over the player and drops bombs
        Assert.True(untilHit(6, () => Object.FindObjectsOfType<EnemyAtkBox>().Any(b => b.name == "zhaDanFly(Clone)"), out bool bomb));
        Assert.True(bomb);
        // The bomber's hit lands with it within half a unit of the player's x.
        Assert.Equal(0, Mathf.Abs(e.transform.position.x - LevelControl.Instance.player.position.x), 0.5f);
        Play.run("wait 0.1");
        // A tenth of a second later the bomb is gone and has left its burst effect behind.
        Assert.DoesNotContain(Object.FindObjectsOfType<EnemyAtkBox>(), b => b.name == "zhaDanFly(Clone)");
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "BulletEffect1007(Clone)");
        Assert.Equal((int)e.attack, settle(e));

        LevelControl.Instance.playerObj.setHit(-10, 1, new[] { new BulletBuff().init(BulletType.fire, 20, 3, 0) }); // a burning hit: 20 a second for 3 s
        Play.run("wait 5");
        // 10 from the direct hit plus 20 a second for 3 seconds gives 70. No enemy is left to put
        // away, hence null.
        Assert.Equal(10 + 3 * 20, settle(null));
        Play.noErrors();

        Play.enterLevel(0);
        e = alone(1006, 0); // dives straight down onto the player and bursts on it
        attack = (int)e.attack;
        Assert.True(untilHit(3, () => false, out _));
        Play.run("wait 1");
        // With dx 0 the diver's strike and its burst each land once, so twice its attack is lost.
        Assert.Equal(2 * attack, settle(e)); // its strike and its burst, once each
        Play.noErrors();
    }

    [Fact]
    public void each_slot_reads_its_row_for_the_level_the_elite_tutorial_and_try_on_levels()
    {
        Play.enterLevel(13);
        EnemyControl ec = EnemyControl.Instance;
        // Slots 0 to 14 hold the ids 1001 to 1015 in order.
        Assert.Equal(Enumerable.Range(1001, 15), Enumerable.Range(0, 15).Select(s => ec.enemyInfo_idiction[s].id));
        EnemySmall tank = enemies.First(x => x.id == 1012);
        Assert.Equal(("坦克", 1275, 62f, 1f), (tank.name, tank.hp, tank.attack, tank.moveSpeed)); // 1012_1_1
        Assert.Equal((50, 15), (ec.goldDrop.probability, ec.goldDrop.unitPrice));
        Assert.Equal(new[] { 1012, 1013, 1015 }, ec.goodsDrop.Single(g => g.name == "血瓶").idArray);

        Play.enterLevel(13, () => GameData.guanType = 1);
        // 1275 times 1.5 is 1912.5, kept as 1912.
        Assert.Equal(1912, enemies.First(x => x.id == 1012).hp); // elite: times 1.5

        Play.enterLevel(0, () => GameData.guideProgress = 106); // the tutorial's enemies and gold until the guide ends
        Assert.Equal((150, 15f), (enemies.First(x => x.id == 1012).hp, enemies.First(x => x.id == 1012).attack));
        Assert.Equal((100, 5), (EnemyControl.Instance.goldDrop.probability, EnemyControl.Instance.goldDrop.unitPrice));

        // The try-on level is set up by hand, in this order, instead of through enterLevel: the
        // guide is done, the level data and run settings are set, and then Level005 is loaded.
        Play.start();
        GameData.guideProgress = 112;
        LevelControl.levelData = new LevelData { type = 4, mubiao = 999999999 };
        GameRunSetting.Reset();
        GameRunSetting.setGameMode(GameMode.GameTryOnMap, 4);
        GameRunSetting.setPlayer(0, 0, 0, 0, new[] { 0 });
        LoadLevel.loadLevel("Level005");
        Play.run("wait 2");
        Assert.Equal(900, Object.FindObjectsOfType<EnemySmall>().First(x => x.id == 1012).hp); // 1012_5
        Assert.Equal((5, 60, 10), (EnemyControl.Instance.goldDrop.chapter, EnemyControl.Instance.goldDrop.probability, EnemyControl.Instance.goldDrop.unitPrice));
        Play.noErrors();
    }
}
