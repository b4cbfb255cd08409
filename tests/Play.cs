using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host as its users do: a fresh engine, a scene loaded, typed commands, and what they printed.
/// </summary>
public static class Play
{
    private static bool registered;

    /// <summary>Forgets everything, saves the given prefs, then loads the scene.</summary>
    public static void Start(string scene, params (string key, int value)[] prefs)
    {
        EngineHost.Reset();
        if (!registered)
        {
            Host.RegisterScenes();
            registered = true;
        }
        foreach ((string key, int value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        EngineHost.LoadScene(scene);
    }

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    public static string Do(string commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in commands.Split('\n'))
            {
                Host.Execute(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
