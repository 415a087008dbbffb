/*
 * Drives whole levels through scripted input and checks what the player, the enemies, the HUD and
 * the sound show afterwards. Each test enters a level with Play.enterLevel, sometimes with a setup
 * callback run before loading. It then places Target enemies with target and feeds timed axis,
 * key, button, click and wait commands through Play.run before asserting. Target records every hit
 * it takes and still hands it to EnemyStudy.Hit, so tests can check both the recorded attacks and
 * the hp left. Every test ends with Play.noErrors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static InLevel;

public class LevelTests
{
    /// <summary>An enemy of the tutorial kind that stands still (id 2) and notes each hit it takes.</summary>
    public class Target : EnemyStudy
    {
        /// <summary>
        /// Each entry keeps the attack, the hit type, whether the hit was critical and the bullet
        /// types of its buffs, in the order the hits arrive. Tests clear the list to count only the
        /// hits after a given point.
        /// </summary>
        public List<(int atk, EnemyHitType type, bool crit, BulletType[] buffs)> hits = new List<(int, EnemyHitType, bool, BulletType[])>();
        public override void Hit(int attack, List<BulletBuff> buff = null, EnemyHitType hitType = EnemyHitType.Gun, bool isCritical = false)
        {
            // A null buff list is stored as an empty array, so later checks such as buffs.Length
            // == 0 or buffs.Single() never meet null.
            hits.Add((attack, hitType, isCritical, buff?.Select(b => b.type).ToArray() ?? new BulletType[0]));
            // Passing the hit on to the base keeps hp falling, which the bullet test checks by
            // subtracting the sum of the recorded attacks from the starting hp.
            base.Hit(attack, buff, hitType, isCritical);
        }
    }

    // A standing enemy that notes its hits, which the player walks through.
    internal static Target target(float x)
    {
        var g = new GameObject("Target") { tag = "Enemy", layer = LayerMask.NameToLayer("Enemy") };
        g.transform.position = new Vector3(x, 0, 0);
        var box = g.AddComponent<BoxCollider>();
        // A 1 × 2 × 1 trigger box centred one unit up spans heights 0 to 2 above the placed point,
        // so the enemy stands on the ground at y 0 instead of sinking half below it.
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(1, 2, 1);
        box.isTrigger = true;
        var e = g.AddComponent<Target>();
        // The bullet test expects this enemy to start from GameData.enemyStudyHpData[2].
        e.id = 2;
        e.anim = g.AddComponent<Animation>();
        // centre becomes a child one unit above the enemy's base, which puts it at the middle of
        // its box.
        e.centre = new GameObject("centre").transform;
        e.centre.SetParent(g.transform, false);
        e.centre.localPosition = Vector3.up;
        // Advances play by 0.1 s before returning, so the enemy has run its first frames before
        // the caller starts sending input.
        Play.run("wait 0.1");
        return e;
    }

    /// <summary>
    /// True when the given gun index is the active model in gun_action[1].allGun. The tests use it
    /// to see which gun is in hand after a change.
    /// </summary>
    static bool gunOut(int gun) => LevelControl.Instance.playerObj.gun_action[1].allGun[gun].activeSelf;

    [Fact]
    public void a_level_loads_with_camera_player_parallax_hud_and_the_chapters_music()
    {
        LevelControl lc = Play.enterLevel(12);
        Assert.Equal(new[] { "Level1_0", "Game_HUD" }, Engine.loadedScenes);
        Camera cam = lc.getCamera();
        Assert.Same(Camera.main, cam);
        Assert.True(cam.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(cam.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(lc.startPoint.position, at);
        Assert.Equal("middileMap1(Clone)", lc.middileMap.name);
        Assert.Contains("GameHUD/mubiao: 还需消灭怪物<color=#0cff00ff>10</color>只", Play.screen());
        Assert.Contains("GameHUD/itemNum0: " + GameData.itemData[0].num, Play.screen());
        Assert.Equal("zhang2Music", Music.Instance().MusicSource.clip.name);
        Assert.True(Music.Instance().MusicSource.isPlaying);

        Play.run("axis Horizontal 1", "wait 2", "axis Horizontal 0", "wait 1");
        Assert.InRange(at.x, 9, 11);
        Assert.InRange(lc.gameCamera.position.x, at.x - 0.5f, at.x + 0.5f);
        // middileMap moves at half the camera's x, to one decimal place: with the camera at 10 it
        // sits at 5.
        Assert.Equal(lc.gameCamera.position.x / 2, lc.middileMap.position.x, 1);
        Play.noErrors();
    }

    [Fact]
    public void the_player_jumps_double_jumps_lands_on_a_one_way_platform_crouches_and_drops_through()
    {
        Play.enterLevel(0);
        // The height of a single jump is sampled 0.3 s after takeoff. A second press in the air
        // must then set isjump2 and carry more than 1.5 units higher.
        Play.run("key Space down", "key Space up", "wait 0.3");
        float single = at.y;
        Play.run("key Space down", "key Space up", "wait 0.3");
        Assert.True(LevelControl.Instance.playerObj.isjump2);
        Assert.True(at.y > single + 1.5f);
        Play.run("wait 1");
        Assert.Equal(0, at.y, 2);

        // walk under the platform (x 8-12, top 2), jump through it from below and land on it
        Play.run("axis Horizontal 1", "wait 2", "axis Horizontal 0", "wait 0.2", "click GameHUD.jumpDown", "click GameHUD.jumpUp", "wait 1");
        Assert.InRange(at.x, 8, 12);
        Assert.Equal(2, at.y, 2);
        Play.run("axis Vertical -1", "wait 0.3");
        Assert.True(LevelControl.Instance.playerObj.animator.GetBool("crouch"));
        Assert.Equal(2, at.y, 2);
        // Down is still held when Space is pressed, so the jump is taken as a drop through the
        // platform, back to y 0.
        Play.run("key Space down", "key Space up", "axis Vertical 0", "wait 1");
        Assert.Equal(0, at.y, 2);

        float x = at.x;
        target(x); // an enemy at the player's feet: half speed while within reach of it
        Play.run("axis Horizontal 1", "wait 0.3", "axis Horizontal 0");
        Assert.InRange(at.x - x, 0.6f, 0.9f);
        Play.noErrors();
    }

    [Fact]
    public void bullets_reach_the_enemy_with_the_guns_attack_critical_hits_and_buffs_facing_either_way()
    {
        // The setup callback runs before the level loads and gives the player guns 0 and 2, with
        // the other arguments left at 0.
        Play.enterLevel(0, () => GameRunSetting.setPlayer(0, 0, 0, 0, new[] { 0, 2 }));
        Target e = target(5);
        // Holding fire for 1.5 s at an enemy 5 units away must land at least four hits.
        Play.run("button Att down", "wait 1.5", "button Att up", "wait 0.5");
        // The expected attack is gun 0's gunATK entry at its level in qiangxieBean, and a critical
        // hit must be exactly twice that. With an attack of 20, each hit is either 20 or 40.
        int atk = (int)BulletData.gunATK[0][GameBean.qiangxieBean[0].lv];
        Assert.True(e.hits.Count >= 4);
        Assert.All(e.hits, h => Assert.True(h.type == EnemyHitType.Gun && h.atk == (h.crit ? 2 * atk : atk)));
        Assert.Equal(GameData.enemyStudyHpData[2] - e.hits.Sum(h => h.atk), e.hp);
        Assert.True(LevelControl.Instance.GetComponentsInChildren<Playerbullet>(true).Count(b => b.name.EndsWith("(Clone)")) <= 2); // spent bullets are used again

        GameRunSetting.setGameBuff(0, 100); // the critical-hit buff: every bullet critical, twice the attack
        // Clearing the list limits the next check to shots fired while the buff is on.
        e.hits.Clear();
        Play.run("button Att down", "wait 1", "button Att up", "wait 0.5");
        Assert.All(e.hits, h => Assert.True(h.crit && h.atk == 2 * atk));

        // the shotgun's five pellets each carry gunMakers' beatback at one chance in two
        GameRunSetting.setGameBuff(-1, 0);
        // The second target is 6 units to the left. A 0.1 s tap of left after the gun change turns
        // the player that way without much walking.
        Target left = target(-6);
        Play.run("click GameHUD.changeGun", "wait 0.2", "axis Horizontal -1", "wait 0.1", "axis Horizontal 0", "wait 0.2");
        Assert.True(gunOut(2));
        Play.run("button Att down", "wait 2", "button Att up", "wait 0.5");
        // Two seconds of shotgun fire must give at least ten pellet hits.
        Assert.True(left.hits.Count >= 10);
        Assert.All(left.hits, h => Assert.True(h.buffs.Length == 0 || h.buffs.SequenceEqual(new[] { BulletType.beatback }))); // as each roll falls
        // Each pellet carries gunATK[2][0], doubled when the hit is critical.
        Assert.All(left.hits, h => Assert.Equal(h.crit ? 2 * BulletData.gunATK[2][0] : BulletData.gunATK[2][0], h.atk));
        Play.noErrors();
    }

    [Fact]
    public void flame_and_laser_hit_over_time_change_gun_switches_and_reload_refills()
    {
        // Guns 1, 6 and 2 are given, and gun 1 is the one fired first. The enemy at 2.5 is within
        // the flame's reach.
        Play.enterLevel(0, () => GameRunSetting.setPlayer(0, 0, 0, 0, new[] { 1, 6, 2 }));
        Target e = target(2.5f);
        Play.run("button Att down", "wait 1", "button Att up", "wait 0.5");
        // Flame damage comes in ticks, not bullets: one second of fire gives 3 or 4 hits, and no
        // Playerbullet exists afterwards.
        Assert.InRange(e.hits.Count, 3, 4);
        Assert.All(e.hits, h => Assert.True(h.atk == 8 && h.type == EnemyHitType.Fire && h.buffs.Single() == BulletType.fire));
        Assert.Empty(Object.FindObjectsOfType<Playerbullet>());

        // E moves to the next gun in the list, from 1 to 6.
        Play.run("key E down", "key E up", "wait 0.2");
        Assert.True(gunOut(6) && !gunOut(1));
        // The laser reaches an enemy 7 units away and also hits 3 or 4 times in a second, for 12
        // each.
        Target far = target(7);
        Play.run("button Att down", "wait 1", "button Att up", "wait 0.5");
        Assert.InRange(far.hits.Count, 3, 4);
        Assert.All(far.hits, h => Assert.True(h.atk == 12 && h.type == EnemyHitType.Laser));

        // The HUD's huanqiang button moves on again, from gun 6 to gun 2.
        Play.run("click GameHUD.huanqiang", "wait 0.2");
        Assert.True(gunOut(2));
        player p = LevelControl.Instance.playerObj;
        // The clip is emptied with three spare. After the reload, zidanNum must reach zidanMax and
        // danjiaNum must drop by one, to 2.
        GameBean.qiangxieBean[2].zidanNum = 0;
        GameBean.qiangxieBean[2].danjiaNum = 3;
        Play.run("key R down", "key R up", "wait 0.5"); // the reload clip's event starts the reload of the gun in hand
        Assert.True(p.getIsReload() && p.canvas.gameObject.activeSelf);
        Play.run("key E down", "key E up", "wait 0.1");
        Assert.True(gunOut(2)); // no change of gun while reloading
        // Together with the earlier 0.5 s, this wait lets the reload finish and hide the reload
        // canvas.
        Play.run("wait 1.2");
        Assert.False(p.getIsReload() || p.canvas.gameObject.activeSelf);
        Assert.Equal(GameData.qiangxieData[2].zidanMax, GameBean.qiangxieBean[2].zidanNum);
        Assert.Equal(2, GameBean.qiangxieBean[2].danjiaNum);
        Play.noErrors();
    }

    [Fact]
    public void knife_swings_hit_what_is_in_front_once_each_until_it_dies()
    {
        Play.enterLevel(0);
        // One enemy stands 1.2 units in front and one 3 units behind; only the one in front may be
        // hit.
        Target front = target(1.2f), behind = target(-3);
        Play.run("button Att down", "wait 0.1");
        player p = LevelControl.Instance.playerObj;
        Assert.True(p.animator.GetBool("knife") && p.allKnifeObj[0].activeSelf);
        Play.run("button Att up", "wait 0.5"); // the swing's clip plays on and its event hits
        // Knife damage is jinzhanData[0]'s attack at level 0, raised by skin 0's percentage, in
        // integer arithmetic. With 50 and 0 % it is 50 * 100 / 100 = 50.
        int knife = GameData.jinzhanData[0].getAtk(0) * (100 + GameData.pifuData[0].getKnifeAddAtk_100(0)) / 100;
        Assert.Equal((knife, EnemyHitType.Sword), (front.hits.Single().atk, front.hits.Single().type));
        Assert.Empty(behind.hits);
        // Crouches, swings and stands up again; the second hit on front comes from the crouched
        // swing.
        Play.run("axis Vertical -1", "wait 0.2", "button Att down", "wait 0.1", "button Att up", "wait 0.5", "axis Vertical 0", "wait 0.2");
        Assert.Equal(("crouchKnife", 2), (p.animator.state, front.hits.Count)); // crouched, the knife's trigger swings it
        Play.run("button Att down", "wait 1.4", "button Att up"); // held: a swing every 0.75 s, one hit each
        Assert.Equal((4, true), (front.hits.Count, front.IsDeath())); // 200 hp, 50 a swing
        // Knife hits make no Playerbullet objects.
        Assert.Empty(Object.FindObjectsOfType<Playerbullet>());
        Play.noErrors();
    }

    [Fact]
    public void grenade_missile_support_and_health_pack_each_use_an_item_and_act()
    {
        Play.enterLevel(0);
        // near, at 3.5, is within reach of both the grenade and the missiles. offScreen, at 13, is
        // out of view, and the missiles must not hit it.
        Target near = target(3.5f), offScreen = target(13);
        int bombs = GameData.itemData[ItemData.ID_Bomb].num;
        // One press and release of the grenade button throws one grenade, whose single blast must
        // hit near once for bombATK.
        Play.run("click GameHUD.shouleiAtt", "click GameHUD.shouleiUp", "wait 1");
        Assert.Equal(bombs - 1, GameData.itemData[ItemData.ID_Bomb].num);
        Assert.Equal(LevelControl.Instance.playerObj.bombATK, near.hits.Single().atk);
        Assert.Contains("GameHUD/guide_ShouLei/guide_ShouLei_0: " + (bombs - 1), Play.screen());

        near.hits.Clear();
        int missiles = GameData.itemData[ItemData.ID_Missile].num;
        // Missiles are gathered over 70 steps of 0.05 s, 3.5 s in all. They go into a set, so each
        // missile counts once however many frames it lives.
        var fired = new HashSet<PlayerMissle>();
        Play.run("key L down", "key L up");
        for (int i = 0; i < 70; i++) { Play.run("wait 0.05"); fired.UnionWith(Object.FindObjectsOfType<PlayerMissle>()); }
        Assert.Equal(missiles - 1, GameData.itemData[ItemData.ID_Missile].num);
        Assert.True(fired.Count >= 8);
        Assert.InRange(near.hits.Count, 8, fired.Count); // one blast a missile at most, whatever else it touches on its way out
        // Each missile blast takes 5 % of near's maxHp in integer division: a maxHp of 200 gives
        // 10 per hit.
        Assert.All(near.hits, h => Assert.Equal(near.maxHp * 5 / 100, h.atk));
        Assert.Empty(offScreen.hits);

        int packs = GameData.itemData[ItemData.ID_Hp].num;
        Play.run("click GameHUD.useHpBox");
        // With hp full, the pack is refused with a message and none is used up, which the pack
        // count checked after the real use below confirms.
        Assert.Contains("当前生命已满", Play.screen());
        // setHit with -300 takes 300 hp off the player, as the fill check below works out.
        LevelControl.Instance.playerObj.setHit(-300);
        Play.run("wait 0.5", "click GameHUD.useHpBox", "wait 0.5");
        Assert.Equal(0.8f, GameHUD.Instance.hp.fillAmount, 2); // 500 - 300 + 40% of 500
        Assert.Equal(packs - 1, GameData.itemData[ItemData.ID_Hp].num);

        // With bombs at 0, pressing K must put a message on screen instead of throwing.
        GameData.itemData[ItemData.ID_Bomb].num = 0;
        Play.run("key K down", "key K up");
        Assert.Contains("手雷已用完", Play.screen());
        Play.noErrors();
    }

    [Fact]
    public void dropped_items_are_picked_up_when_the_player_reaches_them_and_coins_add_to_the_run()
    {
        Play.enterLevel(0);
        int packs = GameData.itemData[ItemData.ID_Hp].num;
        // A health pack and 30 coins are dropped at x 4, beyond the player's start, so half a
        // second of waiting picks up nothing.
        EffManager.Instance().addPropItem(PropType.item_addHpBox, new Vector3(4, 0.5f, 0));
        EffManager.Instance().addMoney(30, new Vector3(4, 0.5f, 0), 3);
        Play.run("wait 0.5");
        Assert.Equal(packs, GameData.itemData[ItemData.ID_Hp].num);
        // Walking right for a second reaches x 4 and picks up both, adding one pack and 30 to the
        // run's money.
        Play.run("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 0.1");
        Assert.Equal(packs + 1, GameData.itemData[ItemData.ID_Hp].num);
        Assert.Contains("GameHUD/itemNum0: " + (packs + 1), Play.screen());
        Assert.Equal(30, GameRunSetting.getMoney());
        Assert.Contains("GameHUD/fenshu: 30", Play.screen());
        Play.noErrors();
    }

    [Fact]
    public void a_pet_burns_a_near_enemy_or_heals_the_player()
    {
        // Pet 2 at level 3 is set up before loading, and the pet must start at the player's
        // petPoint[2].
        LevelControl lc = Play.enterLevel(0, () => GameRunSetting.setPet(2, 3));
        Assert.Equal(lc.playerObj.petPoint[2].transform.position, lc.LiaoJi.transform.position);
        Target near = target(1.8f), far = target(12);
        Play.run("wait 1");
        Assert.True(lc.LiaoJiObj.fireGun.isPlaying);
        int atk = (int)BulletData.liaojiATK[2][3]; // the pet's level
        Assert.InRange(near.hits.Count, 3, 4);
        // The pet's attack is raised by the player's petAddATK_100 percent in integer division: 30
        // with 10 % gives 30 + 3 = 33.
        Assert.All(near.hits, h => Assert.True(h.atk == atk + atk * lc.playerObj.petAddATK_100 / 100 && h.type == EnemyHitType.Fire));
        Assert.Empty(far.hits);

        // Entering again replaces the level, and pet 1 at level 2 heals instead of attacking.
        lc = Play.enterLevel(0, () => GameRunSetting.setPet(1, 2));
        lc.playerObj.setHit(-200);
        Play.run("wait 0.5");
        // 200 off a 500 hp bar leaves 300 / 500 = 0.6.
        Assert.Equal(0.6f, GameHUD.Instance.hp.fillAmount, 2);
        Play.run("wait 5");
        Assert.Equal(0.67f, GameHUD.Instance.hp.fillAmount, 2); // liaoJiAtks at level 2: 7% every 5 s

        // With no pet set up, the level has no LiaoJi at all.
        Assert.Null(Play.enterLevel(0).LiaoJi);
        Play.noErrors();
    }

    [Fact]
    public void hit_numbers_and_the_critical_popups_show_where_the_enemy_was_hit()
    {
        LevelControl lc = Play.enterLevel(0);
        // A Hit on an enemy puts up a hitNum1 popup with its damage. addHitNum is also called
        // directly with a kind, a value and a world position.
        target(3).Hit(25);
        lc.addHitNum(1, 60, new Vector3(5, 2, 0));
        lc.addHitNum(2, 60, new Vector3(5, 2, 0));
        lc.addHitNum(3, 999, new Vector3(6, 2, 0));
        Play.run("wait 0.2");
        Assert.Contains("gameWorldCanvas(Clone)/hitNum1(Clone): 25", Play.screen());
        Assert.Contains("gameWorldCanvas(Clone)/hitNum2(Clone): 60", Play.screen());
        Transform baoji = lc.gameWorldCanvasTrans.Find("hitBaoji(Clone)"), bisha = lc.gameWorldCanvasTrans.Find("hitBisha(Clone)");
        // hitBaoji appears at the point passed with kind 2, at twice normal scale.
        Assert.Equal((new Vector3(5, 2, 0), Vector3.one * 2), (baoji.position, baoji.localScale));
        Assert.NotEqual(Vector3.zero, lc.getCamera().transform.localPosition); // the camera shakes
        Play.run("wait 1.2");
        // Destroyed Unity objects compare as false, so this checks that both popups are gone 1.4 s
        // after they appeared.
        Assert.False(baoji || bisha);
        Assert.DoesNotContain("hitNum", Play.screen()); // each hit number's clip ends in its destroy
        // The shake must end with the camera back at a zero local offset.
        Assert.Equal(Vector3.zero, lc.getCamera().transform.localPosition);
        Play.noErrors();
    }

    [Fact]
    public void the_sound_settings_silence_the_music_and_the_sound_effects()
    {
        Play.enterLevel(0);
        // Sound effects are checked through the AudioSources on Music.Instance().ss, by reading
        // each one's played list.
        AudioSource[] effects = Music.Instance().ss.GetComponents<AudioSource>();
        Play.run("key Space down", "key Space up", "button Att down", "wait 0.5", "button Att up", "wait 1");
        Assert.Contains(effects, s => s.played.Contains("Jump"));
        Assert.Contains(effects, s => s.played.Contains("Gun_Main"));

        // Opens pause, switches the music and sound toggles off and applies each, then closes
        // pause. yinyue and yinxiao must then be stored as 0.
        Play.run("click GameHUD.openPause", "set GameHUD.yinyue false", "click GameHUD.setYinyue", "set GameHUD.yinxiao false", "click GameHUD.setYinxiao", "click GameHUD.closePause");
        Assert.False(Music.Instance().MusicSource.isPlaying);
        Assert.Equal((0, 0), (GameData.yinyue, GameData.yinxiao));
        // Any effect played after this point would raise the total across all the sources.
        int before = effects.Sum(s => s.played.Count);
        Play.run("key Space down", "key Space up", "button Att down", "wait 0.5", "button Att up", "wait 1");
        Assert.Equal(before, effects.Sum(s => s.played.Count));
        // Loading another level must keep the music off instead of starting that level's track.
        LoadLevel.loadLevel("Level0_1");
        Play.run("wait 2");
        Assert.False(Music.Instance().MusicSource.isPlaying);

        // Turning the music back on starts it at once, without reloading.
        Play.run("set GameHUD.yinyue true", "click GameHUD.setYinyue");
        Assert.True(Music.Instance().MusicSource.isPlaying);
        Play.noErrors();
    }
}
