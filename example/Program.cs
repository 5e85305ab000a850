// The host: what the Unity player would be. Builds the scenes, runs frames and turns typed
// commands into taps and driving.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int i = Array.IndexOf(args, "--screen");
        if (i >= 0 && i + 1 < args.Length)
        {
            var size = args[i + 1].Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }
        Host.start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            if (!Host.run(line)) break;
    }
}
