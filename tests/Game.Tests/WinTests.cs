using System.Linq;
using UnityEngine;
using Xunit;
using static InLevel;

public class WinTests
{
    [Fact]
    public void surviving_the_time_wins_with_stars_gold_times_three_and_the_next_level_opened_and_saved()
    {
        LevelControl lc = Play.enterLevel(2); // 1-3: survive 60 s
        noEnemies();
        // 30 gold dropped at x 2, in the player's path, with the multiplier 3.
        EffManager.Instance().addMoney(30, new Vector3(2, 0.5f, 0), 3);
        walk(0.6); // 30 gold picked up
        int gold = GameData.gold;
        Assert.Equal(-1, GameBean.levelBean[3].star);
        lc.mapTime = 3; // the last 3 s: won when under 1 s is left
        // 1.5 s in, about 1.5 s are still left, so the level is not won yet.
        Play.run("wait 1.5");
        Assert.False(GameHUD.Instance.win);
        Play.run("wait 3.5");
        Assert.True(GameHUD.Instance.winPanel.activeSelf && LevelControl.isPause);
        Assert.Equal(3, GameHUD.Instance.star.Count(s => s.gameObject.activeSelf)); // full HP
        // The 30 gold picked up, times three.
        Assert.Equal("90", GameHUD.Instance.winGold.text);
        // Level 2 gets three stars, and level 3 goes from -1 (locked) to 0 (open).
        Assert.Equal((3, 0, gold + 90), (GameBean.levelBean[2].star, GameBean.levelBean[3].star, GameData.gold));
        Play.noErrors();

        Play.start("Launcher", Play.save);
        Assert.Equal((3, 0, gold + 90), (GameBean.levelBean[2].star, GameBean.levelBean[3].star, GameData.gold));
    }

    [Fact]
    public void killing_the_count_the_wanted_through_the_sections_or_reaching_the_end_wins_with_stars_by_hp()
    {
        LevelControl lc = Play.enterLevel(0); // 1-1: kill 10, the ground enemies one by one
        GameRunSetting.setGameBuff(0, 100);
        EnemySmall[] ground = Object.FindObjectsOfType<EnemySmall>().Where(e => e.flyFloor != EnemySmall.FlyFloor.Fly).OrderBy(e => e.transform.position.x).ToArray();
        noEnemies();
        for (int i = 0; i < 10; i++)
        {
            Assert.False(GameHUD.Instance.win);
            ground[i].gameObject.SetActive(true);
            // Each kill is made from 4 to the left, with only that one enemy active.
            walkTo(ground[i].transform.position.x - 4);
            shootDown(ground[i]);
        }
        // The kill target counts down to 0 on the tenth kill, and that kill wins.
        Assert.Equal(0, lc.killEnmeyNumMax);
        Assert.True(GameHUD.Instance.win);

        lc = Play.enterLevel(3); // 1-4: a wanted enemy in each section, the door on once it is down
        GameRunSetting.setGameBuff(0, 100);
        EnemySmall[] wanted = Object.FindObjectsOfType<EnemySmall>().Where(e => e.isWanted).OrderBy(e => e.transform.position.x).ToArray();
        noEnemies();
        Assert.Equal(wanted.Select(e => e.transform), lc.targetList); // what the arrow points at
        for (int i = 0; i < 3; i++)
        {
            wanted[i].gameObject.SetActive(true);
            walkTo(wanted[i].transform.position.x - 4);
            Assert.Equal(i, lc.mapProgress);
            shootDown(wanted[i]);
            Assert.Equal(i + 1, lc.mapCollect);
            // Walks to the door of the section (x 17, then x 39) and waits for the next section.
            if (i < 2) { walkTo(i == 0 ? 17 : 39); Play.run("wait 1.5"); }
        }
        Assert.True(GameHUD.Instance.win);

        // The stars are preset so the replay can show that a worse result keeps the best rating
        // and the next level's stars.
        Play.enterLevel(4, () => (GameBean.levelBean[4].star, GameBean.levelBean[5].star) = (3, 1)); // 1-5, replayed: reach the end within 120 s, hurt to 60%: two stars
        noEnemies();
        // Leaves the player at 60% of HP, which rates two stars.
        LevelControl.Instance.playerObj.setHit(-200);
        LevelControl.Instance.player.position = new Vector3(52, 0, 0);
        walkTo(60);
        Assert.True(GameHUD.Instance.win);
        Play.run("wait 2.5");
        Assert.Equal(2, GameHUD.Instance.star.Count(s => s.gameObject.activeSelf));
        Assert.Equal((3, 1), (GameBean.levelBean[4].star, GameBean.levelBean[5].star)); // the best rating and the next level's stars kept
        Play.noErrors();
    }

