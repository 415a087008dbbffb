/*
 * Checks the level map as reached after the tutorial. It covers the elite tab's lock, locked and
 * open levels, the item shop, entering a level through the loading scene, the paid pre-level pack,
 * the try-on levels and the two ways back to the lobby. toMap starts a new save, sets
 * guideProgress to 1000 and loads the Map scene; open taps a level's button. The tests then press
 * the map's buttons through Play.run and read GameData, GameBean and GameRunSetting to see what
 * changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
    // Past the tutorial, as the Lobby's enterGame leaves it.
    internal static Map toMap()
    {
        Play.start();
        GameData.guideProgress = 1000;
        LoadLevel.loadNewLevel("Map");
        Play.run("wait 0.5");
        Assert.Equal("Map", Engine.activeScene);
        return Map.Instance;
    }

    // The level's button on the map, as a player taps it.
    static void open(int id) => Play.run("click OpenLevel@" + id + ".open");

    [Fact]
    public void elite_waits_for_level_10_and_a_level_shows_its_tip_or_its_objective()
    {
        Map map = toMap();
        // Level 10 is not cleared yet, so the elite tab leaves guanType at 0 and shows its unlock
        // tip.
        Play.run("click Map.tabNandu 1");
        Assert.Equal(0, GameData.guanType);
        Assert.Contains("通关普通关第10关后开启", Play.screen());

        open(5);
        Assert.Contains("请通关第5关", Play.screen());
        Assert.False(map.levelInfoPanel.activeSelf);

        GameData.power = 321;
        // A star on index 9, the tenth level, opens the elite tab; index 13's elite stars are set
        // to 0.
        GameBean.levelBean[9].star = 1;
        GameBean.levelBean[13].starYX = 0;
        Play.run("click Map.tabNandu 1", "wait 0.5");
        Assert.Equal(1, GameData.guanType);
        // Switching tabs resets the selected level to 0.
        Assert.Equal(0, GameData.guanID);
        open(13);
        Assert.True(map.levelInfoPanel.activeSelf);
        Assert.Equal(13, GameData.guanID);
        // Index 13 falls in chapter 13 / 12 = 1 and is shown as 14, one past its index.
        Assert.Equal(1, GameData.zhangID);
        Assert.Equal("14", map.levelID.text);
        Assert.Equal("找到" + "<color=#0cff00ff>3</color>个宝箱", map.levelMubiaoText[0].text);
        // The required power is the level's power multiplied by heroLevelNum, truncated to an int.
        Assert.Equal("" + (int)(GameData.levelData[13].power * GameData.heroLevelNum), map.levelPower.text);
        Assert.Equal("321", map.power.text);

        Play.run("click Map.closeLevelInfo", "wait 0.5");
        Assert.False(map.levelInfoPanel.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void items_cost_300_400_500_diamonds_for_5_or_open_the_diamond_offer()
    {
        Map map = toMap();
        GameData.diamond = 1250;
        int[] before = GameData.itemData.Select(i => i.num).ToArray();
        Play.run("click Map.buyItem 0", "click Map.buyItem 1", "click Map.buyItem 2");
        // 1250 − 300 − 400 − 500 = 50, paying for the three five-item packs in order.
        Assert.Equal(50, GameData.diamond);
        Assert.Equal(new[] { before[0] + 5, before[1] + 5, before[2] + 5 }, GameData.itemData.Take(3).Select(i => i.num));
        Assert.Equal("已拥有" + (before[2] + 5) + "个", map.yiyongyouNum[1].text);

        Assert.False(Shop.Instance.diamondObj.activeSelf);
        // 50 diamonds can't cover 300, so nothing is spent and the shop opens on its diamond page.
        Play.run("click Map.buyItem 0");
        Assert.Equal(50, GameData.diamond);
        Assert.True(Shop.Instance.shangchengPlane.activeSelf && Shop.Instance.diamondObj.activeSelf);
        Play.noErrors();
    }

    [Fact]
    public void enter_sets_the_run_and_goes_through_loading_into_the_level_with_its_hud()
    {
        toMap();
        GameBean.levelBean[13].star = 0;
        GameData.shenmiIndex = 1;
        GameBean.zhuangbeiBean[2].id = 5;
        // Level index 13 is not yet cleared, mystery reward 1 is chosen, and equipment slot 2 is
        // set to id 5.
        Play.run("click Map.openLevelInfo 13", "click Map.enterGame 0");
        Assert.Equal("Map", Engine.activeScene);   // power too low: the hero trial panel instead
        Assert.True(Map.Instance.yingchuangPanel.activeSelf);

        GameData.power = 99999;
        Play.run("click Map.enterGame 0");
        // With enough power the Loading scene comes first and names the target: Level1_1 for index
        // 13 (13 / 12 = 1, 13 % 12 = 1).
        Assert.Equal("Loading", Engine.activeScene);
        Assert.Equal("Level1_1", LoadLevel.sceneName);
        Play.run("wait 0.02", "wait 0.02");
        // After two short waits the loading bar shows a partial percentage, from 1 to 99.
        Assert.Matches("Loading/text: [1-9][0-9]?%", Play.screen());
        Play.run("wait 1");
        Assert.Equal("Level1_1", Engine.activeScene);

        Assert.Same(GameData.levelData[13], LevelControl.levelData);
        Assert.Equal(GameMode.GameNormal, GameRunSetting.getGameMode());
        // The hero comes from slot 5 and its level from that hero's skin entry; the knife comes
        // from slot 0, and the guns from slot 1 and slot 2's id 5.
        Assert.Equal(GameBean.zhuangbeiBean[5].id, GameRunSetting.getPlayerID());
        Assert.Equal(GameBean.pifuBean[GameBean.zhuangbeiBean[5].id].lv, GameRunSetting.getPlayerLv());
        Assert.Equal(GameBean.zhuangbeiBean[0].id, GameRunSetting.getKnifeID());
        Assert.Equal(new[] { GameBean.zhuangbeiBean[1].id, 5 }, GameRunSetting.getGunIDs());
        Assert.Equal(GameData.shenmijiangliData[1].type, GameRunSetting.getGameBuff().type);
        Assert.Equal(GameData.shenmijiangliData[1].num, GameRunSetting.getGameBuff().value);
        // The chosen mystery reward becomes the run's buff, and the index goes back to -1 once it
        // is used.
        Assert.Equal(-1, GameData.shenmiIndex);
        Assert.Contains("Game_HUD", Engine.loadedScenes);
    }

    [Fact]
    public void with_the_trial_switch_the_pre_level_pack_is_offered_and_paid_grants_the_set_and_starts()
    {
        Map map = toMap();
        GameData.kaiguan_moni1_17 = 1;
        GameBean.pifuBean[2].yongyou = 1;
        Play.run("click Map.openLevelInfo 0", "click Map.enterGame 0");
        // With the trial switch on and skin 2 owned, entering opens the pack offer instead of
        // starting the level.
        Assert.True(map.lingqu.activeSelf && map.itemObj[1].activeSelf);
        Assert.Equal("￥20.00", map.lingquPrice.text);

        Billing.PaySdk.approveNextForTest();
        Play.run("click Map.buyLibao", "wait 1");
        // The paid pack grants skin 1, melee weapon 2 and gun 5, then loads level 0 as Level0_0.
        Assert.Equal(1, GameBean.pifuBean[1].yongyou);
        Assert.Equal(1, GameBean.jinzhanBean[2].yongyou);
        Assert.Equal(1, GameBean.qiangxieBean[5].yongyou);
        Assert.Equal("Level0_0", Engine.activeScene);
        Assert.Equal(GameMode.GameNormal, GameRunSetting.getGameMode());
    }

    [Fact]
    public void levels_3_and_5_are_try_on_levels_while_their_hero_is_missing()
    {
        toMap();
        GameData.power = 99999;
        GameBean.levelBean[2].star = 0;
        GameBean.levelBean[4].star = 0;
        Play.run("click Map.openLevelInfo 2", "click Map.enterGame 0", "wait 1");
        // Uncleared level index 2 loads its own try-on scene rather than the chapter scene, in
        // try-on mode with map id 2 and level type 4.
        Assert.Equal("Level003", Engine.activeScene);
        Assert.Equal(GameMode.GameTryOnMap, GameRunSetting.getGameMode());
        Assert.Equal(2, GameRunSetting.getTryOnMapID());
        Assert.Equal(4, LevelControl.levelData.type);

        LoadLevel.loadNewLevel("Map");
        Play.run("wait 0.5", "click Map.openLevelInfo 4", "click Map.enterGame 0", "wait 1");
        Assert.Equal("Level005", Engine.activeScene);
        Assert.Equal(4, GameRunSetting.getTryOnMapID());
    }

    [Fact]
    public void back_and_up_back_return_to_the_lobby_up_back_opening_the_cheapest_upgrade()
    {
        toMap();
        Play.run("click Map.back", "wait 0.5");
        Assert.Equal("Lobby", Engine.activeScene);
        // Plain back leaves the gun slot's background unchanged, which sets up the contrast with
        // up back below.
        Assert.NotSame(Lobby.Instance.wuqiBgSprite[1], Lobby.Instance.zhuangbeiBg[1].sprite);

        LoadLevel.loadNewLevel("Map");
        Play.run("wait 0.5", "click Map.upBack", "wait 0.5");
        Assert.Equal("Lobby", Engine.activeScene);
        Assert.False(Lobby.up);
        // the pistol's 300 gold is cheaper than the knife's 500: the gun slot's details open
        Assert.Same(Lobby.Instance.wuqiBgSprite[1], Lobby.Instance.zhuangbeiBg[1].sprite);
        Play.noErrors();
    }
}
