// Scene 1, the menu: its panels and buttons wired to Menu_Mngr, buggy_mngr, Level_Mngr and
// stats_mngr the way the scene file would wire them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// All four managers share one object and every panel hangs under one canvas. Only Main Menu,
    /// the Back button and the coin counter start active; every other panel starts hidden.
    /// </summary>
    static void menu()
    {
        var managers = make("Menu Managers");
        var m = managers.AddComponent<Menu_Mngr>();
        var bm = managers.AddComponent<buggy_mngr>();
        var lm = managers.AddComponent<Level_Mngr>();
        var canvas = make("Menu Canvas");

        m.main_menu = make("Main Menu", canvas);
        // Each button's listener is a closure calling Menu_Mngr.moveTo with a fixed index, and
        // what each index does is left to Menu_Mngr.
        button("Play", m.main_menu, () => m.moveTo(1));
        button("Settings", m.main_menu, () => m.moveTo(0));
        button("More", m.main_menu, () => m.moveTo(12));
        button("Share", m.main_menu, () => m.moveTo(13));
        button("Rate", m.main_menu, () => m.moveTo(14));
        button("Free Coins", m.main_menu, () => m.moveTo(18));
        // Exit calls escaper1 directly instead of going through moveTo.
        button("Exit", m.main_menu, m.escaper1);

        m.settings = make("Settings Panel", canvas, false);
        button("Help", m.settings, () => m.moveTo(10));
        m.dialog_panel = make("Help Panel", canvas, false);
        text("Help", m.dialog_panel, "Pick a buggy, a chapter and a level, then race.");
        button("OK", m.dialog_panel, () => m.moveTo(11));

        m.buggy_selection = make("Buggy Selection", canvas, false);
        shop(m, bm);

        m.chapter_selection = make("Choose Chapter", canvas, false);
        // The array is sized 6 so chapter numbers 1 to 5 are used as indices directly, leaving
        // index 0 empty.
        lm.chapterTotalsText = new Text[6];
        for (int c = 1; c <= 5; c++)
        {
            // The loop variable is copied because a for statement's variable is shared across
            // iterations. A closure over c would see 6 after the loop ends.
            int chapter = c;
            // The stars for the chapter are assigned before moveTo(3) runs.
            var b = button("Chapter " + c, m.chapter_selection, () => { lm.assign_stars(chapter); m.moveTo(3); });
            // Each chapter's star total is a child of its button, so it shows and hides with it.
            lm.chapterTotalsText[c] = text("Chapter " + c + " Stars", b.gameObject);
        }
        button("Rate", m.chapter_selection, () => m.show_rate_us(m.chapter_selection));

        m.level_selection = make("Choose Level", canvas, false);
        lm.playable = new[] { new Sprite("locked level"), new Sprite("open level") };
        lm.level = new GameObject[6];
        for (int l = 0; l <= 5; l++)
        {
            int level = l;
            // Level 0's button starts inactive, because active is l > 0. Only levels 1 to 5 are
            // shown when the scene is built.
            var b = button("Level " + l, m.level_selection, () => lm.play_level(level), l > 0);
            // Each level button also gets an Image, besides the Button.
            b.gameObject.AddComponent<Image>();
            // The number of stars each level needs: 0 for levels 0 and 1, and (l - 1) * 2 after
            // that. For example, level 2 needs 2, level 3 needs 4 and level 5 needs 8.
            text("Level " + l + " Needs", b.gameObject, (l < 2 ? 0 : (l - 1) * 2).ToString());
            var stars = make("Level " + l + " Stars", b.gameObject);
            image("Stars Frame", stars, "stars frame");
            // Each level has a frame and three star images, all under one "Stars" object.
            for (int s = 1; s <= 3; s++) image("Level " + l + " Star " + s, stars, "star");
            lm.level[l] = b.gameObject;
        }
        lm.chapterStarsText = text("Chapter Stars", m.level_selection);
        button("Rate", m.level_selection, () => m.show_rate_us(m.level_selection));

        m.inapp_panel = make("In App Panel", canvas, false);
        m.fifty_btn = button("Free 50", m.inapp_panel, m.get_reward_50);
        m.hundred_btn = button("Free 100", m.inapp_panel, m.get_reward_100);
        button("Close", m.inapp_panel, () => m.moveTo(7));
        m.getcoins_panel = make("Get Coins Panel", canvas, false);
        text("Short", m.getcoins_panel, "Not enough coins");
        button("Get Coins", m.getcoins_panel, () => m.moveTo(19));
        button("Close", m.getcoins_panel, () => m.moveTo(7));
        m.exit_panel = make("Exit Panel", canvas, false);
        button("Yes", m.exit_panel, () => m.moveTo(9));
        button("No", m.exit_panel, () => m.moveTo(8));
        m.more_panel = make("More Panel", canvas, false);
        button("More Games", m.more_panel, m.more_yes);
        button("Close", m.more_panel, () => m.moveTo(15));
        m.share_panel = make("Share Panel", canvas, false);
        button("Close", m.share_panel, () => m.moveTo(16));
        m.rate_panel = make("Rate Panel", canvas, false);
        button("Close", m.rate_panel, () => m.moveTo(17));

        // Back sits on the canvas itself rather than on a panel, so it stays visible whichever
        // panel is shown. It is stored as a GameObject.
        m.back_btn = button("Back", canvas, m.back).gameObject;
        var coins = text("Coins", canvas);
        // stats_mngr is added to the coin text's own object, with coins_txt pointing at that Text.
        // Its Start then shows the stored "coins" total through coins_upgrade(0).
        coins.gameObject.AddComponent<stats_mngr>().coins_txt = coins;
    }

    // The vehicle shop: six buggies and characters, buy or select, upgrades and stat bars.
    static void shop(Menu_Mngr m, buggy_mngr bm)
    {
        var panel = m.buggy_selection;
        // The shop's main panel is active inside Buggy Selection, so it shows as soon as that
        // panel does.
        bm.main_panel = make("Shop Panel", panel);
        bm.buggy = new GameObject[6];
        bm.character = new GameObject[6];
        for (int b = 0; b <= 5; b++)
        {
            // All six buggy and character pictures start active directly under Buggy Selection.
            bm.buggy[b] = image("Buggy " + b, panel, "buggy " + b).gameObject;
            bm.character[b] = image("Character " + b, panel, "character " + b).gameObject;
        }
        button("Previous", bm.main_panel, bm.previous);
        button("Next", bm.main_panel, bm.next);
        bm.sel_buy = new[] { new Sprite("buy"), new Sprite("select") };
        // The listener reads bm.select_buy when clicked, not when created, so it gets the Image
        // assigned in this same statement.
        bm.select_buy = button("Buy", bm.main_panel, () => bm.buy(bm.select_buy)).gameObject.AddComponent<Image>();
        // The button starts with the second sprite, "select"; sel_buy[0] is "buy".
        bm.select_buy.sprite = bm.sel_buy[1];
        bm.price_txt = text("Price", bm.main_panel);
        // The price text is hidden from the start.
        bm.price_txt.enabled = false;
        button("Upgrade", bm.main_panel, () => bm.moveTo(1));
        button("Controls", bm.main_panel, () => bm.moveTo(2));
        button("Race", bm.main_panel, () => m.moveTo(2));

        bm.upgrade_panel = make("Upgrade Panel", panel, false);
        var upgrades = make("Upgrade Buttons", bm.upgrade_panel);
        bm.upg_btn_p = new Text[4];
        string[] stat = { "Torque", "Steering", "Speed" };
        // The loop counts down, so buttons are made Speed, Steering, Torque. upg_btn_p[3 - tn]
        // puts the price texts at 1 for Speed, 2 for Steering and 3 for Torque, leaving index 0
        // empty. upgradation gets 0 for Torque, 1 for Steering and 2 for Speed.
        for (int tn = 2; tn >= 0; tn--)
        {
            // The index is copied so each upgrade button's closure keeps its own stat.
            int n = tn;
            bm.upg_btn_p[3 - tn] = text(stat[tn] + " Price", button(stat[tn] + " Upgrade", upgrades, () => bm.upgradation(n)).gameObject);
        }
        // The controls switch panel lies inside the upgrade panel, and both start hidden.
        bm.swtich_panel = make("Switch Panel", bm.upgrade_panel, false);
        text("Controls", bm.swtich_panel, "Steering: buttons");
        // The bars are ordered Speed, Steering, Torque, the reverse of the stat array above.
        bm.fill_bar = new[] { image("Speed Bar", panel, "bar"), image("Steering Bar", panel, "bar"), image("Torque Bar", panel, "bar") };
    }
}
