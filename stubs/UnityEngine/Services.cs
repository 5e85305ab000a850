// Stand-in for Unity's static services: Time, Screen, Application, Debug, PlayerPrefs,
// RenderSettings and SceneManager. Output goes to the console; PlayerPrefs to a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime = Engine.frame_time;
        public static float timeSinceLevelLoad;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        // A device build, never the editor.
        public static bool isEditor => false;
        public static void Quit() { Console.WriteLine("application quit"); Engine.quit = true; }
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // Saved to a file in the working folder, so progress survives a restart.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> all()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path))
                {
                    var p = line.Split('\t');
                    values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
                }
            return values;
        }

        static void set(string key, object value)
        {
            all()[key] = value;
            File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
                + Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        static T get<T>(string key, T missing) { return all().TryGetValue(key, out object v) && v is T t ? t : missing; }

        public static void SetInt(string key, int value) { set(key, value); }
        public static void SetFloat(string key, float value) { set(key, value); }
        public static void SetString(string key, string value) { set(key, value); }
        public static int GetInt(string key) { return get(key, 0); }
        public static string GetString(string key) { return get(key, ""); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
            File.Delete(path);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { Engine.pending = sceneBuildIndex; }
    }
}
