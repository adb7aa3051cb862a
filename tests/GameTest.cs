using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test runs on a cleared engine stand-in, with the project's Resources/
/// and a data folder of its own (PlayerPrefs), and can boot the game through its own start.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "Resources")))
            root = Path.GetDirectoryName(root);
        UnityHost.ResourcesPath = Path.Combine(root, "Resources");
        UnityHost.DataPath = dataPath;
        UnityHost.Reset();
    }

    public void Dispose()
    {
        UnityHost.Reset();
        if (Directory.Exists(dataPath))
            Directory.Delete(dataPath, true);
    }

    /// <summary>Runs the game's start until it has loaded the save-slot scene.</summary>
    protected static void Boot()
    {
        new GameObject("00_Start").AddComponent<GameStart>();
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.recordSceneName, 300));
    }

    /// <summary>Runs frames for the given seconds of game time.</summary>
    protected static void Run(float seconds)
    {
        UnityHost.RunFrames(Mathf.CeilToInt(seconds / UnityHost.FrameTime));
    }

    protected static T NewObject<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
