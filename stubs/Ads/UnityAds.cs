// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No network: ready once
// initialised; Show prints one line and reports `result` to the callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialised;
        // How the viewer ends the next videos; a test may set Skipped or Failed.
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) { initialised = true; }
        public static bool IsReady() { return initialised; }
        public static bool IsReady(string placementId) { return initialised; }
        public static void Show() { Show("video", null); }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: Unity Ads " + placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}
