using System.Linq;
using UnityEngine;
using Xunit;
using static InLevel;

/// <summary>A player's moves in a level.</summary>
public static class InLevel
{
    public static Vector3 at => LevelControl.Instance.player.position;
    public static float hp => GameHUD.Instance.hp.fillAmount;
    /// <summary>
    /// The trailing 0.3 s wait comes after the input is released, so callers read a settled state.
    /// </summary>
    public static void walk(double seconds, int dir = 1) => Play.run("axis Horizontal " + dir, "wait " + seconds, "axis Horizontal 0", "wait 0.3");
    public static void walkTo(float x)
    {
        int dir = x > at.x ? 1 : -1;
        Play.run("axis Horizontal " + dir);
        // Stops within 0.2 of x. The cap of 300 steps of 0.05 s (15 s) keeps an unreachable x from
        // hanging the test.
        for (int i = 0; i < 300 && (x - at.x) * dir > 0.2f; i++) Play.run("wait 0.05");
        Play.run("axis Horizontal 0", "wait 0.2");
    }
    public static void shootDown(EnemyBase e)
    {
        Play.run("button Att down");
        // Fires for at most 100 x 0.1 s = 10 s. The 1.5 s wait after release lets the death play
        // out before the next step.
        for (int i = 0; i < 100 && !e.IsDeath(); i++) Play.run("wait 0.1");
        Play.run("button Att up", "wait 1.5");
    }
    public static void jump() => Play.run("key Space down", "key Space up");
    /// <summary>
    /// Deactivates every enemy so only the map pieces change the player's HP.
    /// </summary>
    public static void noEnemies() { foreach (EnemyBase e in Object.FindObjectsOfType<EnemyBase>()) e.gameObject.SetActive(false); }
    public static void shoot(double seconds) => Play.run("button Att down", "wait " + seconds, "button Att up", "wait 0.3");
}

public class MapPieceTests
{
    [Fact]
    public void mines_and_tnt_hurt_what_is_near_and_spikes_hurt_while_touched()
    {
        Play.enterLevel(2);
        noEnemies();
        LevelTests.Target near = LevelTests.target(6.5f), far = LevelTests.target(9);
        walk(0.5, -1); // the mine at x -4 goes off 0.3 s after the player comes within 2 of it: 30% of the player's HP
        Play.run("wait 0.3");
        // 1 - 0.3 = 0.7, to two decimals.
        Assert.Equal(0.7f, hp, 2);

        walk(1.5); // up to the TNT at x 5, and shoot it: 30% off the player and the enemy beside it, nothing off the one further
        shoot(0.1);
        // 0.7 - 0.3 = 0.4.
        Assert.Equal(0.4f, hp, 2);
        // Integer maths, so 30% is truncated: a maxHp of 255 gives 76.
        Assert.Equal(near.maxHp * 3 / 10, near.hits.Single().atk);
        Assert.Empty(far.hits);

        walkTo(15); // past the enemies, slowed beside each, onto the spikes at x 15: 50 at once and every 0.6 s, none once off them
        // 0.4 - 0.3 = 0.1 off for the first touch. 50 is thus a tenth of the player's max HP here.
        Assert.Equal(0.3f, hp, 2);
        Play.run("wait 0.6");
        Assert.Equal(0.2f, hp, 2);
        walk(1);
        // Off the spikes, the next 1.5 s spans more than two 0.6 s ticks, yet HP must not move.
        float off = hp;
        Play.run("wait 1.5");
        Assert.Equal(off, hp);

        // A positive hit of 1000 refills HP.
        LevelControl.Instance.playerObj.setHit(1000); // healed; a mine that starts with the player already in the level hurts as much
        MapBoomControl late = new GameObject("mine").AddComponent<MapBoomControl>();
        late.effBoom = new GameObject("effBoom");
        // Placed on the player, so the player is already within range from the mine's first frame.
        late.transform.position = at;
        Play.run("wait 0.5");
        Assert.Equal(0.7f, hp, 2);
        Play.noErrors();
    }

