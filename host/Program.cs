// The Unity player's part, and no more: points the engine stand-in at Resources/ and a data
// folder, creates the first scene (an object with the game's own start, GameStart), runs frames,
// prints the log and each scene that is loaded, and stops after the number of frames given.
// Scenes after the first are engine assets that the project doesn't hold: they load empty.
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 100;
        string root = AppContext.BaseDirectory;
        while (root != null && !Directory.Exists(Path.Combine(root, "Resources")))
            root = Path.GetDirectoryName(root);
        if (root == null)
        {
            Console.Error.WriteLine("No Resources/ folder above " + AppContext.BaseDirectory);
            return 1;
        }
        UnityHost.ResourcesPath = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") ?? Path.Combine(root, "Resources");
        UnityHost.DataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(root, "data");
        Console.WriteLine("Resources: " + UnityHost.ResourcesPath);
        Console.WriteLine("Data:      " + UnityHost.DataPath);

        UnityHost.LogMessage += (type, message) => Console.WriteLine("[" + type + "] " + message);
        UnityHost.LevelLoaded += name => Console.WriteLine("[scene] " + name + " loaded (an engine asset: it holds nothing here)");

        new GameObject("00_Start").AddComponent<GameStart>();
        UnityHost.RunFrames(frames);
        Console.WriteLine("Stopped after " + frames + " frames, in scene " + Application.loadedLevelName + ".");
        return UnityHost.Errors.Count == 0 ? 0 : 2;
    }
}
