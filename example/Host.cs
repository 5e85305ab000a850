// The host's side of the engine: starting the game and the typed commands tap, wait, drive, back,
// look and quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Resets the engine, gives it Scenes.build as the scene builder, then loads build index 0 (the
    /// loading scene in Scenes.build) and runs one frame. The builder is assigned before the first
    /// load.
    /// </summary>
    public static void start()
    {
        Engine.reset();
        Engine.build = Scenes.build;
        Engine.load(0);
        Engine.frame();
    }

    // Runs one command; false once the host should stop.
    public static bool run(string line)
    {
        // Splitting on spaces with RemoveEmptyEntries means repeated or leading spaces yield no
        // empty words. A blank line gives zero words, which returns true so the host keeps
        // reading.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // The words after the command are rejoined with single spaces. For example, "tap Free 50"
        // looks for the button named "Free 50", and "tap  Free   50" finds the same one.
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "tap": tap(rest); break;
            case "wait": frames(seconds(words), null); break;
            // Nitro is on if any later word is "nitro". The seconds must still come first, as in
            // "drive 3 nitro", because words[1] is always parsed as the time.
            case "drive": drive(seconds(words), words.Contains("nitro"), false); break;
            case "back": drive(seconds(words), false, true); break;
            case "look": look(); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
        // Any command except quit ends the host once Engine.quit is set, so a tap that quits the
        // game also stops the input loop in Program.Main.
        return !Engine.quit;
    }

    static float seconds(string[] words)
    {
        // The invariant culture makes "2.5" mean two and a half seconds whatever the machine's
        // locale. With no second word the time is 1 second, and a word that is not a number makes
        // float.Parse throw.
        return words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1;
    }

    static void frames(float seconds, Action before)
    {
        // The frame count is the time divided by Engine.frame_time, rounded. For example, 1 s at
        // 0.02 s a frame runs 50 frames. Zero or negative times run none, and the loop stops early
        // once Engine.quit is set.
        for (int n = (int)Math.Round(seconds / Engine.frame_time); n > 0 && !Engine.quit; n--)
        {
            // The per-frame action runs before each frame, so the inputs drive sets are already in
            // place when the frame updates the cars.
            before?.Invoke();
            Engine.frame();
        }
    }

    // Clicks a button as a touch would: only one that is shown and can be tapped.
    static void tap(string name)
    {
        // Several buttons share a name, such as the menu's "Close" and "Rate" buttons. So every
        // object with that exact name and a Button is collected, and the tap goes to whichever of
        // them is active.
        var buttons = Engine.objects.Where(g => g.name == name && g.GetComponent<Button>() != null).ToList();
        GameObject shown = buttons.FirstOrDefault(g => g.activeInHierarchy);
        // The checks run in order: no such button, then none shown, then shown but not
        // interactable. Only a button that passes all three is clicked.
        if (buttons.Count == 0) Console.WriteLine("tap " + name + ": no such button");
        else if (shown == null) Console.WriteLine("tap " + name + ": refused, it is hidden");
        else if (!shown.GetComponent<Button>().interactable) Console.WriteLine("tap " + name + ": refused, it cannot be tapped now");
        else
        {
            // Invoking onClick runs the listeners added by Scenes.button directly. One frame
            // follows so their effects are updated before the next command.
            shown.GetComponent<Button>().onClick.Invoke();
            Engine.frame();
            // A new scene shows once its scripts have started.
            if (Time.timeSinceLevelLoad == 0) Engine.frame();
        }
    }

    // Holds the gas and steers the player's car along the waypoints, forward or the other way round.
    static void drive(float seconds, bool nitro, bool backwards)
    {
        var race = Object.FindObjectOfType<Race_Manager>();
        // Only the race scene has a Race_Manager with a player car. Elsewhere drive prints a
        // message and runs no frames.
        if (race == null || race.player == null)
        {
            Console.WriteLine("there is no car to drive here");
            return;
        }
        RCC_CarControllerV3 car = race.player;
        // This is the same container lookup that my_ai and RCC_AICarController do in Awake, so the
        // host, the player's tracker and the opponents all follow one route.
        var route = Object.FindObjectOfType<RCC_AIWaypointsContainer>().waypoints;
        // The search starts one waypoint before the one my_ai heads for. Adding route.Count before
        // subtracting keeps the index non-negative: with 8 waypoints and currentWaypoint 0, (0 + 8
        // - 1) % 8 = 7.
        int behind = (my_ai.access.currentWaypoint + route.Count - 1) % route.Count;
        frames(seconds, () =>
        {
            // Going backwards, the target steps one waypoint further back each time the car comes
            // within RCC_AICarController.reach of it, wrapping from 0 to the last waypoint.
            if (backwards && Vector3.Distance(car.transform.position, route[behind].position) < RCC_AICarController.reach)
                behind = (behind + route.Count - 1) % route.Count;
            // Going forwards, the target is re-read every frame from my_ai, so it follows my_ai as
            // its Update advances the waypoint.
            Vector3 target = route[backwards ? behind : my_ai.access.currentWaypoint].position;
            // The car is turned straight at the target only while it can be controlled, the same
            // condition under which RCC_CarControllerV3.Update moves it.
            if (car.canControl) car.transform.rotation = Quaternion.LookRotation(target - car.transform.position);
            // Full gas: RCC_CarControllerV3 then moves maxspeed / 3.6 metres a second along its
            // forward direction. For example, 150 km/h is about 41.7 m/s.
            car.gasInput = 1;
            // Nitro is pressed at most once a drive. It waits until the HUD's Nitro button is
            // interactable and the flag is not already on, and clearing the local nitro prevents a
            // second press.
            if (nitro && race.NitroButton.interactable && !RCC_MobileButtons.access.nitro)
            {
                RCC_MobileButtons.access.nitro = true;
                nitro = false;
            }
        });
        // After the frames, gas and nitro are released. RCC_CarControllerV3.Update then stops
        // moving the car, and RCC_MobileButtons.Update turns boostInput off on the next frame.
        car.gasInput = 0;
        RCC_MobileButtons.access.nitro = false;
    }

    // Prints what the screen shows.
    static void look()
    {
        // Every active object in Engine.objects is listed, each component in its own order.
        // Inactive panels and hidden buttons print nothing.
        foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
            foreach (var c in g.GetComponents<Component>())
            {
                // Text and Image print only when enabled, while TextMesh, Slider, Button and
                // Camera print either way. Other components give null and are skipped. Numbers use
                // invariant formats: a fill of 0.5 prints "0.500" and a slider value of 2.5 prints
                // "2.5".
                string shown = c switch
                {
                    Text t when t.enabled => "text " + g.name + ": " + t.text,
                    TextMesh m => "textmesh " + g.name + ": " + m.text,
                    Image i when i.enabled => "image " + g.name + ": " + (i.sprite?.name ?? "none") + ", fill " + i.fillAmount.ToString("0.000", CultureInfo.InvariantCulture),
                    Slider s => "slider " + g.name + ": " + s.value.ToString("0.###", CultureInfo.InvariantCulture) + " of " + s.maxValue.ToString("0.##", CultureInfo.InvariantCulture)
                        + (s.image?.sprite != null ? ", " + s.image.sprite.name : ""),
                    Button b => "button " + g.name + ": " + (b.interactable ? "can be tapped" : "cannot be tapped"),
                    Camera k => "camera " + g.name + ": field of view " + k.fieldOfView.ToString(CultureInfo.InvariantCulture),
                    _ => null
                };
                if (shown != null) Console.WriteLine(shown);
            }
        // The skybox is printed once, after all the objects.
        if (RenderSettings.skybox != null) Console.WriteLine("skybox: " + RenderSettings.skybox.name);
    }
}
