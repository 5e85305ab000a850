// Stand-in for the AdMob SDK (GoogleMobileAds.Api). No network: an ad loads at once (unless a test
// makes it fail), Show prints one line and the viewer closes it straight away. The banner only keeps
// shown or hidden.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public enum AdSize { SmartBanner }
    public enum AdPosition { Top }

    public class BannerView
    {
        public bool shown;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { shown = true; }
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
    }

    public class InterstitialAd
    {
        readonly string unit;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { unit = adUnitId; }

        // How many of the next loads fail, raising OnAdFailedToLoad; only a test sets it.
        public static int failures;

        public void LoadAd(AdRequest request)
        {
            if (failures > 0) { failures--; OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs()); }
            else loaded = true;
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: AdMob interstitial " + unit);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }
}
