/*
 * Starts the game through the Play harness and checks that a first launch reaches the Start scene
 * with every data table loaded, and that progress written to the save is read back after a
 * restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void start_shows_the_logos_loads_every_table_and_reaches_the_start_scene()
    {
        Play.start();
        Assert.Equal(new[] { "Start" }, Engine.loadedScenes);
        Assert.Equal(48, GameData.levelData.Count);
        Assert.Equal(3, GameData.pifuData.Count);
        Assert.Equal(30, GameData.qiandaoData.Count);
        Assert.Equal(GameData.pifuData.Count, GameBean.pifuBean.Count);
        Assert.NotEmpty(BulletData.gunMaker);
        Assert.True(FrameworkInit.Instance);
        Play.noErrors();
    }

    [Fact]
    public void progress_saved_is_read_back_after_a_restart()
    {
        string save = Play.start();
        GameData.gold = 4321;
        GameBean.qiangxieBean[0].lv = 3;
        (GameBean.qiangxieBean[0].zidanNum, GameBean.qiangxieBean[0].danjiaNum) = (7, 2);
        SaveData.save();
        // SaveData.save runs before the restart, so the values set above are in the save that the
        // first start returned, which Launcher is now given.
        Play.start("Launcher", save);
        Assert.Equal(4321, GameData.gold);
        Assert.Equal((3, 7, 2), (GameBean.qiangxieBean[0].lv, GameBean.qiangxieBean[0].zidanNum, GameBean.qiangxieBean[0].danjiaNum));
    }
}
