using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void first_launch_fills_the_bar_shows_an_ad_at_5s_and_opens_the_menu()
    {
        Play.fresh();
        PlayerPrefs.SetInt("get_50", 50);
        Assert.Contains("image Loading Bar: loading bar, fill 0.4", Play.run("wait 4", "look"));
        Assert.DoesNotContain("ad:", Play.run("wait 0.9"));
        Assert.Contains("ad: AdMob interstitial", Play.run("wait 0.2"));
        Assert.Contains("scene 1 loaded: menu", Play.run("wait 5"));
        Assert.Equal(0, PlayerPrefs.GetInt("get_50"));
        Assert.Equal(0, PlayerPrefs.GetInt("get_100"));
    }

    [Fact]
    public void a_later_launch_shows_the_level_ad_and_loads_the_race()
    {
        Play.menu();
        Play.launch(game_open: true);
        string shown = Play.run("wait 10.1");
        Assert.Matches("ad: (AdMob interstitial|Unity Ads video)", shown);
        Assert.Contains("scene 2 loaded: race", shown);
    }
}
