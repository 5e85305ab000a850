// The scenes, built in code the way the scene files would build them: build index 0 (loading),
// 1 (menu) and 2 (race). Art is blank placeholders named for what they show.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Index 0 builds the loading scene, 1 the menu, and any other index the race. The log's name
    /// table covers indices 0 to 2 only.
    /// </summary>
    public static void build(int index)
    {
        if (index == 0) loading();
        else if (index == 1) menu();
        else race();
        Console.WriteLine("scene " + index + " loaded: " + new[] { "loading", "menu", "race" }[index]);
    }

    /// <summary>
    /// The parent is set before the position, so at is relative to the parent. Activity is set
    /// last, after the object is placed.
    /// </summary>
    static GameObject make(string name, GameObject parent = null, bool active = true, Vector3 at = default)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = at;
        g.SetActive(active);
        return g;
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        var t = make(name, parent).AddComponent<Text>();
        t.text = value;
        return t;
    }

    static Image image(string name, GameObject parent, string sprite, bool active = true)
    {
        var i = make(name, parent, active).AddComponent<Image>();
        // Every image gets its own new Sprite, named for what it shows.
        i.sprite = new Sprite(sprite);
        return i;
    }

    static Button button(string name, GameObject parent, UnityAction click, bool active = true)
    {
        var b = make(name, parent, active).AddComponent<Button>();
        // The click delegate becomes the button's only listener when it is built.
        b.onClick.AddListener(click);
        return b;
    }

    static Slider slider(string name, GameObject parent, string sprite, bool active = true)
    {
        var s = make(name, parent, active).AddComponent<Slider>();
        // The slider's image is on its own object and starts disabled. So look reports it only as
        // part of the Slider line, never as a separate image.
        s.image = s.gameObject.AddComponent<Image>();
        s.image.sprite = new Sprite(sprite);
        s.image.enabled = false;
        return s;
    }

    // The audio manager's prefab: inactive, with one source per sound.
    static GameObject audio_prefab()
    {
        // Each call makes a new inactive object, so the loading scene and the race each get their
        // own audio prefab.
        var g = make("Audio Manager", null, false);
        var a = g.AddComponent<Audio_Mngr>();
        a.bg_music = g.AddComponent<AudioSource>();
        a.click = g.AddComponent<AudioSource>();
        a.switch_sound = g.AddComponent<AudioSource>();
        a.swiss = g.AddComponent<AudioSource>();
        a.pickup = g.AddComponent<AudioSource>();
        a.ready = g.AddComponent<AudioSource>();
        return g;
    }

    static void loading()
    {
        var canvas = make("Loading Canvas");
        var l = make("Loading").AddComponent<game_loading>();
        // The loading scene has a fill bar, a slider and the audio prefab, all handed to
        // game_loading.
        l.filler = image("Loading Bar", canvas, "loading bar");
        l.sb = slider("Loading Slider", canvas, "buggy");
        l.Am = audio_prefab();
    }
}
