using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game run in its own data folder, started and driven through the host as the
/// program does; every command must leave no script error behind.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Data);
        Environment.SetEnvironmentVariable("GAME_SERVER_OFFLINE", null);
        Environment.SetEnvironmentVariable("GAME_STUDIO_HOST", null);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", "en");
        Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
        UnityEngine.Debug.Quiet = true;
    }

    protected void Start(int seed = 1)
    {
        Host.Start(seed);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Runs the commands and returns what they print.</summary>
    protected string Run(params string[] commands)
    {
        string printed = "";
        foreach (string c in commands)
        {
            printed += Host.Run(c);
            Assert.Empty(Engine.Errors);
        }
        return printed;
    }

    /// <summary>The text of the one active label at that path.</summary>
    protected string Label(string path)
    {
        GameObject go = Host.Find(path);
        Assert.NotNull(go);
        return go.GetComponent<UILabel>().text;
    }

    /// <summary>A new player from the boot screen to the first monster.</summary>
    protected void NewPlayer()
    {
        Start();
        Run("wait 1", "click newAccountBtn", "wait 2", "click passPanel/closeBtn", "wait 6", "click checkinPanel/closeBtn");
    }

    public void Dispose()
    {
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
