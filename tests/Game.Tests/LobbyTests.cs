/*
 * Drives the Lobby through scripted clicks and checks the saved game data, panels and red dots
 * that each action leaves behind. enter starts a fresh game, marks the tutorial as passed, runs an
 * optional setup callback, loads the Lobby and waits a second. Paid actions go through only after
 * PaySdk.approveNextForTest, which is called once before each purchase a test expects to succeed;
 * without it, wealth stays as it was. Most tests end with Play.noErrors.
 */
using System;
using System.Linq;
using Billing;
using Host;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// Short alias for the current Lobby instance, used throughout the assertions.
    /// </summary>
    static Lobby L => Lobby.Instance;

    /// <summary>A player past the tutorial enters the Lobby; before runs first, as a saved game would have it.</summary>
    internal static Lobby enter(Action before = null)
    {
        Play.start();
        // guideProgress is set before the setup callback, so a callback can still change it. It is
        // also set before loading, so the Lobby opens past the tutorial.
        GameData.guideProgress = 120;
        before?.Invoke();
        LoadLevel.loadNewLevel("Lobby");
        Play.run("wait 1");
        // Exactly one scene, Lobby, must be loaded after the one-second wait.
        Assert.Equal(new[] { "Lobby" }, Engine.loadedScenes);
        return L;
    }

    /// <summary>
    /// True only when the shop panel is up and showing the given tab. Tests use it to see that a
    /// purchase the player couldn't afford sent them to the right tab.
    /// </summary>
    static bool shopOpenAt(int tab) => Shop.Instance.shangchengPlane.activeSelf && Shop.Instance.toggle[tab].isOn;

    [Fact]
    public void a_hero_is_bought_with_diamonds_equipped_and_upgraded_with_gold_and_short_funds_open_the_shop_or_the_pack()
    {
        enter();
        // Buying hero 1 with no diamonds buys nothing and opens the shop on tab 2.
        Play.run("click Lobby.tabHero 1", "click Lobby.buyHero");
        Assert.Equal(0, GameBean.pifuBean[1].yongyou);
        Assert.True(shopOpenAt(2));
        Play.run("click Shop.closeShop", "wait 0.5");
        GameData.diamond = 1000;
        // The 1000 diamonds buy hero 1 with nothing left over. Equipping it sets zhuangbeiBean[5]
        // to hero 1 and takes hero 0 off.
        Play.run("click Lobby.buyHero", "click Lobby.zhuangbeiHero");
        Assert.Equal((1, 0, 1, 0), (GameBean.pifuBean[1].yongyou, GameData.diamond, GameBean.zhuangbeiBean[5].id, GameBean.pifuBean[0].zhuangbei));
        GameData.gold = 700;
        // With kaiguan_3 set, being 100 gold short of the 800 upgrade opens Libao's libao[0]
        // instead of the shop.
        GameData.kaiguan_3 = 1;
        Play.run("click Lobby.upHero");
        Assert.Equal(0, GameBean.pifuBean[1].lv);
        Assert.True(Libao.Instance.libao[0].gameObject.activeSelf);
        Play.run("click Libao.closeLibao1", "wait 0.5");
        GameData.gold = 800;
        Play.run("click Lobby.upHero", "wait 1");
        // The 800 gold is spent exactly, and the next level's price of 1600 is shown.
        Assert.Equal((1, 0), (GameBean.pifuBean[1].lv, GameData.gold));
        Assert.Contains("heroUpPrice: 1600", Play.screen());
        Assert.Contains("power: " + (60 + 80 + 240), Play.screen());
        Play.noErrors();
    }

    [Fact]
    public void the_paid_hero_and_one_key_max_are_granted_on_a_paid_call()
    {
        enter();
        // One approval covers the paid hero on tab 0. Equipping it shows heroYijianmanjiButton.
        PaySdk.approveNextForTest();
        Play.run("click Lobby.tabHero 0", "click Lobby.buyHero", "click Lobby.zhuangbeiHero");
        Assert.Equal((1, 2, true), (GameBean.pifuBean[2].yongyou, GameBean.zhuangbeiBean[5].id, L.heroYijianmanjiButton.activeSelf));
        GameData.diamond = 25;
        // Hero 2's first upgrade costs 20 diamonds: 25 - 20 = 5.
        Play.run("click Lobby.upHero");
        Assert.Equal((1, 5), (GameBean.pifuBean[2].lv, GameData.diamond));
        PaySdk.approveNextForTest();
        // A second approval lets yijianmanjiHero take the hero straight to level 5 and show
        // heroManji.
        Play.run("click Lobby.yijianmanjiHero 0", "wait 1");
        Assert.Equal(5, GameBean.pifuBean[2].lv);
        Assert.True(L.heroManji.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void knives_are_bought_equipped_upgraded_with_gold_and_diamonds_and_maxed_when_paid()
    {
        enter();
        Play.run("click Lobby.openXiangqing 0");
        Assert.True(L.jinzhanPanel.activeSelf);
        // The knife row named 1 is opened directly through its jinzhan component before buying.
        L.jinzhanPrefabsParent.Find("1").GetComponent<jinzhan>().open();
        Play.run("click Lobby.buyJinzhan");
        Assert.Equal(0, GameBean.jinzhanBean[1].yongyou);
        Assert.True(shopOpenAt(1));
        // 5800 gold covers buying, equipping and upgrading knife 1 with nothing left. Equipping it
        // also takes knife 0 off.
        GameData.gold = 5800;
        Play.run("click Lobby.buyJinzhan", "click Lobby.zhuangbeiJinzhan", "click Lobby.upJinzhan");
        Assert.Equal((1, 1, 1, 0), (GameBean.jinzhanBean[1].yongyou, GameBean.zhuangbeiBean[0].id, GameBean.jinzhanBean[1].lv, GameData.gold));
        Assert.Equal(0, GameBean.jinzhanBean[0].zhuangbei);
        GameData.diamond = 320;
        // Knife 2 costs diamonds. The 320 pay for the purchase and one upgrade, so the second
        // upgrade click leaves it at level 1.
        Play.run("click Lobby.tabJinzhan 2", "click Lobby.buyJinzhan", "click Lobby.upJinzhan", "click Lobby.upJinzhan");
        Assert.Equal((1, 1, 0), (GameBean.jinzhanBean[2].yongyou, GameBean.jinzhanBean[2].lv, GameData.diamond));
        PaySdk.approveNextForTest();
        // An approved yijianmanjiJinzhan raises knife 2 to level 5 and shows jinzhanManji.
        Play.run("click Lobby.yijianmanjiJinzhan 0", "wait 1");
        Assert.Equal(5, GameBean.jinzhanBean[2].lv);
        Assert.True(L.jinzhanManji.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void guns_are_bought_with_diamonds_and_gold_equipped_in_both_slots_and_upgraded()
    {
        enter();
        // The 420 diamonds fund gun 3 now and gun 5 with its first upgrade later. Equipping gun 3
        // puts it in zhuangbeiBean[1] and takes gun 0 off.
        GameData.diamond = 420;
        Play.run("click Lobby.openXiangqing 1");
        L.qiangxiePrefabsParent.Find("3").GetComponent<qiangxie>().open();
        Play.run("click Lobby.buyQiangxie", "click Lobby.zhuangbeiQiangxie");
        Assert.Equal((1, 3, 0), (GameBean.qiangxieBean[3].yongyou, GameBean.zhuangbeiBean[1].id, GameBean.qiangxieBean[0].zhuangbei));
        GameData.gold = 1500;
        // After openXiangqing 2, gun 1, bought with the 1500 gold, goes into zhuangbeiBean[2] and
        // that slot's star shows.
        Play.run("click Lobby.openXiangqing 2", "click Lobby.tabQiangxie 1", "click Lobby.buyQiangxie", "click Lobby.zhuangbeiQiangxie", "click Lobby.upQiangxie");
        Assert.Equal((1, 1, 1, 0), (GameBean.qiangxieBean[1].yongyou, GameBean.zhuangbeiBean[2].id, GameBean.qiangxieBean[1].lv, GameData.gold));
        Assert.True(L.zhuangbeiqiangxie2StarObj.activeSelf);
        Play.run("click Lobby.tabQiangxie 5", "click Lobby.buyQiangxie", "click Lobby.upQiangxie");
        Assert.Equal((1, 1, 0), (GameBean.qiangxieBean[5].yongyou, GameBean.qiangxieBean[5].lv, GameData.diamond));
        // With no diamonds left, a further upgrade stays at level 1 and opens the shop on tab 2.
        Play.run("click Lobby.upQiangxie");
        Assert.Equal(1, GameBean.qiangxieBean[5].lv);
        Assert.True(shopOpenAt(2));
        PaySdk.approveNextForTest();
        Play.run("click Lobby.yijianmanjiQiangxie 0");
        Assert.Equal(5, GameBean.qiangxieBean[5].lv);
        Play.noErrors();
    }

    [Fact]
    public void a_daily_task_advances_with_upgrades_and_is_claimed_once()
    {
        enter(() =>
        {
            // Today's three tasks are set to table rows 2, 0 and 1 before loading, so the first
            // row of the list is task 2.
            for (int i = 0; i < 3; i++) GameBean.renwuBean[i] = new RenwuBean { index = new[] { 2, 0, 1 }[i] };
        });
        GameData.gold = 5000;
        // Two knife upgrades are not enough to light renwuHongdian. The gun upgrade that follows
        // makes three and finishes the task.
        Play.run("click Lobby.openXiangqing 0", "click Lobby.upJinzhan", "click Lobby.upJinzhan");
        Assert.False(L.renwuHongdian.activeSelf);
        Play.run("click Lobby.openXiangqing 1", "click Lobby.upQiangxie", "click Lobby.openRenwu");
        Transform row = L.renwuList[0];
        Assert.True(L.renwuHongdian.activeSelf);
        // Child 6 of the row shows while the task can be claimed; child 7 shows once it has been
        // claimed.
        Assert.True(row.GetChild(6).gameObject.activeSelf);
        Assert.Contains("(3/3)", Play.screen());
        int gold = GameData.gold;
        Play.run("click Lobby.lingquRenwu 0");
        Assert.Equal(gold + 600, GameData.gold);
        // Another upgrade after claiming must not move jindu past 3 or bring the claim back.
        Play.run("click Lobby.upQiangxie");
        Assert.Equal((1, 3), (GameBean.renwuBean[0].lingqu, GameBean.renwuBean[0].jindu));
        Assert.False(row.GetChild(6).gameObject.activeSelf);
        Assert.True(row.GetChild(7).gameObject.activeSelf);
        Assert.False(L.renwuHongdian.activeSelf);

        var drawn = new System.Collections.Generic.HashSet<int>(); // a new day's three tasks, drawn from the whole table
        // Between them, 100 calls of initRenwu must draw every row of renwuData.
        for (int i = 0; i < 100; i++) { GameBean.initRenwu(); drawn.UnionWith(GameBean.renwuBean.Select(r => r.index)); }
        Assert.Equal(GameData.renwuData.Count, drawn.Count);
        Play.noErrors();
    }

    [Fact]
    public void an_achievement_is_reached_by_buying_knives_and_claimed_once()
    {
        enter();
        GameData.gold = 5000;
        GameData.diamond = 300;
        // Buying knife 1 with gold alone does not reach the achievement; buying knife 2 as well
        // does.
        Play.run("click Lobby.openXiangqing 0", "click Lobby.tabJinzhan 1", "click Lobby.buyJinzhan");
        Assert.False(L.chengjiuHongdian.activeSelf);
        Play.run("click Lobby.tabJinzhan 2", "click Lobby.buyJinzhan", "click Lobby.openChengjiu");
        Assert.True(L.chengjiuHongdian.activeSelf);
        // Achievement 12 is listed first while it can be claimed and is at position 15 once
        // claimed.
        Transform row = L.chengjiuPrefabsParent.Find("12");
        Assert.Equal((row, true), (row.parent.GetChild(0), row.GetChild(5).gameObject.activeSelf));
        // The claim is made through the row's Chengjiulingqu component, and the panel is opened
        // again before the order is checked.
        row.GetComponent<Chengjiulingqu>().chengjiuLingqu();
        Play.run("click Lobby.openChengjiu");
        Assert.Equal((50, 1), (GameData.diamond, GameBean.chengjiuBean[12].lingqu));
        Assert.Equal((row, false, true), (row.parent.GetChild(15), row.GetChild(5).gameObject.activeSelf, row.GetChild(7).gameObject.activeSelf));
        Assert.False(L.chengjiuHongdian.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void signing_in_gives_the_day_reward_once_and_a_first_day_needs_no_make_up()
    {
        enter();
        // Signing in on a first day brings gold from the 600 a new game holds to 1100.
        Play.run("click Lobby.openQiandao", "click Lobby.qiandao");
        Assert.True(L.qiandaoPanel.activeSelf);
        Assert.Equal((1100, 1, 1), (GameData.gold, GameData.qiandaoNum, GameData.jinriqiandao));
        Assert.True(L.qiandaoPrefabsParent.GetChild(0).GetChild(3).gameObject.activeSelf);
        // Pressing qiandao again changes nothing, and neither does buqian, since no day was
        // missed. Both put their message on screen.
        Play.run("click Lobby.qiandao", "click Lobby.buqian");
        Assert.Equal((1100, 1, 0), (GameData.gold, GameData.qiandaoNum, GameData.buqianNum));
        Assert.Contains("今日已签到", Play.screen());
        Assert.Contains("暂时不需要补签", Play.screen());
        Play.noErrors();
    }

    [Fact]
    public void make_up_sign_in_after_today_s_pays_diamonds_for_the_missed_day_s_reward()
    {
        enter(() =>
        {
            // The last visit was five days ago, with one day signed in and 10 diamonds held.
            GameData.oneTime = DateTime.Now.AddDays(-5).ToString();
            GameData.qiandaoNum = 1;
            GameData.diamond = 10;
        });
        int grenades = GameData.itemData[0].num;
        Play.run("click Lobby.openQiandao", "click Lobby.qiandao", "click Lobby.buqian"); // today's: 10 diamonds; a missed day's for exactly its 20: 2 grenades
        // Today's sign-in brings diamonds to 20 and qiandaoNum to 2. The first make-up spends all
        // 20 and brings qiandaoNum to 3.
        Assert.Equal((3, 1, 0, grenades + 2), (GameData.qiandaoNum, GameData.buqianNum, GameData.diamond, GameData.itemData[0].num));
        // Each make-up costs more than the last: the next one is shown at 40.
        Assert.Contains("buqianPrice: 40", Play.screen());
        GameData.diamond = 40;
        Play.run("click Lobby.buqian"); // the next costs the 40 shown
        Assert.Equal((4, 2, 0), (GameData.qiandaoNum, GameData.buqianNum, GameData.diamond));
        // After that, further presses of qiandao and buqian leave the counts where they were.
        Play.run("click Lobby.qiandao", "click Lobby.buqian");
        Assert.Equal((4, 2, 1), (GameData.qiandaoNum, GameData.buqianNum, GameData.jinriqiandao));
        Play.noErrors();
    }

    [Fact]
    public void online_rewards_become_claimable_after_their_minutes_and_are_claimed_in_order()
    {
        enter();
        // SaveData.miao is set three short of 5 * 60. A claim right away gives nothing and the red
        // dot stays off until a 4 s wait passes the mark.
        SaveData.miao = 5 * 60 - 3;
        Play.run("click Lobby.openZianxianjiangli", "click Zaixianjiangli.lingquItem");
        Assert.Equal(0, GameData.zaixianLingqu[0]);
        Assert.False(L.zaixianjiangliHongdian.activeSelf);
        Play.run("wait 4");
        Assert.True(L.zaixianjiangliHongdian.activeSelf);
        // Moving miao to 898 and waiting 3 s passes 15 * 60 = 900, the second reward's mark.
        SaveData.miao = 15 * 60 - 2;
        Play.run("wait 3");
        int before = Play.wealth().Sum();
        // One click takes only the first unclaimed reward. The dot stays on because the second is
        // also due.
        Play.run("click Zaixianjiangli.lingquItem");
        Assert.Equal(new[] { 1, 0, 0 }, GameData.zaixianLingqu.Take(3));
        Assert.True(Play.wealth().Sum() > before && L.zaixianjiangliHongdian.activeSelf);
        // Two more clicks take only the second reward; the third is not yet due, and its remaining
        // time is shown.
        Play.run("click Zaixianjiangli.lingquItem", "click Zaixianjiangli.lingquItem", "wait 1");
        Assert.Equal(new[] { 1, 1, 0 }, GameData.zaixianLingqu.Take(3));
        Assert.False(L.zaixianjiangliHongdian.activeSelf);
        Assert.Contains("还需15分钟就可以领取奖励", Play.screen());
        Play.noErrors();
    }

    [Fact]
    public void the_shop_answers_unpaid_and_grants_gold_and_diamonds_on_a_paid_call_even_with_a_pack_s_pay_dialog_open()
    {
        enter();
        // A pack's pay dialog is opened first. Unapproved gold and diamond purchases then leave
        // the starting 600 gold and 0 diamonds and put a message on screen.
        Play.run("click Libao.openPay 9", "click Lobby.openShop 0", "click Shop.buyGold 0", "click Shop.buyDiamond 2");
        Assert.Equal((600, 0), (GameData.gold, GameData.diamond));
        Assert.Contains("支付失败", Play.screen());
        // Each approval covers one purchase: gold pack 0 adds 2000 and diamond pack 2 adds 150.
        PaySdk.approveNextForTest();
        Play.run("click Shop.buyGold 0");
        PaySdk.approveNextForTest();
        Play.run("click Shop.buyDiamond 2");
        Assert.Equal((2600, 150), (GameData.gold, GameData.diamond));
        // buyZiyuan is left set on Libao after these shop purchases.
        Assert.True(Libao.Instance.buyZiyuan);
        Play.noErrors();
    }

    [Fact]
    public void what_only_a_paid_purchase_reaches_is_refused_from_a_click_and_grants_nothing()
    {
        enter();
        int[] before = Play.wealth();
        // Each handler that only a completed payment should reach answers a click with the same
        // refusal text, built from the command name before the space.
        foreach (string paid in new[] { "Shop.buyGoldOK 0", "Shop.buyDiamondOK 3", "Lobby.yijianmanjiOK", "GameData.buyHeroOK 2", "Libao.buyLibaoOK3" })
            Assert.Equal(paid.Split(' ')[0] + " is reached only by a paid purchase\n", Commands.run("click " + paid));
        // Play.wealth is compared whole, so no gold, diamond or item count may change.
        Assert.Equal(before, Play.wealth());
        Assert.Equal((0, 0), (GameBean.pifuBean[2].yongyou, GameBean.pifuBean[1].yongyou));
        Play.noErrors();
    }

    [Fact]
    public void the_notice_board_shows_paid_packs_are_granted_and_free_packs_give_their_items()
    {
        // A notice added before loading opens gonggaoPanel at once and puts its text on screen.
        enter(() => GameData.notice.Add("维护公告"));
        Assert.True(Libao.Instance.gonggaoPanel.activeSelf);
        Assert.Contains("维护公告", Play.screen());
        // openLibaoButton 0 shows libao[2]. Its approved buyLibao3 grants hero 1, knife 2 and gun
        // 5 together and closes every pack panel.
        Play.run("click Libao.closeGonggao", "click Lobby.openLibaoButton 0");
        Assert.True(Libao.Instance.libao[2].gameObject.activeSelf);
        PaySdk.approveNextForTest();
        Play.run("click Libao.buyLibao3", "wait 0.5");
        Assert.Equal((1, 1, 1), (GameBean.pifuBean[1].yongyou, GameBean.jinzhanBean[2].yongyou, GameBean.qiangxieBean[5].yongyou));
        Assert.False(L.libao1.activeSelf || Libao.libaoOpen || Libao.Instance.gonggaoPanel.activeSelf);

        int[] items = GameData.itemData.Select(i => i.num).ToArray();
        // Free pack 8 is opened, bought, claimed and closed, taking gold from 600 to 700, diamonds
        // to 10 and items 0 and 2 up by one each. libao[5] shows next.
        Play.run("click Libao.openLibao8", "click Libao.buyLibao8", "click Libao.openLingqulibao 2", "click Libao.closeYiliaolibao 2");
        Assert.Equal((700, 10, items[0] + 1, items[2] + 1), (GameData.gold, GameData.diamond, GameData.itemData[0].num, GameData.itemData[2].num));
        Assert.True(Libao.Instance.libao[5].gameObject.activeSelf);
        // The pay dialog for 9, with choice 1, shows that pack's name and price. The approved
        // second press grants 10 of item 1 and hides libao[5].
        Play.run("click Libao.openPay 9", "click Libao.setXuanzhong 1");
        Assert.Contains("超值礼包", Play.screen());
        Assert.Contains("10元", Play.screen());
        PaySdk.approveNextForTest();
        Play.run("click Libao.setXuanzhong 1", "wait 0.5");
        Assert.Equal(items[1] + 10, GameData.itemData[1].num);
        Assert.False(Libao.Instance.libao[5].gameObject.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void red_dots_follow_what_can_be_upgraded()
    {
        // Setting gold to 0 before loading leaves both equipment red dots off.
        enter(() => GameData.gold = 0);
        Assert.False(L.zhuangbeiHongdian[0].activeSelf || L.zhuangbeiHongdian[1].activeSelf);
        PaySdk.approveNextForTest();
        // An approved gold pack 3 lights the dots for slots 0 and 1 and the first knife row's dot,
        // but slot 2's dot stays off.
        Play.run("click Lobby.openShop 0", "click Shop.buyGold 3");
        Assert.True(L.zhuangbeiHongdian[0].activeSelf && L.zhuangbeiHongdian[1].activeSelf);
        Assert.True(L.jinzhanPrefabsParent.GetChild(0).GetChild(3).gameObject.activeSelf);
        Assert.False(L.zhuangbeiHongdian[2].activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void back_closes_the_details_then_leaves_for_the_start_screen_and_enter_goes_to_the_map()
    {
        enter();
        // From the details view, exit goes back to heroPanel1 with every hero model shown, and the
        // Lobby stays active. A second exit leaves for Start.
        Play.run("click Lobby.openXiangqing 0", "click Lobby.exit", "wait 1");
        Assert.True(L.heroPanel1.activeSelf && L.hero.All(h => h.activeSelf));
        Assert.Equal("Lobby", Engine.activeScene);
        Play.run("click Lobby.exit");
        Assert.Equal("Start", Engine.activeScene);
        // Entering again starts a fresh game, from which enterGame goes to Map.
        enter();
        Play.run("click Lobby.enterGame");
        Assert.Equal("Map", Engine.activeScene);
    }

    [Fact]
    public void the_hero_model_turns_on_a_drag_and_plays_its_win_pose_and_voice_on_a_tap()
    {
        enter();
        Transform model = L.hero[0].transform;
        // A 100-pixel drag to the left over 0.3 s turns the model to a y rotation of 280.
        Play.run("mouse 640 360", "key Mouse0 down", "mouse 540 360", "wait 0.3", "key Mouse0 up", "wait 0.2");
        Assert.Equal(280, model.rotation.eulerAngles.y, 1);
        Assert.NotEqual("Win", model.GetComponent<Animator>().state);
        // A press and release with no movement counts as a tap: it plays Win and the touch_yh
        // sound and leaves the rotation as it was.
        Play.run("mouse 640 360", "key Mouse0 down", "key Mouse0 up");
        Assert.Equal("Win", model.GetComponent<Animator>().state);
        Assert.Contains("touch_yh", Music.Instance().ss.GetComponents<AudioSource>().SelectMany(a => a.played));
        Assert.Equal(280, model.rotation.eulerAngles.y, 1);
        Play.noErrors();
    }
}
