using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game in-process as the host does, with a fresh engine and a save folder of the test's own.</summary>
public static class Play
{
    public static string newSave() => Directory.CreateTempSubdirectory("game-test-").FullName;

    public static string start(string scene = "Launcher", string save = null)
    {
        save ??= newSave();
        GameHost.boot(save, scene);
        return save;
    }

    public static void run(params string[] commands)
    {
        foreach (string c in commands) Commands.run(c);
    }

    /// <summary>Every active text on the screen.</summary>
    public static string screen() => Commands.screen();

    public static void noErrors() => Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
}
