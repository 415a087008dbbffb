using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static InLevel;

public class TutorialTests
{
    // A new save enters the tutorial from the Start screen.
    static string enterTutorial()
    {
        string save = Play.start();
        Play.run("click StartHUD.enter", "wait 4");
        Assert.Equal(new[] { "Level001", "Game_HUD" }, Engine.loadedScenes);
        return save;
    }

    /// <summary>
    /// Gives up after 200 tries, which is 20 s of game time with the default wait. The last assert
    /// makes a timeout fail instead of passing silently.
    /// </summary>
    static void until(Func<bool> done, string command = "wait 0.1")
    {
        for (int i = 0; i < 200 && !done(); i++) Play.run(command);
        Assert.True(done());
    }

    // Walks right into the next trigger: it stops the player, who stays put with the stick held, and the guide comes up.
    static void walkIntoTrigger(int talk)
    {
        Play.run("axis Horizontal 1");
        until(() => GuideControl.Instance.planeBack.activeSelf);
        // Waits for the player to settle, then holds the stick for 3.5 s. The position must not
        // move by more than two decimals.
        Play.run("wait 0.5");
        float x = at.x;
        Play.run("axis Horizontal 1", "wait 3.5");
        Assert.Equal(x, at.x, 2);
        Assert.Equal(talk, GameData.guideProgress);
        Assert.Contains("GuideControl/t_talkstr: " + talkText(talk), Play.screen());
    }

    static string talkText(int progress) => progress switch
    {
        0 => "前面出现一辆战车，请蹲下后使用手雷消灭它！",
        2 => "在战斗中受伤，可以使用医疗包立刻回满血量呦！",
        4 => "它太厉害了，快点请求援护攻击吧！",
        107 => "现在来给枪械升级吧！",
        _ => "升级成功，让我们继续战斗吧！"
    };

    // Two clicks: the first shows the whole line, the second moves on.
    static void next() => Play.run("click GuideControl.onClick", "click GuideControl.onClick", "wait 1");

    /// <summary>
    /// Sorted by x so that the indices the tests pick, like e[0] or e[2], name the same enemy on
    /// every run.
    /// </summary>
    static EnemyStudy[] enemies() => UnityEngine.Object.FindObjectsOfType<EnemyStudy>().OrderBy(e => e.transform.position.x).ToArray();

