using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
        // A new process starts the game's statics afresh.
        UnitElement.ClearList();
        typeof(RewardVideo).GetField("_lastClick", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, default(DateTime));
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

    /// <summary>What the show command prints for PATH.</summary>
    public static string Show(string path)
    {
        return string.Join("\n", Do("show " + path));
    }

    public static T Service<T>() where T : Service
    {
        return ServiceManager.GetInstance().GetService<T>();
    }

    public static T Find<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }
}
