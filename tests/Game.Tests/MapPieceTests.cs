using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using static InLevel;

/// <summary>A level entered as the map enters it, and a player's moves in it.</summary>
public static class InLevel
{
    // The level as the map enters it, for a player past the tutorial; before runs after the boot, before the level loads.
    public static LevelControl enter(int guan, System.Action before = null)
    {
        Play.start();
        GameData.guideProgress = 112;
        GameData.guanID = guan;
        GameData.zhangID = guan / 12;
        LevelControl.levelData = GameData.levelData[guan];
        GameRunSetting.Rest();
        GameRunSetting.setGameMode(GameMode.GameNormal);
        GameRunSetting.setPlayer(0, 0, 0, 0, new[] { 0 });
        GameRunSetting.setpet(-1, 0);
        before?.Invoke();
        LoadLevel.loadLevel("Level" + guan / 12 + "_" + guan % 12);
        Play.run("wait 2");
        return LevelControl.Instance;
    }

    public static Vector3 at => LevelControl.Instance.player.position;
    public static float hp => GameHUD.Instance.hp.fillAmount;
    public static void walk(double seconds, int dir = 1) => Play.run("axis Horizontal " + dir, "wait " + seconds, "axis Horizontal 0", "wait 0.3");
    public static void shoot(double seconds) => Play.run("button Att down", "wait " + seconds, "button Att up", "wait 0.3");
}

public class MapPieceTests
{
    readonly ITestOutputHelper o;
    public MapPieceTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void explore()
    {
        LevelControl lc = enter(4, () => GameData.kaiguan_6 = 1);
        walk(0.5);
        o.WriteLine("at " + at);
        shoot(0.2);
        o.WriteLine("crate " + (GameObject.Find("crate") != null));
        walk(2.3);
        o.WriteLine("at " + at + " lift " + GameObject.Find("lift").transform.position);
        Play.run("axis Horizontal 1", "key Space down", "key Space up", "wait 0.5", "axis Horizontal 0", "wait 0.5");
        o.WriteLine("at " + at + " parent " + lc.player.parent?.name);
        Play.run("wait 4");
        o.WriteLine("at " + at + " lift " + GameObject.Find("lift").transform.position + " parent " + lc.player.parent?.name);
        walk(1);
        o.WriteLine("at " + at + " parent " + lc.player.parent?.name);
        BlockControl b = Object.FindObjectOfType<BlockControl>();
        shoot(0.1);
        Play.run("wait 0.5");
        o.WriteLine("block " + b.hpSlider.value + " table " + GameData.mBlock["level0_4"]);
        shoot(5);
        o.WriteLine("block " + (b != null));
        walk(1);
        o.WriteLine("at " + at + " libao " + Libao.libaoOpen + " pause " + LevelControl.isPause);
        Play.run("click Libao.buyLibao8", "wait 0.5");
        o.WriteLine("gold " + GameData.gold + " d " + GameData.diamond + " pause " + LevelControl.isPause);
        walk(1.5);
        o.WriteLine("at " + at + " hole " + LevelControl.isInHoleDead + " fuhuo " + GameHUD.Instance.fuhuoPanel.activeSelf);
        o.WriteLine(string.Join("\n", Engine.errors));
    }
}
