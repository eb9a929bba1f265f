using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the README's start command does and drives it with its commands.</summary>
public static class TestHost
{
    public static readonly List<string> Log = new List<string>();

    /// <summary>A fresh start of the program: scenes registered, scene 0 loaded. keepPrefs is a restart.</summary>
    public static void Start(bool keepPrefs = false)
    {
        EngineHost.Reset();
        if (!keepPrefs)
        {
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "battlesim-tests.prefs");
            File.Delete(PlayerPrefs.FilePath);
        }
        PlayerPrefs.ResetCache();
        Log.Clear();
        Debug.LogHandler = Log.Add;
        Commands.Out = Log.Add;
        Program.RegisterScenes();
        EngineHost.LoadScene(0);
        EngineHost.Step();
    }

    /// <summary>Runs user commands and returns what they logged.</summary>
    public static List<string> Do(params string[] lines)
    {
        int from = Log.Count;
        foreach (string line in lines)
        {
            Commands.Execute(line);
        }
        return Log.Skip(from).ToList();
    }

    public static T Find<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }
}
