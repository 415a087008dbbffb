/*
 * Exercises losing inside a level through the game's own UI. When the player dies or runs out of
 * time, a revive offer appears; the revive costs 200 diamonds, or opens the shop's diamond offer
 * when the player has fewer. Declining it brings up the loss panel and then the gold grab. Each
 * test enters a level with Play.enterLevel, drives it with Play.run and ends with Play.noErrors,
 * which fails if any engine error was logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static InLevel;

public class LoseTests
{
    /// <summary>
    /// True when the shop's third toggle is on and its first is off; the tests read this as the
    /// diamond offer being open.
    /// </summary>
    static bool diamondOffer => Shop.Instance.toggle[2].isOn && !Shop.Instance.toggle[0].isOn;

    [Fact]
    public void losing_offers_revive_which_spends_diamonds_or_opens_the_diamond_offer_else_the_loss_and_its_gold_grab()
    {
        LevelControl lc = Play.enterLevel(2, () => GameData.kaiguan_qiangjinbi_20 = 1);
        noEnemies();
        GameHUD h = GameHUD.Instance;
        player p = lc.playerObj;
        // Subtracting the full maximum HP takes the player straight to zero.
        p.setHit(-p.getHpMax());
        Play.run("wait 0.5");
        // The revive offer comes first and pauses the level; the loss panel stays hidden until the
        // offer is declined.
        Assert.True(h.lose && h.fuhuoPanel.activeSelf && LevelControl.isPause && !h.losePanel.activeSelf);

        GameData.diamond = 150; // short of the 200 a revive costs
        Play.run("click GameHUD.fuhuo", "wait 0.5");
        Assert.True(diamondOffer && h.fuhuoPanel.activeSelf);

        GameData.diamond = 250;
        int packs = GameData.itemData[ItemData.ID_Hp].num, bombs = GameData.itemData[ItemData.ID_Bomb].num;
        Play.run("click GameHUD.fuhuo", "wait 0.5");
        // 250 less the 200 the revive costs leaves 50; the revive also refills HP and adds 2
        // health packs and 2 bombs.
        Assert.Equal((50, 1f, packs + 2, bombs + 2), (GameData.diamond, hp, GameData.itemData[ItemData.ID_Hp].num, GameData.itemData[ItemData.ID_Bomb].num));
        Assert.False(h.lose || h.fuhuoPanel.activeSelf || LevelControl.isPause);
        walk(0.5);
        Assert.True(at.x > 1); // playing again

        // dead again, no revive: the loss, then the gold grab; tapping fast turns it into the 36000 gold offer
        Play.run("wait 3"); // past the 3 s of cover after a revive
        p.setHit(-p.getHpMax());
        // Closing the revive panel declines it, and the loss panel takes its place.
        Play.run("wait 0.5", "click GameHUD.closeFuhuo", "wait 0.1");
        Assert.True(h.losePanel.activeSelf && !h.fuhuoPanel.activeSelf);
        Play.run("wait 1.5");
        Assert.True(h.loseObj.gameObject.activeSelf && h.goldPanel.activeSelf);
        // Taps at most 20 times, stopping as soon as the close button appears.
        for (int i = 0; i < 20 && !h.goldClose.activeSelf; i++) Play.run("click GameHUD.qiangjinbi", "wait 0.1"); // the tap button then goes
        Assert.Equal("x36000", h.goldNumText.text);
        int gold = GameData.gold;
        Billing.PaySdk.approveNextForTest();
        Play.run("click GameHUD.buyGold", "wait 0.1");
        Assert.Equal(gold + GameData.goldData[3].num + h.goldNum, GameData.gold); // the 40000 pack and the taps' gold
        Assert.False(h.goldPanel.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void running_out_of_time_offers_revive_with_a_minute_more_and_pause_stops_the_level()
    {
        LevelControl lc = Play.enterLevel(4); // 1-5: reach the end within 120 s
        noEnemies();
        lc.mapTime = 1.5f;
        Play.run("wait 1");
        Assert.True(GameHUD.Instance.lose && GameHUD.Instance.fuhuoPanel.activeSelf && !lc.isRun);
        GameData.diamond = 200;
        Play.run("click GameHUD.fuhuo", "wait 0.5");
        // The revive adds a minute of time, and the half second waited afterwards leaves between
        // 59 and 60 s.
        Assert.True(lc.isRun && lc.mapTime < 60 && lc.mapTime > 59);

        Play.run("click GameHUD.openPause");
        float left = lc.mapTime, x = at.x;
        walk(1);
        Assert.True(LevelControl.isPause && GameHUD.Instance.pausePanel.activeSelf);
        // While the level is paused, a second of walking moves neither the clock nor the player.
        Assert.Equal((left, x), (lc.mapTime, at.x));
        Play.run("click GameHUD.closePause");
        walk(1);
        Assert.True(!GameHUD.Instance.pausePanel.activeSelf && lc.mapTime < left - 1 && at.x > x + 2);
        Play.noErrors();
    }

    [Fact]
    public void the_item_shop_spends_diamonds_and_restart_back_to_lobby_or_map_load_their_scenes()
    {
        LevelControl lc = Play.enterLevel(2);
        GameData.diamond = 1250;
        int[] items = GameData.itemData.Take(3).Select(i => i.num).ToArray();
        Play.run("click GameHUD.buyItem 0", "click GameHUD.buyItem 1", "click GameHUD.buyItem 2"); // 5 packs, grenades, support for 300, 400, 500
        Assert.Equal(50, GameData.diamond);
        Assert.Equal(items.Select(n => n + 5), GameData.itemData.Take(3).Select(i => i.num));
        Assert.Contains("GameHUD/itemNum2: " + (items[2] + 5), Play.screen());
        Assert.False(diamondOffer);
        Play.run("click GameHUD.buyItem 0");
        // With only 50 left, the 300-diamond pack can't be paid for, so nothing is spent and the
        // diamond offer opens instead.
        Assert.Equal(50, GameData.diamond);
        Assert.True(diamondOffer);

        Play.run("click GameHUD.chonglai", "wait 2");
        // Restart reloads level 2 as Level0_2 (2 / 12 = 0, 2 % 12 = 2) with the HUD scene beside
        // it, so a new LevelControl replaces the old one.
        Assert.Equal(new[] { "Level0_2", "Game_HUD" }, Engine.loadedScenes);
        Assert.NotSame(lc, LevelControl.Instance);
        Play.run("click GameHUD.backLobby", "wait 2");
        Assert.Equal("Lobby", Engine.activeScene);
        // Going back to the lobby left the level, so the level is entered again before the map
        // button is tried.
        Play.enterLevel(2);
        Play.run("click GameHUD.backMap", "wait 2");
        Assert.Equal("Map", Engine.activeScene);
        Play.noErrors();
    }
}
