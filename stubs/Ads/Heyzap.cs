// Stand-in for the Heyzap SDK. No network: its ads are available once started; Show prints one
// line.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;
        public static void Start(string publisherId, int flags) { started = true; }
    }

    public static class HZInterstitialAd
    {
        public static bool IsAvailable() { return HeyzapAds.started; }
        public static void Show() { Console.WriteLine("ad: Heyzap interstitial"); }
    }

    public static class HZIncentivizedAd
    {
        public static bool IsAvailable() { return HeyzapAds.started; }
        public static void Show() { Console.WriteLine("ad: Heyzap incentivized"); }
    }
}
