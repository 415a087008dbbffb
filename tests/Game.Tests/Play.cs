using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game in-process as the host does, with a fresh engine and a save folder of the test's own.</summary>
public static class Play
{
    /// <summary>The game server's stand-in, on a free loopback port; GAME_SERVER points the game at it before it starts.</summary>
    static Play()
    {
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string server = "http://" + port.LocalEndpoint;
        port.Stop();
        // Set before any start, so the game sees it when it boots.
        Environment.SetEnvironmentVariable("GAME_SERVER", server);
        Assert.True(GameServer.CdkServer.start(server));
    }

    public static string newSave() => Directory.CreateTempSubdirectory("game-test-").FullName;

    /// <summary>The save folder of the last start.</summary>
    public static string save;

    public static string start(string scene = "Launcher", string save = null)
    {
        // ??= also assigns the parameter, so the field, the boot and the return all use the same
        // folder.
        Play.save = save ??= newSave();
        GameHost.boot(save, scene);
        return save;
    }

    /// <summary>A level entered as the map enters it (the run Map.settingGameDate sets), for a player past the tutorial;
    /// before: what differs from that run, set before the level loads.</summary>
    public static LevelControl enterLevel(int guan, Action before = null)
    {
        start();
        // 112 places the player past the tutorial.
        GameData.guideProgress = 112;
        GameData.guanID = guan;
        // 12 levels to a chapter. Guan 13 gives chapter 1 and scene Level1_1.
        GameData.zhangID = guan / 12;
        LevelControl.levelData = GameData.levelData[guan];
        GameRunSetting.Reset();
        GameRunSetting.setGameMode(GameMode.GameNormal);
        GameRunSetting.setPlayer(0, 0, 0, 0, new[] { 0 });
        GameRunSetting.setPet(-1, 0);
        // Runs after the defaults so it can override them, and before the level loads.
        before?.Invoke();
        LoadLevel.loadLevel("Level" + guan / 12 + "_" + guan % 12);
        run("wait 2");
        return LevelControl.Instance;
    }

    /// <summary>Gold, diamonds and the three items, in the order of the reward types.</summary>
    public static int[] wealth() => new[] { GameData.gold, GameData.diamond, GameData.itemData[0].num, GameData.itemData[1].num, GameData.itemData[2].num };

    public static void run(params string[] commands)
    {
        foreach (string c in commands) Commands.run(c);
    }

    /// <summary>Every active text on the screen.</summary>
    public static string screen() => Commands.screen();

    /// <summary>
    /// The failure message lists every engine error.
    /// </summary>
    public static void noErrors() => Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
}
