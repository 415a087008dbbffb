/*
 * Exercises the start screen: the sound toggles, daily sign-in and its paid version, server mail,
 * gift codes, the more-games, about and exit buttons, and enter. Tests that check persistence keep
 * the folder Play.start returns and start again on it, so only what the game saved survives. Paid
 * steps first call Billing.PaySdk.approveNextForTest so the next payment succeeds, and gift codes
 * go to the local server that Play starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests
{
    static StartHUD hud => StartHUD.Instance;

    [Fact]
    public void music_and_sound_toggles_switch_the_setting_the_music_and_the_save()
    {
        Play.start();
        AudioSource music = Music.Instance().MusicSource;
        Assert.True(music.isPlaying);
        // Turning both toggles off writes 0 into GameData, stops the music and saves both values
        // to PlayerPrefs.
        Play.run("set StartHUD.yinyue false", "set StartHUD.yinxiao false");
        Assert.Equal((0, 0), (GameData.yinyue, GameData.yinxiao));
        Assert.False(music.isPlaying);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Yinyue"), PlayerPrefs.GetInt("Yinxiao")));
        Play.run("set StartHUD.yinyue true");
        Assert.Equal(1, GameData.yinyue);
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Yinyue"));
        Play.noErrors();
    }

    [Fact]
    public void sign_in_grants_the_days_reward_once_a_day_and_the_next_reward_on_another_day()
    {
        string save = Play.start();
        int gold = GameData.gold, diamond = GameData.diamond;
        Play.run("click StartHUD.qiandao");
        Assert.Equal(gold + 500, GameData.gold);
        Assert.Equal(1, GameData.qiandaoNum);
        // A second tap on the same day is refused and grants nothing.
        Play.run("click StartHUD.qiandao");
        Assert.Contains("今日已领取", Play.screen());
        Assert.Equal(gold + 500, GameData.gold);

        // A restart on the same save and the same day still refuses, so the claim was stored and
        // not only held in memory.
        Play.start("Launcher", save);
        Play.run("click StartHUD.qiandao");
        Assert.Equal((gold + 500, 1), (GameData.gold, GameData.qiandaoNum));

        // Backdating the last sign-in by a day, in short-date form, makes the next tap a new day:
        // day two's reward of 10 diamonds, with the counter at 2.
        PlayerPrefs.SetString("QiandaoTime", System.DateTime.Now.AddDays(-1).ToShortDateString());
        PlayerPrefs.Save();
        Play.start("Launcher", save);
        Play.run("click StartHUD.qiandao");
        Assert.Equal((diamond + 10, 2), (GameData.diamond, GameData.qiandaoNum));
        Play.noErrors();
    }

    [Fact]
    public void buy_all_sign_in_grants_all_seven_days_when_paid()
    {
        Play.start();
        int gold = GameData.gold, diamond = GameData.diamond, hp = GameData.itemData[0].num, bomb = GameData.itemData[2].num;
        Billing.PaySdk.approveNextForTest();
        // One paid purchase grants all seven days' rewards at once; the checked totals are 1000
        // gold, 20 diamonds and 2 of each of the two items.
        Play.run("click StartHUD.qiandaoBuyAll");
        Assert.Contains("购买成功", Play.screen());
        Assert.Equal((gold + 1000, diamond + 20, hp + 2, bomb + 2), (GameData.gold, GameData.diamond, GameData.itemData[0].num, GameData.itemData[2].num));
        Play.noErrors();
    }

    [Fact]
    public void server_mail_is_listed_its_attachments_granted_once_and_shown_taken_after_a_restart()
    {
        string save = Play.start();
        GameData.mails.Add(new MailData { id = 3, type = 1, title = "补偿", fromName = "系统", context = "补偿", fujian = "0,100" });
        Play.run("click StartHUD.tabShezhiInfoPanel 3");
        Assert.False(hud.zanwuyoujian.activeSelf);
        // The tab lists three entries, so the empty-list notice stays hidden.
        Assert.Equal(3, hud.mailParent.childCount);
        Assert.Contains("公告", Play.screen());

        int gold = GameData.gold, diamond = GameData.diamond, hp = GameData.itemData[0].num;
        Play.run("click Youjian.open");
        Assert.Equal("欢迎来到游戏, 请收下礼物", hud.info.text);
        Assert.Equal("20", hud.mailInfoNum[1].text);
        // Opening the same mail a second time adds nothing, so the totals below reflect a single
        // grant.
        Play.run("click StartHUD.closeMailInfoPanel", "click Youjian.open", "click StartHUD.closeMailInfoPanel");
        Assert.Equal((gold + 1000, diamond + 20, hp + 2), (GameData.gold, GameData.diamond, GameData.itemData[0].num));
        Assert.True(GameData.mails[0].lingqu);
        // The taken mail is marked lingqu, and its id 1 is saved under oldMailIDs.
        Assert.Equal("1", PlayerPrefs.GetString("oldMailIDs"));
        Play.run("click Youjian@2.open"); // one attachment after three: the other slots hidden
        Transform slots = hud.mailInfoObj.GetChild(4);
        Assert.Equal((true, false, false), (slots.GetChild(0).gameObject.activeSelf, slots.GetChild(1).gameObject.activeSelf, slots.GetChild(2).gameObject.activeSelf));

        // After a restart the first mail shows the taken background mailBg[1], and opening it
        // again grants no gold.
        Play.start("Launcher", save);
        Play.run("click StartHUD.tabShezhiInfoPanel 3");
        Assert.Equal(hud.mailBg[1], hud.mailParent.GetChild(0).GetComponent<Image>().sprite);
        Play.run("click Youjian.open", "click StartHUD.closeMailInfoPanel");
        Assert.Equal(gold + 1000, GameData.gold);
        Play.noErrors();
    }

    [Fact]
    public void gift_code_empty_asks_for_one_a_code_of_the_server_grants_its_reward_once()
    {
        Play.start();
        Play.run("click StartHUD.cdkDuihuan");
        Assert.Contains("请输入兑换码！", Play.screen());

        int gold = GameData.gold, diamond = GameData.diamond;
        // The local server accepts WELCOME, which gives 500 gold and 10 diamonds and saves the
        // gold to PlayerPrefs straight away.
        Play.run("set StartHUD.cdkText WELCOME", "click StartHUD.cdkDuihuan", "wait 0.1");
        Assert.Equal((gold + 500, diamond + 10), (GameData.gold, GameData.diamond));
        Assert.Equal(gold + 500, PlayerPrefs.GetInt("Gold"));
        Play.run("click StartHUD.cdkDuihuan", "wait 0.1");
        Assert.Contains("兑换码无效或已使用", Play.screen());
        Assert.Equal(gold + 500, GameData.gold);
        Play.noErrors();
    }

    [Fact]
    public void more_games_about_and_exit()
    {
        Play.start();
        var log = new List<string>();
        System.Action<string> output = Debug.output;
        // Wraps the log output to capture its lines while still passing them on; the finally block
        // puts the original back for later tests.
        Debug.output = s => { log.Add(s); output(s); };
        try
        {
            Play.run("click StartHUD.showMoreGame", "click StartHUD.openGengduoyouxi", "click StartHUD.openTuichu");
            Assert.True(hud.gengduoyouxi.activeSelf);
            Assert.Contains("游戏版本：V1.0", hud.guanyu.text);
            // More games is opened as a URL under MyHttp.server, and the log is the only place it
            // shows.
            Assert.Contains("Application.OpenURL " + MyHttp.server + "/moregame", log);
            Assert.True(hud.tuichuPanel.activeSelf);
            Play.run("click StartHUD.exit");
            Assert.True(Application.quitRequested);
        }
        finally { Debug.output = output; }
        Play.noErrors();
    }

    [Fact]
    public void enter_loads_the_tutorial_until_guide_106_then_the_lobby()
    {
        Play.start();
        // A new save hasn't done the tutorial, so enter loads the tutorial level.
        Play.run("click StartHUD.enter", "wait 1");
        Assert.Equal("Level001", Engine.activeScene);
        Play.start();
        // At guide step 106, enter goes straight to the Lobby without any wait.
        GameData.guideProgress = 106;
        Play.run("click StartHUD.enter");
        Assert.Equal("Lobby", Engine.activeScene);
    }
}