    [Fact]
    public void a_new_save_plays_the_tutorial_to_the_win_and_the_lobby_guide_to_its_end()
    {
        string save = enterTutorial();
        Assert.Equal(0, GameData.guideProgress);
        Assert.Contains("GameHUD/mubiao: 到达关底", Play.screen());
        // Item stock on entry. The steps below use index 0 for the health pack, 1 for the support
        // pack and 2 for the grenade.
        int[] items = GameData.itemData.Select(i => i.num).ToArray();

        walkIntoTrigger(0); // the grenade trigger: a tank comes 3 ahead
        Play.run("wait 0.5");
        EnemyStudy tank = enemies().Single(e => e.id == 2);
        // Precision 0 compares the rounded gap, so the tank has to stand about 3 ahead.
        Assert.Equal(3, tank.transform.position.x - at.x, 0);
        Assert.Equal(200, tank.hp);
        next();
        Assert.Equal(1, GameData.guideProgress);
        Assert.Same(GameHUD.Instance.guide_ShouLei, GuideControl.Instance.guideHand.parent);
        Play.run("click GameHUD.shouleiAtt", "click GameHUD.shouleiUp", "wait 2");
        Assert.Equal((2, items[2] - 1), (GameData.guideProgress, GameData.itemData[2].num));
        Assert.False(tank.gameObject.activeSelf); // one grenade and the tank is gone
        Assert.False(GuideControl.Instance.guideHand.gameObject.activeSelf);

        walkIntoTrigger(2); // the health-pack trigger: the guide takes 30% off the player for the pack to heal
        next();
        Assert.Equal(3, GameData.guideProgress);
        // 70% left after the guide takes 30% off. The pack then heals the player back to 1.
        Assert.Equal(0.7f, hp, 2);
        Assert.Same(GameHUD.Instance.guide_YinLiaoBao, GuideControl.Instance.guideHand.parent);
        Play.run("click GameHUD.useHpBox", "wait 0.5");
        Assert.Equal((4, items[0] - 1), (GameData.guideProgress, GameData.itemData[0].num));
        Assert.Equal(1, hp, 2);

        walkIntoTrigger(4); // the support trigger before the strong enemy
        next();
        Assert.Equal(5, GameData.guideProgress);
        Assert.Same(GameHUD.Instance.guide_ZhiYuanBao, GuideControl.Instance.guideHand.parent);
        Play.run("click GameHUD.useMissileBox", "wait 1");
        Assert.Equal((6, items[1] - 1), (GameData.guideProgress, GameData.itemData[1].num));
        EnemyStudy strong = enemies().Single(e => e.id == 4);
        Play.run("wait 5"); // the missiles fall, and 2 s after the last the level is won
        Assert.True(strong.hp < strong.maxHp);
        Assert.Equal(106, GameData.guideProgress);
        Assert.True(GameHUD.Instance.win && GameHUD.Instance.winPanel.activeSelf);

        Play.run("click GameHUD.backMap", "wait 4"); // the only way on from the tutorial: the Lobby, whose guide starts
        Assert.Equal(("Lobby", 107), (string.Join(",", Engine.loadedScenes), GameData.guideProgress));
        Play.start("Launcher", save); // a new run, in which no level was loaded: the save at the win enters the Lobby's guide
        Play.run("click StartHUD.enter", "wait 3");
        Assert.Equal(("Lobby", 107, null), (string.Join(",", Engine.loadedScenes), GameData.guideProgress, LevelControl.Instance));
        Assert.Contains("GuideControl/t_talkstr: " + talkText(107), Play.screen());
        next();
        Assert.Same(Lobby.Instance.yindao_qiangxie, GuideControl.Instance.guideHand.parent);
        Play.run("click Lobby.openXiangqing 1", "wait 1");
        Assert.Equal(109, GameData.guideProgress);
        Assert.Same(Lobby.Instance.yindao_shengji, GuideControl.Instance.guideHand.parent);
        int gold = GameData.gold;
        Play.run("click Lobby.upQiangxie", "wait 4");
        // The first upgrade takes the gun to level 1 and costs 300 gold.
        Assert.Equal((111, 1, gold - 300), (GameData.guideProgress, GameBean.qiangxieBean[0].lv, GameData.gold));
        Assert.Contains("GuideControl/t_talkstr: " + talkText(111), Play.screen());
        next();
        Assert.Equal((112, 5), (GameData.guideProgress, GameData.studyGunID));
        Play.noErrors();

        Play.start("Launcher", save); // kept: the Start screen now enters the Lobby
        Play.run("click StartHUD.enter", "wait 3");
        Assert.Equal(("Lobby", 112), (string.Join(",", Engine.loadedScenes), GameData.guideProgress));
    }

