using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example with its own preferences file, and runs commands as standard input would.
// Unless a test starts the leaderboard stand-in, the leaderboard's requests go to a closed local port.
public static class Game
{
    public static void Start(int scene, string prefs = null)
    {
        if (Environment.GetEnvironmentVariable("http_proxy") == null) Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        PlayerPrefs.path = prefs ?? Path.GetTempFileName();
        Host.Begin(scene);
    }

    public static void Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Host.Command(line);
    }

    public static T Find<T>(string name) { return Engine.Find(name).GetComponent<T>(); }
}