    [Fact]
    public void crates_and_blocks_break_the_treasure_opens_the_free_pack_the_lift_carries_and_a_hole_offers_revive()
    {
        LevelControl lc = Play.enterLevel(4, () => GameData.kaiguan_6 = 1);
        noEnemies();
        GameRunSetting.setGameBuff(0, 100); // every bullet critical: twice the gun's attack
        // Indexed by gun 0 and the level of qiangxieBean 0.
        int atk = 2 * (int)BulletData.gunATK[0][GameBean.qiangxieBean[0].lv];

        // the lift rests at x -7 for its first 4 s, then goes to x -13 and back
        Transform lift = Object.FindObjectsOfType<LiftControl>().Single().transform;
        MapMuxiangControl crate = Object.FindObjectsOfType<MapMuxiangControl>().Single();
        BlockControl block = Object.FindObjectsOfType<BlockControl>().Single();
        Treasure treasure = Object.FindObjectsOfType<Treasure>().Single();
        walk(0.8, -1);
        Play.run("axis Horizontal -1");
        jump(); // onto it
        Play.run("wait 0.5", "axis Horizontal 0", "wait 0.5");
        // Standing on the lift parents the player to it. Jumping off clears the parent.
        Assert.Same(lift, lc.player.parent);
        float on = at.x - lift.position.x, from = lift.position.x;
        Play.run("wait 2");
        Assert.True(lift.position.x < from - 2);
        Assert.Equal(on, at.x - lift.position.x, 2); // carried
        Play.run("axis Horizontal 1");
        jump(); // off it
        Play.run("wait 0.5");
        Assert.Null(lc.player.parent);

        walk(2.5); // to the crate at x 4
        shoot(0.1);
        // A destroyed Unity object converts to false.
        Assert.False(crate);

        walk(2); // to the block at x 15, its HP from the Block table
        shoot(0.1);
        // One critical hit takes atk out of the block's table HP. For example, atk 40 against 400
        // leaves the slider at 0.9.
        Assert.Equal(1 - (float)atk / GameData.mBlock["level0_4"], block.hpSlider.value, 3);
        shoot(3);
        Assert.False(block);

        int gold = GameData.gold, diamond = GameData.diamond, packs = GameData.itemData[0].num;
        walk(1); // the treasure at x 17 opens the free pack and pauses the level
        Assert.True(Libao.libaoOpen && LevelControl.isPause);
        Assert.False(treasure);
        Play.run("click Libao.buyLibao8", "click Libao.closeLibao6", "wait 0.2");
        // The free pack gives 100 gold, 10 diamonds and one of item 0.
        Assert.Equal((gold + 100, diamond + 10, packs + 1), (GameData.gold, GameData.diamond, GameData.itemData[0].num));
        Assert.False(LevelControl.isPause);

        float y = at.y;
        walk(0.6); // into the hole at x 19: the run ends with the revive offer
        Assert.True(LevelControl.isInHoleDead && GameHUD.Instance.fuhuoPanel.activeSelf && LevelControl.isPause);
        Assert.True(at.y < y - 2);
        // Exactly the price, so the revive goes through and leaves 0.
        GameData.diamond = GameData.fuhuoPrice;
        Play.run("click GameHUD.fuhuo", "wait 0.5"); // revived at the point before the hole
        // Within 0.5 of x 16.
        Assert.Equal(16, at.x, 0.5);
        Assert.False(LevelControl.isPause);
        Play.noErrors();
    }

