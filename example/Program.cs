using System;
using UnityEngine;

/// <summary>
/// The example host: loads the scene named on the command line (Menu when none is) and reads commands from
/// standard input until it ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.RegisterScenes();
        EngineHost.LoadScene(args.Length > 0 ? args[0] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.Execute(line);
        }
    }
}
