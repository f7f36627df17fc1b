using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example with its own preferences file, and runs commands as standard input would.
public static class Game
{
    public static void Start(int scene, string prefs = null)
    {
        PlayerPrefs.path = prefs ?? Path.GetTempFileName();
        Host.Begin(scene);
    }

    public static void Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Host.Command(line);
    }

    public static T Find<T>(string name) { return Engine.Find(name).GetComponent<T>(); }
}