    [Fact]
    public void chests_count_a_door_opens_once_its_sections_chest_is_found_the_arrow_points_the_way_and_all_three_win()
    {
        LevelControl lc = Play.enterLevel(1);
        noEnemies();
        GameObject pointer = GameHUD.Instance.jiantou.GetComponent<ArrawControl>().array.gameObject;
        ChuanSong[] doors = Object.FindObjectsOfType<ChuanSong>().OrderBy(d => d.transform.position.x).ToArray();
        Assert.True(GameHUD.Instance.jiantou.activeSelf && pointer.activeSelf); // the chest at x 7 is more than 5 away
        Assert.True(doors[0].eff_door_off.activeSelf && !doors[0].eff_door_open.activeSelf);
        walk(1.3);
        Assert.Equal(1, lc.mapCollect);
        // After the first chest the objective counts 2 still to find.
        Assert.Contains("还需找到<color=#0cff00ff>2</color>个宝箱", GameHUD.Instance.mubiao.text);
        Assert.False(pointer.activeSelf);
        Play.run("wait 0.5");
        Assert.True(doors[0].eff_door_open.activeSelf && !doors[0].eff_door_off.activeSelf);

        walk(2); // through the door at x 17 to x 23, in the next section: the arrow points at its chest
        Play.run("wait 1.5");
        // The door puts the player exactly at (23, 0, 0).
        Assert.Equal(new Vector3(23, 0, 0), at);
        Assert.Equal(1, lc.mapProgress);
        Assert.False(doors[0]); // the door is gone once used
        Assert.True(pointer.activeSelf);

        walkTo(39); // past the second chest at x 30 into the next door, to x 45; the last chest at x 55 wins the level
        Play.run("wait 1.5");
        // Two chests and two sections reached, but no win until the third chest.
        Assert.Equal((2, 2), (lc.mapCollect, lc.mapProgress));
        Assert.False(GameHUD.Instance.win);
        walkTo(55);
        Assert.True(GameHUD.Instance.win);
        Play.noErrors();
    }

    [Fact]
    public void camera_stops_hold_the_camera_and_the_boss_zone_runs_its_intro()
    {
        LevelControl lc = Play.enterLevel(11);
        noEnemies();
        Transform cam = lc.gameCamera;
        walk(1.8, -1); // into the left stop (x -15..-6): the camera stays, only rising with a jump
        float held = cam.position.x;
        walk(0.6, -1);
        // The camera x stays at the held value, to one decimal, while the player walks on.
        Assert.Equal(held, cam.position.x, 1);
        Assert.True(at.x < held - 7);
        jump();
        Play.run("wait 0.3");
        Assert.True(cam.position.y > 5);
        Play.run("wait 1");
        walk(7); // out of it the camera follows again, into the zone at x 20-24 it turns to the arena view
        Assert.InRange(at.x, 20, 24);
        Play.run("wait 2");
        Assert.True(cam.position.x > at.x + 4 && cam.position.z < -13);
        walk(3);
        Assert.InRange(cam.position.x, at.x - 0.5f, at.x + 0.5f);

        Play.run("axis Horizontal 1"); // the boss zone at x 40: the player walks on alone, stops, the camera takes the boss view
        // Waits up to 50 x 0.1 s = 5 s for the boss zone to move bossState off -1.
        for (int i = 0; i < 50 && lc.bossState == -1; i++) Play.run("wait 0.1");
        Play.run("axis Horizontal 0");
        float x = at.x;
        Play.run("wait 0.8");
        // The intro steps bossState through -2, -3 and 0. The player moves only during -2.
        Assert.Equal(-2, lc.bossState);
        Assert.True(at.x > x + 2);
        Play.run("wait 0.5");
        Assert.Equal(-3, lc.bossState);
        x = at.x;
        Play.run("wait 2.5");
        Assert.Equal((true, 0, x), (lc.isBossZone, lc.bossState, at.x));
        Assert.True(Vector3.Distance(new Vector3(50, 6, -15), cam.position) < 0.1f);
        lc.bossState = 1; // what the boss, put away here, does when the intro ends: it starts its fight
        Play.run("wait 0.1");
        // Starting the fight sets bossState back to -1 and shows the boss HP bar.
        Assert.Equal(-1, lc.bossState);
        Assert.True(GameHUD.Instance.bossHpImage.activeSelf);

        walk(2.5); // into the right stop (x 55..65)
        held = cam.position.x;
        walk(0.5);
        Assert.True(at.x > held + 8);
        Assert.Equal(held, cam.position.x, 1);
        float y = cam.position.y;
        jump();
        Play.run("wait 0.3");
        Assert.True(cam.position.y > y + 1);
        Play.noErrors();
    }
}