    [Fact]
    public void in_the_boss_level_the_boss_fights_after_the_intro_its_fireballs_hurt_and_killing_it_wins()
    {
        MapTests.toMap(); // 1-12 from the map: find the boss and kill it
        GameData.power = 99999;
        // Star 0 opens level 12 so it can be entered from the map.
        GameBean.levelBean[11].star = 0;
        Play.run("click Map.openLevelInfo 11", "click Map.enterGame 0", "wait 3");
        LevelControl lc = LevelControl.Instance;
        BossBase boss = Object.FindObjectsOfType<BossBase>().Single();
        Assert.Equal((5, 3000, 40f), (LevelControl.levelData.type, boss.hp, boss.attack)); // chapter 1's row of the BOSS table
        foreach (EnemySmall e in Object.FindObjectsOfType<EnemySmall>()) e.gameObject.SetActive(false);

        walkTo(38);
        Play.run("axis Horizontal 1"); // into the boss zone at x 40: the intro, then the fight and the boss's hp bar
        // Both waits are capped at 5 s. The first waits for the intro to start, and the second for
        // it to end.
        for (int i = 0; i < 50 && lc.bossState == -1; i++) Play.run("wait 0.1");
        // The stick is released so the player does not walk on during the intro.
        Play.run("axis Horizontal 0");
        for (int i = 0; i < 50 && lc.bossState != -1; i++) Play.run("wait 0.1");
        Assert.True(GameHUD.Instance.bossHpImage.activeSelf);
        float x = at.x;
        walk(0.3); // the player moves again
        Assert.True(at.x > x + 1);

        int before = GameRunSetting.getPlayerHit(); // a fireball flies up off the screen and comes down on the player
        for (int i = 0; i < 100 && GameRunSetting.getPlayerHit() == before; i++) Play.run("wait 0.1");
        Play.run("wait 0.3");
        Assert.True(boss.isHit);
        // HP lost, rebuilt from the HP fraction. Rounding removes float error. One fireball that
        // hits both colliders costs 2 × 40 = 80.
        int lost = (int)System.Math.Round((1 - hp) * lc.playerObj.getHpMax());
        Assert.Equal((GameRunSetting.getPlayerHit() - before) * (int)boss.attack, lost); // each of the player's two colliders takes it

        shoot(1);
        Assert.InRange(boss.hp, 1, 2999);
        Assert.Equal((float)boss.hp / boss.maxHp, GameHUD.Instance.bossHp.fillAmount, 3);

        boss.hp = 100; // worn down to its last 100
        shootDown(boss);
        Assert.True(GameHUD.Instance.win && !GameHUD.Instance.bossHpImage.activeSelf);
        Play.run("wait 2.5");
        Assert.True(GameHUD.Instance.winPanel.activeSelf);
        Assert.Equal(GameHUD.Instance.star.Count(s => s.gameObject.activeSelf), GameBean.levelBean[11].star);
        Assert.Equal(0, GameBean.levelBean[12].star); // the next level opened
        Play.noErrors();
    }

    /// <summary>
    /// Reads a private instance field of GameHUD by reflection. A wrong name makes GetField return
    /// null, and the call then throws.
    /// </summary>
    static T hud<T>(string name) => (T)typeof(GameHUD).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameHUD.Instance);

    [Fact]
    public void the_gold_grab_and_the_card_lottery_grant_their_rewards_and_buyAll_grants_the_others_when_paid()
    {
        LevelControl lc = Play.enterLevel(7, () => GameData.kaiguan_qiangjinbi_20 = GameData.kaiguan_11 = 1); // 1-8, an even level: the lottery
        noEnemies();
        lc.mapTime = 1;
        Play.run("wait 2");
        GameHUD h = GameHUD.Instance;
        Assert.True(h.win && h.goldPanel.activeSelf && !h.goldClose.activeSelf);
        Play.run("click GameHUD.qiangjinbi", "wait 5"); // one tap: 50 gold when the pointer has gone round
        Assert.True(h.goldClose.activeSelf && h.goldNumText.text == "x50");
        int gold = GameData.gold;
        Play.run("click GameHUD.buyGold", "wait 0.1");
        Assert.Equal(gold + 50, GameData.gold);
        Assert.True(!h.goldPanel.activeSelf && h.choujiangPanel.activeSelf);

        // a card turns over once the lottery lets it (2 s), and its reward is given at once
        int[] before = Play.wealth();
        Play.run("click GameHUD.chouqu 0", "wait 0.1");
        // A tap inside the first 2 s turns no card.
        Assert.Equal(-1, hud<int>("choujiangID1"));
        Play.run("wait 2", "click GameHUD.chouqu 0", "wait 0.1");
        int[] type = hud<int[]>("zhongjiangType"), num = hud<int[]>("zhongjiangNum");
        // Reward types below 5 index straight into the wealth array.
        before[type[0]] += num[0];
        Assert.Equal(before, Play.wealth());
        Play.run("wait 2.5");
        Assert.True(h.quanbugoumai.activeSelf);

        // Only the next payment is approved.
        Billing.PaySdk.approveNextForTest(); // the others for a payment
        Play.run("click GameHUD.buyAll", "wait 0.5");
        for (int i = 1; i < 6; i++)
            if (type[i] < 5) before[type[i]] += num[i];
            else Assert.Equal(1, type[i] < 7 ? GameBean.jinzhanBean[type[i] - 4].yongyou : type[i] < 13 ? GameBean.qiangxieBean[type[i] - 6].yongyou : GameBean.pifuBean[type[i] - 12].yongyou);
        Assert.Equal(before, Play.wealth());
        Assert.Contains("奖励已全部获取", Play.screen());
        Assert.False(h.choujiangPanel.activeSelf);
        // Time scale must be back to 1 after the slow motion of the win.
        Assert.Equal(1f, Time.timeScale); // the win's slow motion ended
        Play.noErrors();
    }
}
