using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void first_run_defaults_and_navigation()
    {
        Play.menu();
        Assert.Equal(1, PlayerPrefs.GetInt("active_buggy"));
        Assert.Equal("purchased", PlayerPrefs.GetString("b_status_1"));
        Assert.Equal("not_purchased", PlayerPrefs.GetString("b_status_2"));
        Assert.Equal(1, PlayerPrefs.GetInt("chapter"));
        Assert.Contains("text Coins: 0", Play.run("look"));
        Play.run("tap Settings");
        Assert.True(Play.shown("Settings Panel"));
        Play.run("tap Back");
        Assert.True(Play.shown("Main Menu") && !Play.shown("Settings Panel"));
        Assert.Contains("open URL: https://play.google.com/store/apps/developer", Play.run("tap More", "tap More Games", "tap Close"));
        Play.run("tap Share", "tap Close", "tap Rate");
        Assert.True(Play.shown("Rate Panel") && !Play.shown("Main Menu"));
        Play.run("tap Close", "tap Play", "tap Race", "tap Rate", "tap Close");
        Assert.True(Play.shown("Choose Chapter") && !Play.shown("Rate Panel"));
        Play.run("tap Chapter 1", "tap Rate", "tap Close");
        Assert.True(Play.shown("Choose Level"));
        Play.run("tap Back", "tap Back");
        Assert.True(Play.shown("Buggy Selection"));
        Play.run("tap Back");
        Assert.True(Play.shown("Main Menu") && !Play.shown("Buggy Selection"));
    }

    [Fact]
    public void exit_shows_its_ad_a_second_later_and_yes_quits()
    {
        Play.menu();
        Assert.DoesNotContain("ad:", Play.run("tap Exit", "wait 0.9"));
        Assert.Contains("ad: Heyzap incentivized", Play.run("wait 0.2"));
        Play.run("tap No");
        Assert.True(Play.shown("Main Menu"));
        Assert.Contains("application quit", Play.run("tap Exit", "tap Yes"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void free_coins_once_a_launch()
    {
        Play.menu();
        Play.run("tap Free Coins");
        InterstitialAd.failures = 1;
        Assert.Contains("ad: AdMob interstitial", Play.run("tap Free 50"));
        Assert.False(Play.get<Button>("Free 50").interactable);
        Advertisement.result = ShowResult.Skipped;
        Play.run("tap Free 100");
        Advertisement.result = ShowResult.Finished;
        Assert.True(Play.get<Button>("Free 100").interactable);
        Assert.Contains("ad: Unity Ads rewardedVideo", Play.run("tap Free 100"));
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
        Assert.Contains("text Coins: 150", Play.run("look"));
        Assert.Contains("refused", Play.run("tap Free 100"));
        Play.launch();
        Assert.Contains("ad: AdMob interstitial", Play.run("wait 10", "tap Free Coins"));
        Assert.True(Play.get<Button>("Free 50").interactable && Play.get<Button>("Free 100").interactable);
    }

    [Fact]
    public void vehicle_shop_browses_buys_and_selects()
    {
        Play.menu();
        Play.run("tap Play", "tap Previous");
        Assert.True(Play.shown("Buggy 5"));
        Assert.Equal("7500", Play.get<Text>("Price").text);
        Play.run("tap Next", "tap Next");
        Assert.True(Play.shown("Buggy 2") && !Play.shown("Buggy 1"));
        Play.run("tap Buy");
        Assert.True(Play.shown("Get Coins Panel"));
        Play.run("tap Close");
        Assert.True(Play.shown("Buggy Selection"));
        PlayerPrefs.SetInt("coins", 3500);
        Play.run("tap Buy");
        Assert.Equal("purchased", PlayerPrefs.GetString("b_status_2"));
        Assert.Equal("500", Play.get<Text>("Coins").text);
        Assert.Equal("select", Play.get<Image>("Buy").sprite.name);
        Play.run("tap Buy");
        Assert.Equal(2, PlayerPrefs.GetInt("active_buggy"));
    }

    [Fact]
    public void upgrades_cost_more_each_level_and_stop_past_5()
    {
        Play.menu();
        Play.run("tap Play", "tap Upgrade", "tap Speed Upgrade");
        Assert.True(Play.shown("Get Coins Panel"));
        PlayerPrefs.SetInt("coins", 5000);
        Play.run("tap Close", "tap Upgrade");
        Assert.Equal("150", Play.get<Text>("Speed Price").text);
        Assert.Equal(0.34f, Play.get<Image>("Speed Bar").fillAmount, 3);
        Play.run("tap Speed Upgrade");
        Assert.Equal(1, PlayerPrefs.GetInt("upgrade_at_1"));
        Assert.Equal(4850, PlayerPrefs.GetInt("coins"));
        Assert.Equal("200", Play.get<Text>("Speed Price").text);
        Assert.Equal(0.36f, Play.get<Image>("Speed Bar").fillAmount, 3);
        Play.run("tap Speed Upgrade", "tap Speed Upgrade", "tap Speed Upgrade", "tap Speed Upgrade", "tap Speed Upgrade");
        Assert.Equal(6, PlayerPrefs.GetInt("upgrade_at_1"));
        Assert.Contains("refused", Play.run("tap Speed Upgrade"));
        Assert.Equal("175", Play.get<Text>("Steering Price").text);
        Assert.Equal(0, PlayerPrefs.GetInt("upgrade_at_4"));
    }

    [Fact]
    public void levels_open_by_chapter_stars_and_start_the_race()
    {
        Play.menu();
        PlayerPrefs.SetInt("level_stars_1", 3);
        PlayerPrefs.SetInt("level_stars_2", 1);
        Play.launch();
        Play.run("wait 10", "tap Play", "tap Race");
        Assert.Equal("4 / 15", Play.get<Text>("Chapter 1 Stars").text);
        Assert.Equal("0 / 15", Play.get<Text>("Chapter 2 Stars").text);
        Play.run("tap Chapter 1");
        Assert.Equal("4 / 15", Play.get<Text>("Chapter Stars").text);
        Assert.True(Play.get<Image>("Level 1 Star 3").enabled && Play.get<Image>("Level 2 Star 1").enabled);
        Assert.False(Play.get<Image>("Level 2 Star 2").enabled);
        Assert.Contains("refused", Play.run("tap Level 4"));
        Assert.Contains("scene 0 loaded", Play.run("tap Level 3"));
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Contains("scene 2", Play.run("wait 10.1"));
    }
}
