/*
 * Plays whole races through the Play helpers and checks what the player would see and keep. Most
 * tests call Play.race, which wipes PlayerPrefs, sets chapter and level, launches and waits
 * through loading; Play.go then taps Continue and sits out the countdown. After that the test
 * sends drive, wait and tap commands and reads UI texts, Race_Manager.access state and saved
 * PlayerPrefs. Tests that need saved progress to survive use Play.menu and Play.start_race, or tap
 * Again and Continue, none of which clears PlayerPrefs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Play.get takes the first object with this name, whether active or not, so a hidden label's
    /// text can still be read.
    /// </summary>
    static string text(string name) { return Play.get<Text>(name).text; }
    /// <summary>
    /// Read from the static access on every use rather than cached, so it follows whatever instance
    /// access holds after each relaunch.
    /// </summary>
    static Race_Manager race => Race_Manager.access;

    [Fact]
    public void briefing_and_set_up_by_chapter_and_level()
    {
        // Each tuple holds level, chapter, title, briefing label, briefing value, opponent count,
        // laps, reward and sky; the chapter 2 row shows that chapter, not level alone, sets laps,
        // reward and sky.
        var cases = new[]
        {
            (1, 1, "Quick", "Opponent:", "", 1, "1", "100", "sky 1"),
            (2, 1, "TimeAttack", "Time:", "03:00", 0, "1", "100", "sky 2"),
            (3, 1, "CheckPoint", "CheckPoints:", "7", 2, "1", "100", "sky 3"),
            (4, 1, "Knockout", "Elimination:", "60s", 3, "1", "100", "sky 4"),
            (5, 1, "Tournament", "Opponents", "4", 4, "1", "100", "sky 5"),
            (5, 2, "Tournament", "Opponents", "4", 4, "2", "200", "sky 1"),
        };
        // Play.race clears PlayerPrefs for every case, so no case sees progress left by an earlier
        // one.
        foreach (var (level, chapter, title, line, value, opponents, laps, reward, sky) in cases)
        {
            Play.race(level, chapter);
            Assert.Equal((title, line, laps, reward), (text("Race Title"), text("Briefing Text"), text("Briefing Laps"), text("Briefing Reward")));
            // Only the Quick race (level 1) shows an opponent picture; the other modes show a
            // Briefing Value instead.
            Assert.Equal(level == 1, Play.shown("Opponent Picture"));
            if (level > 1) Assert.Equal(value, text("Briefing Value"));
            else Assert.Equal("opponent 1", Play.get<Image>("Opponent Picture").sprite.name);
            Assert.Equal(opponents, race.oppo.Length);
            Assert.True(Play.shown("Track " + level) && Play.shown("Track " + level + " Waypoints"));
            Assert.Equal(sky, RenderSettings.skybox.name);
            Assert.Equal("finish line" + sky.Substring(3), Play.get<MeshRenderer>("Finish Line " + level).material.name);
            Assert.False(Play.shown("HUD"));
        }
    }

    [Fact]
    public void countdown_then_go_and_nothing_moves_before()
    {
        Play.race(1);
        Transform car = race.player.transform, opponent = race.oppo[0].transform;
        Vector3 start = car.position, opponent_start = opponent.position;
        // Driving on the briefing must not move the car; the countdown only begins with the tap.
        Play.run("drive 2", "tap Continue");
        Assert.Equal("3", text("Ready"));
        Play.run("wait 1");
        Assert.Equal("2", text("Ready"));
        Play.run("wait 1");
        Assert.Equal("1", text("Ready"));
        Play.run("wait 1");
        Assert.Equal("Go", text("Ready"));
        // Go is shown 3 s after Continue, yet both cars stay put for a further 0.9 s; by 4.9 s the
        // label is hidden and both have moved along +z.
        Play.run("drive 0.9");
        Assert.Equal((start, opponent_start), (car.position, opponent.position));
        Play.run("drive 1");
        Assert.False(Play.get<Text>("Ready").enabled);
        Assert.True(car.position.z > start.z && opponent.position.z > opponent_start.z);
    }

    [Fact]
    public void display_of_place_laps_clock_wrong_way_nitro_and_progress()
    {
        Play.race(1);
        Play.go();
        Play.run("drive 3");
        Assert.Equal(("Place 1/2", "Laps 1/1", "Time 00:03"), (text("Place"), text("Laps"), text("Clock")));
        Assert.True(Play.get<Slider>("Player Bar").value >= 1 && Play.shown("Opponent Bar 1") && !Play.shown("Opponent Bar 2"));
        Assert.Equal(8, Play.get<Slider>("Player Bar").maxValue);
        // A second in reverse turns Wrong Way on, and a second forward turns it off again.
        Play.run("back 1");
        Assert.True(Play.get<Text>("Wrong Way").enabled);
        Assert.Equal("Wrong Way", text("Wrong Way"));
        Play.run("drive 1");
        Assert.False(Play.get<Text>("Wrong Way").enabled);
        Play.run("drive 2 nitro");
        Assert.InRange(Play.get<Image>("Nitro Fill").fillAmount, 0.55f, 0.65f);
        Play.run("drive 4 nitro");
        // After 4 more seconds of nitro the fill is still between 0.09 and 0.1, not at zero.
        Assert.InRange(Play.get<Image>("Nitro Fill").fillAmount, 0.09f, 0.1f);
    }

    [Fact]
    public void quick_race_is_won_only_in_first_place()
    {
        Play.race(1);
        Play.go();
        Play.run("drive 20", "wait 9");
        Assert.Equal(("Excellent", "1st", 3), (text("Result Title"), Play.get<TextMesh>("Place Label").text, PlayerPrefs.GetInt("level_stars_1")));
        Play.race(1);
        Play.go();
        // Waiting 25 s lets the opponent get ahead; second place earns no stars, and since
        // Play.race wiped PlayerPrefs the first win's 3 stars are gone too.
        Play.run("wait 25", "drive 20", "wait 9");
        Assert.Equal(("Try Again", "2nd", 0), (text("Result Title"), Play.get<TextMesh>("Place Label").text, PlayerPrefs.GetInt("level_stars_1")));
    }

    [Fact]
    public void time_attack_stars_by_time_left_and_lost_when_it_runs_out()
    {
        // Each wait spends time from the 03:00 clock before driving: no wait gives 3 stars, 140 s
        // gives 2, 155 s gives 1.
        foreach (var (wait, stars) in new[] { (0, 3), (140, 2), (155, 1) })
        {
            Play.race(2);
            Play.go();
            Play.run("wait " + wait, "drive 20", "wait 9");
            Assert.Equal(("Excellent", "Winner", stars), (text("Result Title"), Play.get<TextMesh>("Place Label").text, PlayerPrefs.GetInt("level_stars_2")));
        }
        Play.race(2);
        Play.go();
        // 181 s outlasts the 180 s clock without driving, so the race ends as a loss.
        Play.run("wait 181", "wait 9");
        Assert.Equal(("Try Again", "Loser", 0), (text("Result Title"), Play.get<TextMesh>("Place Label").text, PlayerPrefs.GetInt("level_stars_2")));
    }

    [Fact]
    public void checkpoints_each_add_time_to_the_countdown()
    {
        Play.race(3);
        Play.go();
        Play.run("drive 6");
        Assert.InRange(race.race_time, 33.9f, 34.1f);
        Play.run("drive 2");
        // The clock reads about 34 after 6 s and about 37 two seconds later, so roughly 5 s was
        // added in between.
        Assert.InRange(race.race_time, 36.9f, 37.1f);
        Play.run("drive 45", "wait 9");
        Assert.True(race.race_time > 0);
        Assert.Equal(("Excellent", 3), (text("Result Title"), PlayerPrefs.GetInt("level_stars_3")));
    }

    [Fact]
    public void knockout_rounds_end_in_a_win_or_the_players_knock_out()
    {
        Play.race(4);
        Play.go();
        // After 41 s of driving one opponent is out, the place count drops to 3, and race_time is
        // back near 59.
        Play.run("drive 41");
        Assert.Equal(("Opponent Eliminated", "Place 1/3"), (race.msg.text, text("Place")));
        Assert.Single(race.oppo, o => o.GetComponent<opponent_num>().is_eliminator);
        Assert.Contains(Enumerable.Range(1, 3), k => Play.get<Slider>("Opponent Bar " + k).image.sprite.name == "knocked out");
        Assert.InRange(race.race_time, 58.9f, 59.1f);
        Play.run("drive 120", "wait 9");
        Assert.Equal(("Excellent", 3), (text("Result Title"), PlayerPrefs.GetInt("level_stars_4")));
        Play.race(4);
        Play.go();
        // Without driving, the player is the one knocked out at 41 s.
        Play.run("wait 41");
        Assert.Equal("Player Eliminated", race.msg.text);
        Play.run("wait 9");
        Assert.Equal("Try Again", text("Result Title"));
    }

    [Fact]
    public void tournament_is_won_in_the_top_three()
    {
        Play.race(5);
        Play.go();
        // A 4 s delay still ends in 3rd, a win; a 6 s delay ends in 4th, a loss.
        Play.run("wait 4", "drive 40", "wait 9");
        Assert.Equal(("Excellent", "3rd"), (text("Result Title"), Play.get<TextMesh>("Place Label").text));
        Play.race(5);
        Play.go();
        Play.run("wait 6", "drive 40", "wait 9");
        Assert.Equal(("Try Again", "4th"), (text("Result Title"), Play.get<TextMesh>("Place Label").text));
    }

    [Fact]
    public void coins_and_a_bubble_are_picked_up_while_driving()
    {
        Play.race(1);
        Play.go();
        Play.run("drive 2.5");
        Assert.Equal((3, "3"), (Rewards.coins, text("Coins Collected")));
        Play.run("drive 1.2");
        Assert.True(Play.shown("Pack") && Pick_bubble.onces);
        // Three coins are picked up in the first 2.5 s, so anything above 3 comes from the
        // bubble's pack.
        int pack = Rewards.coins - 3;
        Assert.Contains(pack, new[] { 25, 50, 75, 100, 125 });
        Assert.Equal("+ " + pack, text("Pack"));
        // About a second later the pack and coins are hidden and the once flag is cleared, with
        // the total kept.
        Play.run("wait 1.1");
        Assert.False(Play.shown("Pack") || Pick_bubble.onces || Play.shown("Coin"));
        Assert.Equal((3 + pack).ToString(), text("Coins Collected"));
    }

    [Fact]
    public void results_credit_coins_double_once_keep_the_best_stars_and_lead_back()
    {
        Play.race(2);
        Play.go();
        Play.run("drive 20", "wait 5");
        // The credited amount is the chapter 1 reward of 100 plus the coins picked up during the
        // race.
        int won = 100 + Rewards.coins;
        Assert.Equal((won, won.ToString()), (PlayerPrefs.GetInt("coins"), text("Coins Reward")));
        Assert.False(Play.get<Button>("Again").interactable);
        Assert.Contains("ad: Unity Ads video", Play.run("wait 3"));
        Assert.Contains("ad: Unity Ads rewardedVideo", Play.run("tap Double"));
        Assert.Equal((2 * won, (2 * won).ToString()), (PlayerPrefs.GetInt("coins"), text("Coins Reward")));
        // A second Double is refused, so the reward is doubled only once.
        Assert.Contains("refused", Play.run("tap Double"));
        // Again reloads scene 2 without clearing PlayerPrefs, so the stars won earlier are still
        // saved.
        Assert.Contains("scene 2 loaded", Play.run("tap Again"));
        Play.go();
        // The 140 s delay earns only 2 stars, which the result screen shows, but the saved 3 stars
        // are kept.
        Play.run("wait 140", "drive 20", "wait 11");
        Assert.Equal(("star", "empty star"), (Play.get<Image>("Star 2").sprite.name, Play.get<Image>("Star 3").sprite.name));
        Assert.Equal(3, PlayerPrefs.GetInt("level_stars_2"));
        Assert.Contains("scene 1 loaded", Play.run("tap Continue"));
        Assert.True(Play.shown("Choose Level") && !Play.shown("Main Menu") && Play.get<Image>("Level 2 Star 3").enabled);
        Assert.Equal(PlayerPrefs.GetInt("coins").ToString(), text("Coins"));
    }

    [Fact]
    public void pause_slows_time_shows_an_ad_and_resumes_restarts_or_leaves()
    {
        Play.race(1);
        Play.go();
        Assert.Contains("ad: Unity Ads rewardedVideo", Play.run("tap Pause"));
        float clock = race.race_time;
        Play.run("wait 5");
        // Pause sets the time scale to 0.001, so 5 s of waiting moves the race clock by about
        // 0.005 s.
        Assert.Equal(0.001f, Time.timeScale);
        Assert.InRange(race.race_time - clock, 0f, 0.01f);
        Play.run("tap Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.shown("Pause Panel"));
        // Restart from pause must put the time scale back to 1.
        Assert.Contains("scene 2 loaded", Play.run("tap Pause", "tap Restart"));
        Assert.Equal(1f, Time.timeScale);
        Play.go();
        Play.run("tap Turn");
        Assert.Equal(-1, race.player.transform.forward.z, 3);
        Assert.Contains("scene 1 loaded", Play.run("tap Pause", "tap Menu"));
        Assert.True(Play.shown("Main Menu"));
    }

    [Fact]
    public void the_active_buggy_and_its_upgrades_tune_the_car()
    {
        Play.menu();
        // These are set after Play.menu, and start_race keeps them because it launches without
        // clearing PlayerPrefs.
        PlayerPrefs.SetInt("active_buggy", 2);
        PlayerPrefs.SetInt("upgrade_at_4", 1);
        PlayerPrefs.SetInt("upgrade_at_5", 2);
        PlayerPrefs.SetInt("upgrade_at_6", 3);
        Play.start_race(1);
        Assert.True(Play.shown("Player Car 2") && !Play.shown("Player Car 1"));
        Assert.Equal((170f, 31f, 2400f), (race.player.maxspeed, race.player.steerAngle, race.player.engineTorque));
        Assert.Equal("character 2", Play.get<Slider>("Player Bar").image.sprite.name);
    }

    [Fact]
    public void the_field_of_view_follows_the_screen_shape()
    {
        Play.menu();
        foreach (var (width, height, view) in new[] { (1920, 1080, "57.2"), (1600, 1200, "65"), (2340, 1080, "53") })
        {
            (Screen.width, Screen.height) = (width, height);
            // The screen size is put back even if the launch throws, so later launches get
            // 1920x1080; the camera read below is the one built under the test size.
            try { Play.start_race(1); }
            finally { (Screen.width, Screen.height) = (1920, 1080); }
            Assert.Contains("camera Main Camera: field of view " + view, Play.run("look"));
        }
    }

    /// <summary>
    /// Returns the first "ad: AdMob" or "ad: Unity Ads" in the printed output, or an empty string
    /// when no ad was printed.
    /// </summary>
    static string network(string shown) { return Regex.Match(shown, "ad: (AdMob|Unity Ads)").Value; }

    [Fact]
    public void level_loads_and_losses_alternate_ad_networks()
    {
        Play.menu();
        // Two launches in a row without clearing PlayerPrefs must show ads from different
        // networks.
        string first = network(Play.start_race(1)), second = network(Play.start_race(1));
        Assert.NotEqual("", first);
        Assert.NotEqual(first, second);
        string[] losses = new string[2];
        for (int k = 0; k < 2; k++)
        {
            // Each loss begins with Play.race, which clears PlayerPrefs, yet the two losses must
            // still use different networks.
            Play.race(4);
            Play.go();
            losses[k] = network(Play.run("wait 41", "wait 9"));
        }
        Assert.NotEqual("", losses[0]);
        Assert.NotEqual(losses[0], losses[1]);
    }
}
