using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test runs on a cleared engine stand-in, with the project's Resources/
/// and a data folder of its own (PlayerPrefs), and can boot the game through its own start.
/// </summary>
public abstract partial class GameTest : IDisposable
{
    /// <summary>
    /// One data folder per test object, so saved games and PlayerPrefs of one test never reach
    /// another; Dispose deletes it.
    /// </summary>
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // Walks up from the build output through parent folders until one holds the project's
        // Resources folder.
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "Resources")))
            root = Path.GetDirectoryName(root);
        UnityHost.ResourcesPath = Path.Combine(root, "Resources");
        UnityHost.DataPath = dataPath;
        UnityHost.Reset();
        ResetGameStatics();
        // A fixed seed makes every random draw of the game repeat from run to run.
        UnityEngine.Random.seed = 1;
    }

    /// <summary>
    /// Each test is a fresh run of the game: the scripts' static fields get back the values they
    /// had when the program started (taken once, before any test ran; collections are copied).
    /// </summary>
    static void ResetGameStatics()
    {
        // The first snapshot is kept in a static field for the whole test process, so later tests
        // restore the same start values and never the values an earlier test left.
        if (initialStatics == null)
        {
            initialStatics = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(GameStart).Assembly.GetTypes())
            {
                // Open generic types have no static fields that can be read, so they are skipped.
                if (type.ContainsGenericParameters) continue;
                // Static constructors run first, so the snapshot holds their values and not the
                // fields' defaults.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral)
                        initialStatics.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
            }
        }
        foreach (KeyValuePair<FieldInfo, object> initial in initialStatics)
        {
            FieldInfo field = initial.Key;
            // A readonly static can't be given a new object, so its collection is refilled in
            // place; other fields get a fresh copy, which keeps the snapshot itself unchanged.
            if (!field.IsInitOnly)
                field.SetValue(null, Copy(initial.Value));
            else if (initial.Value is Array)
                Array.Copy((Array)initial.Value, (Array)field.GetValue(null), ((Array)initial.Value).Length);
            else if (initial.Value is IList && !(initial.Value is Array))
            {
                IList list = (IList)field.GetValue(null);
                list.Clear();
                foreach (object o in (IList)initial.Value) list.Add(o);
            }
            else if (initial.Value is IDictionary)
            {
                IDictionary dictionary = (IDictionary)field.GetValue(null);
                dictionary.Clear();
                foreach (DictionaryEntry e in (IDictionary)initial.Value) dictionary.Add(e.Key, e.Value);
            }
        }
    }

    static List<KeyValuePair<FieldInfo, object>> initialStatics;

    /// <summary>
    /// Arrays are cloned and generic lists, dictionaries and hash sets rebuilt through their copy
    /// constructor; the copy is shallow, so elements are shared. Any other value is returned as it
    /// is.
    /// </summary>
    static object Copy(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        if (value != null && value.GetType().IsGenericType && (value is IList || value is IDictionary || value.GetType().GetGenericTypeDefinition() == typeof(HashSet<>)))
            return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    public void Dispose()
    {
        // The handler was only added if Scenes was used.
        if (scenes != null)
            UnityHost.LevelLoaded -= BuildScene;
        UnityHost.Reset();
        if (Directory.Exists(dataPath))
            Directory.Delete(dataPath, true);
    }

    /// <summary>
    /// What the scenes this test visits hold, by scene name: built each time the game loads the scene
    /// (a scene is an engine asset, and loads empty).
    /// </summary>
    protected Dictionary<string, Action> Scenes
    {
        get
        {
            if (scenes == null)
            {
                scenes = new Dictionary<string, Action>();
                UnityHost.LevelLoaded += BuildScene;
            }
            return scenes;
        }
    }

    Dictionary<string, Action> scenes;

    void BuildScene(string name)
    {
        Action build;
        if (scenes.TryGetValue(name, out build)) build();
    }

    /// <summary>Ends this run of the game and starts a fresh one on the same data folder.</summary>
    protected static void Restart()
    {
        UnityHost.Reset();
        ResetGameStatics();
    }

    /// <summary>Runs the game's start until it has loaded the save-slot scene.</summary>
    protected static void Boot()
    {
        new GameObject("00_Start").AddComponent<GameStart>();
        // The game gets at most 300 frames to reach the save-slot scene.
        Assert.True(UnityHost.RunUntil(() => Application.loadedLevelName == LevelLoader.recordSceneName, 300));
    }

    /// <summary>Runs frames for the given seconds of game time.</summary>
    protected static void Run(float seconds)
    {
        // Rounds up, so at least the given time passes: with a frame time of 0.02 s, 0.05 s runs 3
        // frames.
        UnityHost.RunFrames(Mathf.CeilToInt(seconds / UnityHost.FrameTime));
    }

    protected static T NewObject<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>A new object under the parent, with its component of the kind given (the one it already has, as Transform).</summary>
    protected static T NewChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // Every GameObject already has a Transform, so that component is taken and not added.
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }
}
