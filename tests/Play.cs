// Runs host commands for the tests, as a player types them, and returns what the host printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A first launch on a fresh install.
    public static string fresh(bool game_open = false)
    {
        PlayerPrefs.DeleteAll();
        game_loading.game_open = game_open;
        Pick_bubble.onces = false;
        return capture(Host.start);
    }

    public static string run(params string[] commands)
    {
        return capture(() => { foreach (var c in commands) Host.run(c); });
    }

    static string capture(Action act)
    {
        var before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }
}
