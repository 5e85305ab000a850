/*
 * Puts three ad networks (AdMob, Heyzap and Unity Ads) behind one shared instance whose private
 * constructor starts the SDKs, loads a hidden banner and requests an AdMob interstitial. Game code
 * calls the public show methods at points such as level loading, a win, a loss, a pause or an
 * exit, and each method picks whichever network has an ad ready and falls back to another. The
 * interstitial is destroyed and requested again whenever it closes or fails to load, so the field
 * holds the latest request. Rewarded Unity videos report back through callbacks that grant coins
 * or a reward only when playback finished.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Heyzap;

public class AdsManager{

	// ID section
	#region Ads providers ID section

	public const string AdmobBannerID = "ca-app-pub-3940256099942544/6300978111"; //test banner id
	public const string AdmobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID"; // Interstitial android ID
	public const string AdmobLoadingID = "YOUR_ADMOB_LOADING_INTERSTITIAL_ID"; // Loading interstitial android ID


	// Check ID here : https://dashboard.heyzap.com/publisher/apps
	public const string HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID"; //Heyzap Android ID

	//Check ID here : https://unity3d.com/fr/services/ads
	public const string UnityGameID = "YOUR_UNITY_GAME_ID";



	#endregion


	// Singelton init
	#region Singleton Section

	private static AdsManager _manager = new AdsManager();

	//Setup Ads network when called
	private AdsManager()
	{
		//Start admob AdsManager
		MobileAds.Initialize("YOUR_ADMOB_APP_ID"); // android id

		// Heyzap is started only outside the Unity editor, while AdMob and Unity Ads are started
		// in both.
		if(!Application.isEditor)
		{
			//Start Heyzap
			HeyzapAds.Start(HeyzapPublisherID,HeyzapAds.FLAG_NO_OPTIONS);
		}
		// Unity Ad network
		Advertisement.Initialize(UnityGameID,false);

		// The banner loads here but stays hidden until ShowBanner is called, and the interstitial
		// starts loading at once so it may be ready by the first show call.
		RequestBanner();
		RequestInterstitial();
	}


	public static AdsManager defaultManager
	{
		get{
			// The static initializer already assigns _manager, so this branch runs only if the
			// field is null.
			if(AdsManager._manager == null)
			{
				AdsManager._manager =  new AdsManager();
			}
			return AdsManager._manager;
		}
	}
	#endregion

	//Full-sized banner
	#region Admob Banner

	BannerView bannerView;


	private void RequestBanner()
	{
		// Placed at the top of the screen with SmartBanner sizing, which adapts to the screen
		// width.
		bannerView = new BannerView(AdmobBannerID,AdSize.SmartBanner,AdPosition.Top);
	
		AdRequest request = new AdRequest.Builder()
			.Build();
		bannerView.LoadAd(request);
		bannerView.Hide();
	}

	public void ShowBanner()
	{
		bannerView.Show();
	}

	public void HideBanner()
	{
		bannerView.Hide();
	}
	#endregion

	// Interstitial
	#region  Admob InterstitialAd

	InterstitialAd interstitial;

	/// <summary>
	/// Uses the loading ad unit while game_loading.game_open is false and the regular unit once it
	/// is true. The choice is made only when a request is built, so it changes only after a close
	/// or a failure.
	/// </summary>
	private void RequestInterstitial()
	{
		if (game_loading.game_open) {	
			interstitial = new InterstitialAd (AdmobInterstitialID);
			interstitial.OnAdClosed += HandleOnAdClosed;
			interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		} else {
			interstitial = new InterstitialAd (AdmobLoadingID);
			interstitial.OnAdClosed += HandleOnAdClosed;
			interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		}
		AdRequest request = new AdRequest.Builder()
			.Build();
		interstitial.LoadAd(request);
	}

	/// <summary>
	/// The handlers are detached before Destroy so the old ad's events stop reaching this manager.
	/// RequestInterstitial then assigns a new object and attaches the handlers to it.
	/// </summary>
	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
		interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
		interstitial.OnAdClosed -= HandleOnAdClosed;
		interstitial.Destroy();
		RequestInterstitial(); // request a new one
	}

	/// <summary>
	/// Releases the failed ad and, like the close handler, requests a replacement.
	/// </summary>
	public void HandleOnAdFailedToLoad(object sender,AdFailedToLoadEventArgs args)
	{
		interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
		interstitial.OnAdClosed -= HandleOnAdClosed;
		interstitial.Destroy();
		RequestInterstitial(); // request a new one
	}


	#endregion

	//Rewarded video - start loading
	#region Rewarded Ad
	public bool rewardedAdAvailable()
	{
		// Returns false before any interstitial exists, and otherwise reports whether the current
		// one has loaded.
		if (interstitial != null) {
			return interstitial.IsLoaded ();
		} else {
			return false;
		}
	}
	public bool rewardedVideoAvailable()
	{
		return Advertisement.IsReady("rewardedVideo");
	}

	public void Rewarded_inter_Ad()
	{
		if (interstitial.IsLoaded ())
		{
			interstitial.Show ();
			// Adds 50 to the saved "coins" value when Show is called, so 120 becomes 170.
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 50);
			stats_mngr.access.coins_upgrade (0);
			Menu_Mngr.access.get50 ();
		
		}
	}
	public void Start_Loading_Ad()
	{
		if (interstitial.IsLoaded ())
		{
			interstitial.Show ();
		}
	}
	/// <summary>
	/// Sets which network is tried first: AdMob on the first call, Unity Ads on the second, and so
	/// on. The flag flips even when no ad was shown.
	/// </summary>
	bool admobLevelLoad = true;
	public void Level_Loading_Ad()
	{
		if (admobLevelLoad) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				}
			}
		} else {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			} else if(interstitial.IsLoaded ()){
				interstitial.Show ();
			}
		}
		admobLevelLoad = !admobLevelLoad;
	}
	public void Game_Win_Ad()
	{
		// Tries the default Unity placement first and then a Heyzap interstitial, and shows
		// nothing if neither is ready.
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			if (HZInterstitialAd.IsAvailable ())
			{
				HZInterstitialAd.Show ();
			}
		}
	}
	/// <summary>
	/// The same alternation as admobLevelLoad, tracked separately for losses.
	/// </summary>
	bool admobLoss = true;
	public void Game_Loose_Ad()
	{
		if (admobLoss) {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			} else {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				}
			}
		} else {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			} else if(interstitial.IsLoaded ()){
				interstitial.Show ();
			}
		}
		admobLoss = !admobLoss;
	}
	public void Game_Pause_Ad()
	{
		ShowOptions OPS = new ShowOptions ();
		// This callback only logs the result and grants nothing.
		OPS.resultCallback = AdCallbackhandler;
		
		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo",OPS);
		} else {
			if (HZInterstitialAd.IsAvailable ())
			{
				HZInterstitialAd.Show ();
			}
		}
	}
	void AdCallbackhandler(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			Debug.Log ("I swear this has never happened to me before");
			break;
		}
	}

	//In Game
	public void Game_Reward_Ad()
	{
		ShowOptions OPS = new ShowOptions ();
		OPS.resultCallback = Double_Coin;

		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo",OPS);
		}
	}

	void Double_Coin(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			// The reward is given only on Finished, while Skipped and Failed just log.
			Rewards.access.Give_Reward ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			Debug.Log ("I swear this has never happened to me before");
			break;
		}
	}

	//menu
	public void hundred_Reward_Ad()
	{
		ShowOptions OPS = new ShowOptions ();
		OPS.resultCallback = hundred_coin;

		if (Advertisement.IsReady ("rewardedVideo")) {
			Advertisement.Show ("rewardedVideo",OPS);
		}
	}

	void hundred_coin(ShowResult result){
		switch (result) {
		case ShowResult.Finished:
			// Adds 100 to the saved coins, so 40 becomes 140.
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 100);
			stats_mngr.access.coins_upgrade (0);
			Menu_Mngr.access.get100 ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			Debug.Log ("I swear this has never happened to me before");
			break;
		}
	}
	public void Game_Exit_Ad()
	{
		// Prefers a Heyzap incentivized ad and falls back to the default Unity placement, with no
		// reward handling on either path.
		if (HZIncentivizedAd.IsAvailable ()) {
			HZIncentivizedAd.Show ();
		} else {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			}
		}
	}
	#endregion
}
