/*
 * Runs the main menu: panel navigation, first-launch defaults in PlayerPrefs, and the one-time
 * reward buttons. Awake seeds the defaults. Start publishes access, touches the ads manager,
 * reopens level or chapter selection when coming back from a race, and sets the reward buttons. UI
 * buttons call moveTo with a numeric code that toggles panels, and back() turns the visible screen
 * into such a code. coins_from and rate_from are static, so the coins and rate panels remember
 * which screen they should return to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Menu_Mngr : MonoBehaviour
{
    public GameObject main_menu, buggy_selection, chapter_selection, level_selection, settings, inapp_panel, exit_panel, dialog_panel,more_panel,share_panel,rate_panel, getcoins_panel,back_btn;
    public Button fifty_btn, hundred_btn;
    public static Menu_Mngr access;
    /// <summary>
    /// coins_from remembers whether the coins panel was opened from buggy selection (1) or from the
    /// in-app panel path (2); rate_from remembers which screen the rate panel should return to.
    /// </summary>
    private static int coins_from,rate_from;
    /// <summary>
    /// Onces runs in Awake so the defaults exist before any Start in the scene reads PlayerPrefs,
    /// such as Level_Mngr reading "chapter".
    /// </summary>
    void Awake()
    {
       Onces();
    }
    void Start()
    {
        // access is only set in Start, so other scripts can use Menu_Mngr.access from button
        // handlers but not from their own Awake.
        access = this;
        _ = AdsManager.defaultManager;
        fromGame(PlayerPrefs.GetInt("level"));
        check_rewards();    
        back_btn.SetActive(true);
    }
    void Update()
    {

    }
    /// <summary>
    /// These only request the ads. The rewards are recorded separately by get50 and get100.
    /// </summary>
    public void get_reward_50()
    {
        AdsManager.defaultManager.Rewarded_inter_Ad();
    }
    public void get_reward_100()
    {
        AdsManager.defaultManager.hundred_Reward_Ad();
    }

    /// <summary>
    /// Storing 50 in get_50 is a flag that makes check_rewards disable fifty_btn; no coins are
    /// added here. get100 works the same way with 100.
    /// </summary>
    public void get50()
    {
        PlayerPrefs.SetInt("get_50", 50);
        check_rewards();
    }
    public void get100()
    {
        PlayerPrefs.SetInt("get_100", 100);
        check_rewards();
    }
    /// <summary>
    /// An unset "onces" key reads back as empty, so the defaults are written only on first launch.
    /// </summary>
    void Onces()
    {
        if (PlayerPrefs.GetString("onces") == string.Empty) //first time only
        {
            PlayerPrefs.SetString("onces", "false");
            PlayerPrefs.SetString("FGP", "false"); //where the game is coming from//
            PlayerPrefs.SetInt("coins", 0); //coins///////
            PlayerPrefs.SetInt("stars", 0);
            PlayerPrefs.SetFloat("progress", 0);
            PlayerPrefs.SetInt("chapter", 1); //chapter 1
            PlayerPrefs.SetInt("level", 1); //level 1/////////////////
            PlayerPrefs.SetInt("get_50", 0);
            PlayerPrefs.SetInt("get_100", 0);
            PlayerPrefs.SetFloat("sound", 1f);
            PlayerPrefs.SetFloat("music", 1f);
            PlayerPrefs.SetInt("control", 0);
            // Buggy 1 and chapter 1 start purchased and unlocked; buggies and chapters 2 to 5
            // start locked.
            for (int i = 1; i <= 5; i++)
            {
                if (i != 1)
                {
                    PlayerPrefs.SetString("b_status_" + i.ToString(), "not_purchased"); //only 1 bugg is unlocked
                    PlayerPrefs.SetString("ch_status_" + i.ToString(), "lock"); //only 1st chapter is unlocked
                }
                else
                {
                    PlayerPrefs.SetString("b_status_" + i.ToString(), "purchased");
                    PlayerPrefs.SetString("ch_status_" + i.ToString(), "unlock");
                }
            }
            // Zeroes the 15 upgrade slots and the star counts of levels 1 to 25.
            for (int i = 1; i <= 15; i++)
            {
                PlayerPrefs.SetInt("upgrade_at_" + i.ToString(), 0); // 15 upgrades for a buggy
            }
            PlayerPrefs.SetInt("active_buggy", 1); //1st car is start
            for (int i = 1; i <= 25; i++)
            {
                PlayerPrefs.SetInt("level_stars_" + i.ToString(), 0); //25 levels///////////////
            }
        }
    }
    /// <summary>
    /// Negative codes step back a screen, and 4 loads scene 0. Case 5 does nothing. Any code
    /// without a case falls to default, which shows both the main menu and settings and hides the
    /// selection screens.
    /// </summary>
    public void moveTo(int i)//0-settings,1-buggy,2-chapter,3-level
    {
        // These cases play swiss_play, or (17) cancel_rate's own click, so they skip the normal
        // click.
        if (i != 0 && i != 1 && i != -2 && i != 6 && i != 12 && i != 13 && i != 14 && i != 17 && i != 18 && i != 19)
        Audio_Mngr.access.button_click();
         switch (i)
        {
            case -3:
                {
                    level_selection.SetActive(false);
                    chapter_selection.SetActive(true);
                    break;
                }
            case -2:
                {
                    Audio_Mngr.access.swiss_play();
                    buggy_selection.SetActive(true);
                    chapter_selection.SetActive(false);
                    break;
                }
            case -1:
                {
                    main_menu.SetActive(true);
                    buggy_selection.SetActive(false);
                    settings.SetActive(false);
                    break;
                }
            case 0:
                {
                    Audio_Mngr.access.swiss_play();
                    main_menu.SetActive(false);
                    settings.SetActive(true);
                    break;
                }
            case 1:
                {
                    Audio_Mngr.access.swiss_play();
                    main_menu.SetActive(false);
                    buggy_selection.SetActive(true);
                    break;
                }
            case 2:
                {
                    buggy_selection.SetActive(false);
                    chapter_selection.SetActive(true);
                    break;
                }
            case 3:
                {
                    chapter_selection.SetActive(false);
                    level_selection.SetActive(true);
                    break;
                }
            case 4:
                {
                    // play_level has already saved the level, so the next scene can read it.
                    SceneManager.LoadScene(0);
                    break;
                }
            case 5:
                {
                    break;
                }
            case 6:
                {
                    Audio_Mngr.access.swiss_play();
                    back_btn.SetActive(false);
                    buggy_selection.SetActive(false);
                    // coins_from 1 tells case 7 to return to buggy selection.
                    getcoins_panel.SetActive(true);
                    coins_from = 1;
                    break;
                }
            // Case 7 closes both the coins panel and the in-app panel, whichever is open.
            case 7:
                {
                    back_btn.SetActive(true);
                    // Any value of coins_from other than 1 sends the player back to the main menu.
                    if (coins_from==1)
                        buggy_selection.SetActive(true);
                    else
                        main_menu.SetActive(true);
                    getcoins_panel.SetActive(false);
                    inapp_panel.SetActive(false);
                    break;
                }
            case 8:
                {
                    main_menu.SetActive(true);
                    exit_panel.SetActive(false);
                    break;
                }
            case 9:
                {
                    Application.Quit();
                    break;
                }
            case 10:
                {
                    back_btn.SetActive(false);
                    dialog_panel.SetActive(true);
                    break;
                }
            case 11:
                {
                    back_btn.SetActive(true);
                    dialog_panel.SetActive(false);
                    break;
                }
            case 12:
                {
                    Audio_Mngr.access.swiss_play();
                    back_btn.SetActive(false);
                    main_menu.SetActive(false);
                    more_panel.SetActive(true);
                    break;
                }
            case 13:
                {
                    back_btn.SetActive(false);
                    Audio_Mngr.access.swiss_play();
                    main_menu.SetActive(false);
                    share_panel.SetActive(true);
                    break;
                }
            case 14:
                {
                    // Resetting rate_from to 0 makes cancelling the rate panel return to the main
                    // menu.
                    rate_from = 0;
                    back_btn.SetActive(false);
                    Audio_Mngr.access.swiss_play();
                    main_menu.SetActive(false);
                    rate_panel.SetActive(true);
                    break;
                }
            case 15:
                {
                    back_btn.SetActive(true);
                    main_menu.SetActive(true);
                    more_panel.SetActive(false);
                    break;
                }
            case 16:
                {
                    back_btn.SetActive(true);
                    main_menu.SetActive(true);
                    share_panel.SetActive(false);
                    break;
                }
            case 17:
                {
                    back_btn.SetActive(true);
                    cancel_rate();
                    break;
                }
            case 18:
                {
                    // coins_from 2 makes case 7 return to the main menu.
                    coins_from = 2;
                    back_btn.SetActive(false);
                    Audio_Mngr.access.swiss_play();
                    main_menu.SetActive(false);
                    inapp_panel.SetActive(true);
                    break;
                }
            case 19:
                {
                    // coins_from is left unchanged, so closing through case 7 still returns to
                    // wherever the coins panel was opened from.
                    Audio_Mngr.access.swiss_play();
                    getcoins_panel.SetActive(false);
                    inapp_panel.SetActive(true);
                    break;
                }
            default:
                {
                    main_menu.SetActive(true);
                    settings.SetActive(true);
                    buggy_selection.SetActive(false);
                    chapter_selection.SetActive(false);
                    level_selection.SetActive(false);
                    break;
                }
        }
    }
    /// <summary>
    /// Panels are checked in the order settings, buggy, chapter, level, and the first active one
    /// decides the code. Buggy selection asks buggy_mngr for its code. If none of them is active,
    /// only the click plays.
    /// </summary>
    public void back()
    {
        Audio_Mngr.access.button_click();
        if (settings.activeInHierarchy)
        {
            moveTo(-1);
        }
        else if (buggy_selection.activeInHierarchy)
        {
            moveTo(buggy_mngr.access.back_value());
        }
        else if (chapter_selection.activeInHierarchy)
        {
            moveTo(-2);
        }
        else if (level_selection.activeInHierarchy)
        {
            moveTo(-3);
        }
    }
    /// <summary>
    /// exit_ad runs one second later through Invoke by method name, so renaming exit_ad breaks the
    /// call without a compile error.
    /// </summary>
    public void escaper1()
    {
        Audio_Mngr.access.swiss_play();
        main_menu.SetActive(false);
        exit_panel.SetActive(true);
        Invoke("exit_ad", 1f);
    }
    void exit_ad()
    {
        AdsManager.defaultManager.Game_Exit_Ad();
    }
    /// <summary>
    /// FGP is set to "true" by Game_Mngr.game_menu. A saved level below 5 opens level selection,
    /// for example 3, while 7 opens chapter selection. The flag is then cleared so that later
    /// launches show the main menu.
    /// </summary>
    void fromGame(int l)
    {
        if (PlayerPrefs.GetString("FGP") == "true")
        {
            main_menu.SetActive(false);
            if (l < 5)
            {
                level_selection.SetActive(true);
            }
            else
            {
                chapter_selection.SetActive(true);
            }
            PlayerPrefs.SetString("FGP", "false");
        }
    }
    public void more_yes()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio&hl=en");
    }
    /// <summary>
    /// A button stays usable until its saved flag holds exactly the marker value that get50 or
    /// get100 stores.
    /// </summary>
    void check_rewards()
    {
        if (PlayerPrefs.GetInt("get_50") == 50)
        {
            fifty_btn.interactable = false;
        }
        else
        {
            fifty_btn.interactable = true;
        }

        if (PlayerPrefs.GetInt("get_100") == 100)
        {
            hundred_btn.interactable = false;
        }
        else
        {
            hundred_btn.interactable = true;
        }
    }
    /// <summary>
    /// The return screen is chosen by the GameObject's exact name: "Choose Chapter" maps to 1,
    /// "Choose Level" to 2, and any other name to 0. Renaming those objects in the scene changes
    /// where cancel_rate goes back to.
    /// </summary>
    public void show_rate_us(GameObject o)
    {
        Audio_Mngr.access.swiss_play();
        if(o.name == "Choose Chapter")
        {
            rate_from = 1;
        }
        else if (o.name == "Choose Level")
        {
            rate_from = 2;
        }
        else{
            rate_from = 0;
        }

        o.SetActive(false);
        rate_panel.SetActive(true);
    }
    /// <summary>
    /// Hides the rate panel and reopens the screen that rate_from records, falling back to the main
    /// menu for any other value.
    /// </summary>
    void cancel_rate()
    {
        Audio_Mngr.access.button_click();
        rate_panel.SetActive(false);
        if(rate_from==1)
        {
            chapter_selection.SetActive(true);
        }
        else if(rate_from==2)
        {
            level_selection.SetActive(true);
        }
        else
        {
            main_menu.SetActive(true);
        }
    }
}
