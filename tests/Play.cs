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
        return launch(game_open);
    }

    // A launch that keeps the saved progress.
    public static string launch(bool game_open = false)
    {
        game_loading.game_open = game_open;
        Pick_bubble.onces = false;
        return capture(Host.start);
    }

    // The menu, after the loading screen of a fresh install.
    public static void menu()
    {
        fresh();
        run("wait 10");
    }

    // A race of chapter 1 (unless told) from a fresh install, up to its briefing.
    public static void race(int level, int chapter = 1)
    {
        menu();
        start_race(level, chapter);
    }

    // The chosen level's race, through the loading screen, with the saved progress.
    public static string start_race(int level, int chapter = 1)
    {
        PlayerPrefs.SetInt("chapter", chapter);
        PlayerPrefs.SetInt("level", level);
        launch(game_open: true);
        return run("wait 10.1");
    }

    // Continue on the briefing, then 3-2-1-Go.
    public static void go() { run("tap Continue", "wait 4"); }

    public static bool shown(string name) { return Engine.objects.Exists(g => g.name == name && g.activeInHierarchy); }

    public static T get<T>(string name) { return Engine.objects.Find(g => g.name == name).GetComponent<T>(); }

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