    [Fact]
    public void tutorial_enemies_patrol_take_hits_and_die_and_the_attack_button_also_passes_the_grenade_step()
    {
        enterTutorial();
        EnemyStudy[] e = enemies(); // ids 0 and 3 patrol 3 either side of where they stand, 4 stands
        Assert.Equal(new[] { (0, 100), (3, 250), (4, 300) }, e.Select(x => (x.id, x.hp)));
        // The enemy centres, in x order, must be exactly the list the level tracks.
        Assert.True(e.Select(x => x.centre).SequenceEqual(LevelControl.enemyList));
        float min = 99, max = -99;
        for (int i = 0; i < 100; i++)
        {
            Play.run("wait 0.1");
            (min, max) = (Math.Min(min, e[0].transform.position.x), Math.Max(max, e[0].transform.position.x));
            Assert.Equal(45, e[2].transform.position.x);
        }
        // within 3 of x 6 (a frame's step or two over before it turns), and its walk of 2 s or more in the 10 s covers 3 at least
        Assert.True(min > 2.8f && max < 9.2f && max - min > 2.5f, (min, max).ToString());

        e[1].gameObject.SetActive(false); // out of the way of the bullets that fly on past e[0]
        shootDown(e[0]); // id 0 goes at once; the others fall (their die clip) and then go
        e[1].gameObject.SetActive(true);
        Assert.False(e[0].gameObject.activeSelf);
        Assert.False(LevelControl.enemyList.Contains(e[0].centre));
        walkTo(e[1].transform.position.x - 1.5f);
        Play.run("button Att down"); // the knife: 99999 in the tutorial
        for (int i = 0; i < 8; i++) // kept in front of the player, whichever way it patrols
        {
            e[1].transform.position = at + Vector3.right * 1.2f;
            Play.run("wait 0.05");
        }
        Play.run("button Att up");
        Assert.True(e[1].IsDeath() && e[1].anim.IsPlaying("die"));
        Play.run("wait 1.5");
        Assert.False(e[1].gameObject.activeSelf);

        int hits = GameRunSetting.getPlayerHit(); // a tutorial enemy's attack box, on as its attack clip turns it on
        e[2].transform.position = at + Vector3.right;
        e[2].transform.Find("atkBox").gameObject.SetActive(true);
        Play.run("wait 0.1");
        Assert.True(GameRunSetting.getPlayerHit() > hits); // it hits the player
        Assert.Equal(1, hp, 2); // before the guide's step 7 the player is kept at full HP
        e[2].gameObject.SetActive(false);

        walkIntoTrigger(0);
        next();
        // Here the attack button, not the grenade button, moves the guide from 1 to 2.
        Play.run("button Att down", "wait 0.5", "button Att up", "wait 0.5");
        Assert.Equal(2, GameData.guideProgress);
        Assert.False(GuideControl.Instance.planeBack.activeSelf);
        float x = at.x;
        walk(0.5);
        Assert.True(at.x > x); // the stick works again
        Play.noErrors();
    }

    [Fact]
    public void the_tutorial_packs_give_their_items_and_under_simulated_billing_the_support_pack_opens_pack_6()
    {
        enterTutorial();
        int[] items = GameData.itemData.Select(i => i.num).ToArray();
        Play.run("click GameHUD.buyShouleiLibao", "wait 1"); // a grenade, the grenade talk and its tank
        Assert.Equal(items[2] + 1, GameData.itemData[2].num);
        Assert.False(GameHUD.Instance.shouleiLibao.activeSelf);
        Assert.Single(enemies(), x => x.id == 2);
        Assert.True(GuideControl.Instance.uiGuide.activeSelf);
        Play.run("click GameHUD.buyYiliaobaoLibao", "click GameHUD.buyZhiyuanbaoLibao");
        Assert.Equal((items[0] + 1, items[1] + 1), (GameData.itemData[0].num, GameData.itemData[1].num));
        // One support pack more than the stock on entry shows as 11.
        Assert.Equal("11", GameHUD.Instance.itemNum[1].text);

        // This switch is for the simulated-billing path. The support stock is emptied so that
        // closing pack 6 has to hand one out.
        GameData.kaiguan_moni1_17 = 1;
        GameData.itemData[1].num = 0;
        Play.run("click GameHUD.openZhiyuanbaoLibao");
        Assert.True(Libao.Instance.libao[5].gameObject.activeSelf && LevelControl.isPause);
        Play.run("click Libao.closeLibao6", "wait 1"); // closed: the support talk, and a support pack when none is left
        Assert.Equal((4, 1, false), (GameHUD.yindaoID, GameData.itemData[1].num, LevelControl.isPause));
        Assert.True(GuideControl.Instance.planeBack.activeSelf);
        Play.noErrors();
    }
}
