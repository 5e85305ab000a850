// Scene 2, the race: five tracks, the player's cars, opponent prefabs, the briefing, the HUD, the
// pause panel and the result screen, wired to Game_Mngr, Race_Manager, Dialog_Mngr and Rewards
// the way the scene file would wire them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Each track is a loop round a rectangle this wide and long (metres), its last waypoint 20 m
    // behind the start line; track 4, the knockout, is long enough for three rounds.
    static readonly float[,] tracks = { { 0, 0 }, { 100, 250 }, { 100, 250 }, { 400, 600 }, { 1500, 2000 }, { 150, 350 } };
    // The opponents' top speeds in km/h; buggy 1 of the player does 150.
    static readonly float[] opponent_speeds = { 110, 120, 125, 130, 135, 170 };
    // The start places beside the start line (sideways, backwards), by opponent_place index.
    static readonly float[,] places = { { -4, -2 }, { 4, -2 }, { -4, -2 }, { 4, -2 }, { -4, -2 }, { 4, -2 }, { -8, -2 }, { -4, -2 }, { 4, -2 }, { -8, -2 }, { 8, -2 } };
    /// <summary>
    /// This maps each opponent start place to its track. Track 1 gets places 0 and 1, track 3 gets
    /// 2 and 3, track 4 gets 4 to 6, and track 5 gets 7 to 10. Track 2 has none.
    /// </summary>
    static readonly int[] place_track = { 1, 1, 3, 3, 4, 4, 4, 5, 5, 5, 5 };

    /// <summary>
    /// Builds the race managers on one object, then the camera, the tracks, the player cars, the
    /// opponents, the briefing, the HUD, the pause panel and the result screen. The result and
    /// pause panels start inactive.
    /// </summary>
    static void race()
    {
        var managers = make("Race Managers");
        var gm = managers.AddComponent<Game_Mngr>();
        var rm = managers.AddComponent<Race_Manager>();
        var dm = managers.AddComponent<Dialog_Mngr>();
        var rw = managers.AddComponent<Rewards>();
        gm.audioManagerPrefab = audio_prefab();

        var cam = make("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<cam_ratio>();
        cam.AddComponent<AudioListener>();
        gm.Cam_audio = cam;
        var label = make("Place Label");
        label.AddComponent<Me>();
        label.AddComponent<TextMesh>();

        // These arrays are indexed by track number 1 to 5, leaving index 0 empty.
        // start_finish_point is the exception: it has five slots indexed j - 1.
        gm.Track = new GameObject[6];
        gm.Track_WayPoint = new GameObject[6];
        gm.sp_pos = new Transform[6];
        gm.start_finish_point = new MeshRenderer[5];
        // Eleven places, one for each entry of place_track; track fills in the ones on its track.
        rm.opponent_place = new Transform[11];
        // The camera's transform becomes every coin's target.
        for (int j = 1; j <= 5; j++) track(gm, rm, j, cam.transform);
        gm.sky_box = new Material[6];
        gm.sf_mat = new Material[6];
        for (int a = 0; a <= 5; a++)
        {
            gm.sky_box[a] = new Material("sky " + a);
            gm.sf_mat[a] = new Material("finish line " + a);
        }

        gm.start_point = make("Start Point");
        var direction = make("Start Direction", gm.start_point);
        // RCC_MobileButtons holds one car per buggy slot, and its play method activates the one
        // chosen by "active_buggy".
        var controls = make("Mobile Buttons").AddComponent<RCC_MobileButtons>();
        controls.cars = new GameObject[6];
        for (int b = 0; b <= 5; b++)
        {
            // The player cars are built inactive under Start Direction. The "Player" tag is what
            // CheckPointTrigger checks.
            var car = make("Player Car " + b, direction, false);
            car.tag = "Player";
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<my_ai>();
            car.AddComponent<Collider>();
            controls.cars[b] = car;
        }

        rm.opponents = new GameObject[6];
        // chara_img has seven slots: the six opponent pictures at 0 to 5, and "knocked out" at 6.
        gm.chara_img = new Sprite[7];
        dm.oppo_img = new Sprite[6];
        for (int k = 0; k <= 5; k++)
        {
            gm.chara_img[k] = new Sprite("character " + k);
            dm.oppo_img[k] = new Sprite("opponent " + k);
            var o = make("Opponent " + k, null, false);
            // Top speeds are in km/h. RCC_CarControllerV3 divides them by 3.6, so 110 km/h moves
            // about 30.6 m/s.
            o.AddComponent<RCC_CarControllerV3>().maxspeed = opponent_speeds[k];
            o.AddComponent<RCC_AICarController>();
            // num is the opponent's index, k, which picks its picture in chara_img.
            o.AddComponent<opponent_num>().num = k;
            var body = make("Opponent " + k + " Body", o);
            // The "opponent" tag and the collider are on the body child, not on the car's root
            // object.
            body.tag = "opponent";
            body.AddComponent<Collider>();
            rm.opponents[k] = o;
        }
        gm.chara_img[6] = new Sprite("knocked out");
        // CheckPointTrigger adds this amount on the player's first pass of each checkpoint. Only
        // track 3 has checkpoints, so seven of them add at most 35.
        rm.checkPoint_time = 5;

        // The briefing.
        dm.raceManager = rm;
        dm.this_dia = make("Briefing");
        dm.title = text("Race Title", dm.this_dia);
        dm.main_txt = text("Briefing Text", dm.this_dia);
        dm.oppo = text("Briefing Value", dm.this_dia);
        dm.opponent_image = image("Opponent Picture", dm.this_dia, "opponent");
        dm.laps = text("Briefing Laps", dm.this_dia);
        dm.Reward = text("Briefing Reward", dm.this_dia);
        // Continue hands the Race_Manager to the briefing's conti.
        button("Continue", dm.this_dia, () => dm.conti(rm));

        // The HUD.
        var hud = make("HUD");
        // The HUD serves as the main canvas for both the briefing and the rewards.
        dm.main_c = rw.main_canvas = hud;
        rm.lap_txt = text("Laps", hud);
        rm.pos_txt = text("Place", hud);
        rm.time = text("Clock", hud);
        rm.ready = text("Ready", hud);
        rm.WrongWayText = text("Wrong Way", hud);
        rm.WrongWayText.enabled = false;
        rm.NitroFill = image("Nitro Fill", hud, "nitro");
        // The Nitro button only sets the controls' flag, and RCC_MobileButtons.Update copies it to
        // the car's boostInput. The button starts non-interactable, which Host.drive checks before
        // pressing nitro.
        rm.NitroButton = button("Nitro", hud, () => controls.nitro = true);
        rm.NitroButton.interactable = false;
        var pause = make("Pause Panel", null, false);
        // Pause and Resume both call game_pause_resume with the same panel.
        button("Pause", hud, () => gm.game_pause_resume(pause));
        button("Turn", hud, gm.changedir);
        rw.coins_collected = text("Coins Collected", hud);
        rw.Pack = text("Pack", make("Pack Popup", hud));
        rw.Pack.gameObject.SetActive(false);
        gm.nav_bar = slider("Player Bar", hud, "player");
        gm.opp_bar = new Slider[5];
        // Five opponent bars, all starting inactive; only the player's bar shows from the start.
        for (int k = 0; k <= 4; k++) gm.opp_bar[k] = slider("Opponent Bar " + k, hud, "opponent", false);
        var ko = make("Knockout Message", hud);
        // The Animator and the Text share one object.
        rm.ko_msg = ko.AddComponent<Animator>();
        rm.msg = ko.AddComponent<Text>();

        button("Resume", pause, () => gm.game_pause_resume(pause));
        button("Restart", pause, gm.game_restart);
        button("Menu", pause, gm.game_menu_p);

        // The result screen.
        rm.DialogManager = dm;
        rm.res = rw;
        rw.reward_canvas = make("Result", null, false);
        rw.star = new Sprite("star");
        // Four stars, indices 0 to 3, all starting on the "empty star" sprite; rw.star holds the
        // filled one.
        rw.stars = new Image[4];
        for (int s = 0; s <= 3; s++) rw.stars[s] = image("Star " + s, rw.reward_canvas, "empty star");
        rw.pf_title = text("Result Title", rw.reward_canvas);
        rw.lvl_status = text("Level Status", rw.reward_canvas);
        rw.lvl_img = image("Level Picture", rw.reward_canvas, "level");
        rw.LevelSprites = new Sprite[6];
        for (int l = 0; l <= 5; l++) rw.LevelSprites[l] = new Sprite("level " + l);
        rw.score = text("Coins Picked", rw.reward_canvas);
        rw.coins_reward = text("Coins Reward", rw.reward_canvas);
        rw.rew_btn = button("Double", rw.reward_canvas, rw.ShowRewardAd);
        rw.conti = button("Continue", rw.reward_canvas, gm.game_menu);
        rw.again = button("Again", rw.reward_canvas, gm.game_restart);
        rw.StarsParticles = make("Stars Particles").AddComponent<ParticleSystem>();
        rw.CoinsParticles = make("Coins Particles").AddComponent<ParticleSystem>();
        // Both sound effects are AudioSources on the managers' object.
        rw.stars_effect = managers.AddComponent<AudioSource>();
        rw.coins_effect = managers.AddComponent<AudioSource>();
    }

    // Track j: its start, finish line, waypoints, opponent places, coins and a bubble; track 3 also
    // has seven checkpoints. Inactive until Game_Mngr.setup picks it.
    static void track(Game_Mngr gm, Race_Manager rm, int j, Transform coin_target)
    {
        // Each track sits 3000 m further along x. The widest track is 1500 m, so track 4 spans x
        // 12000 to 13500 and cannot reach track 5 at 15000.
        var origin = new Vector3(j * 3000, 0, 0);
        var t = gm.Track[j] = make("Track " + j, null, false, origin);
        gm.sp_pos[j] = make("Start " + j, t).transform;
        var finish = make("Finish Line " + j, t);
        finish.AddComponent<FinishTrigger>();
        // The finish line's trigger has a radius of 8.
        trigger(finish, 8);
        gm.start_finish_point[j - 1] = finish.AddComponent<MeshRenderer>();

        // The waypoints live under a separate inactive root at the same origin as the track, so a
        // waypoint's local position marks the same spot on both.
        var w = gm.Track_WayPoint[j] = make("Track " + j + " Waypoints", null, false, origin);
        var route = w.AddComponent<RCC_AIWaypointsContainer>().waypoints;
        float width = tracks[j, 0], length = tracks[j, 1];
        // The loop runs start, up the length, across the width, back to 20 m behind the start
        // line, and across to (0, 0, -20). Since k starts at 1, each edge's first corner is not
        // itself a waypoint.
        var corners = new[] { Vector3.zero, new Vector3(0, 0, length), new Vector3(width, 0, length), new Vector3(width, 0, -20), new Vector3(0, 0, -20) };
        for (int c = 0; c < 4; c++)
        {
            Vector3 edge = corners[c + 1] - corners[c];
            // Each edge gets ceil(length / 100) waypoints, so they are at most 100 m apart. Track
            // 1's edges of 250, 100, 270 and 100 m give 3 + 1 + 3 + 1 = 8 waypoints, and track 3's
            // give 6 + 4 + 7 + 4 = 21.
            int n = (int)System.Math.Ceiling(edge.magnitude / 100);
            for (int k = 1; k <= n; k++) route.Add(make("Waypoint " + route.Count, w, true, corners[c] + edge * ((float)k / n)).transform);
        }
        if (j == 3)
            for (int c = 1; c <= 7; c++)
            {
                // With track 3's 21 waypoints, integer division c * 21 / 8 puts the seven
                // checkpoints on waypoints 2, 5, 7, 10, 13, 15 and 18.
                var point = make("Checkpoint " + c, t, true, route[c * route.Count / 8].localPosition);
                point.AddComponent<CheckPointTrigger>();
                trigger(point, 8);
            }

        for (int p = 0; p < place_track.Length; p++)
            if (place_track[p] == j) rm.opponent_place[p] = make("Opponent Place " + p, t, true, new Vector3(places[p, 0], 0, places[p, 1])).transform;

        for (int c = 0; c < 3; c++)
        {
            // Three coins sit on the first straight, at 60, 80 and 100 m.
            var coin = make("Coin", t, true, new Vector3(0, 0, 60 + c * 20));
            var pick = coin.AddComponent<Pick_Coin>();
            pick.Coin = coin;
            pick.target = coin_target;
            pick.speed = 40;
            trigger(coin, 1.5f);
        }
        // The bubble sits 150 m up the first straight.
        var bubble = make("Bubble", t, true, new Vector3(0, 0, 150));
        bubble.AddComponent<Pick_bubble>().bubble = bubble;
        trigger(bubble, 1.5f);
    }

    /// <summary>
    /// Adds a trigger Collider of the given radius: 8 for the finish line and checkpoints, 1.5 for
    /// coins and the bubble.
    /// </summary>
    static void trigger(GameObject g, float radius)
    {
        var c = g.AddComponent<Collider>();
        c.isTrigger = true;
        c.radius = radius;
    }
}
