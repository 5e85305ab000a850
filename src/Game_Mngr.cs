/*
 * Sets up the race scene from the saved chapter and level, drives the race-progress sliders, and
 * handles pause, restart and return to the menu. Awake restores normal time and publishes the
 * static access instance. Start makes sure an Audio_Mngr exists, touches
 * AdsManager.defaultManager, then calls setup. setup activates the level's track and waypoints,
 * places the start point, hands chapter and level to Race_Manager.setup2, and picks the sprites,
 * skybox and start/finish materials. Every frame, Update maps player and opponent waypoint
 * progress onto nav_bar and opp_bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Game_Mngr : MonoBehaviour
{
    public GameObject[] Track, Track_WayPoint;
    public GameObject start_point;
    public Transform[] sp_pos;
    public Material[] sky_box;
    public MeshRenderer[] start_finish_point;
    public Material[] sf_mat;
    public Slider nav_bar;
    public Slider[] opp_bar;
    public Sprite[] chara_img;
    public GameObject audioManagerPrefab;
    public static Game_Mngr access;
    public GameObject Cam_audio;
    void Awake()
    {
        Time.timeScale = 1;
        access = this;
    }
    void Start()
    {
        if(Audio_Mngr.access == null)
        {
            Instantiate(audioManagerPrefab);
        }
        Cam_audio.GetComponent<AudioListener>().enabled = true;
        _ = AdsManager.defaultManager;
        // Picks the track, opponents and briefing for the chosen chapter and level, before
        // Race_Manager.Start reads the race type.
        setup(PlayerPrefs.GetInt("chapter"), PlayerPrefs.GetInt("level"));
    }
    void Update()
    {
        // Once the player's lap count reaches Race_Manager's laps, the bar is pinned full. Before
        // that it shows the current waypoint index against the track's waypoint count.
        if (my_ai.access.lap >= Race_Manager.access.laps)
        {
            nav_bar.value = nav_bar.maxValue;
        }
        else
        {
            nav_bar.value = my_ai.access.currentWaypoint;
        }
        // opp_bar is offset by one: opponent i drives opp_bar[i+1] and element 0 is never touched
        // here, so opp_bar needs at least oppo.Length + 1 entries. Each bar copies nav_bar's
        // maxValue every frame.
        for (int i = 0; i < Race_Manager.access.oppo.Length; i++)
        {
            opp_bar[i+1].maxValue = nav_bar.maxValue;
            opp_bar[i + 1].gameObject.SetActive(true);
            if (Race_Manager.access.oppo[i].lap >= Race_Manager.access.laps)
            {
                opp_bar[i + 1].value = nav_bar.maxValue;
            }
            else
            {
                opp_bar[i + 1].value = Race_Manager.access.oppo[i].currentWaypoint;
            }
        }
    }
    public void setup(int i,int j)
    {
        Track[j].SetActive(true);
        Track_WayPoint[j].SetActive(true);
        start_point_position(j);
        // setup2 runs before assign_character, which reads Race_Manager's oppo array and
        // get_Oppo_num.
        Race_Manager.access.setup2(i,j);
        assign_character();
        // The bar's maximum is the chosen track's waypoint count, the same scale Update writes
        // currentWaypoint on.
        nav_bar.maxValue = Track_WayPoint[j].GetComponent<RCC_AIWaypointsContainer>().waypoints.Count;
        // a = level + chapter - 1 selects both the skybox and the start/finish material, and
        // values above 5 wrap with modulo 5. For example, chapter 2 and level 5 give 6, which
        // becomes 1. Chapter 1 and level 5 give exactly 5, which stays 5, so sky_box and sf_mat
        // need six entries.
        int a =j + (i - 1);
        if(a>5)
        {
            a %= 5;
        }
        RenderSettings.skybox = sky_box[a];
        for (int k=0;k< start_finish_point.Length;k++)
        {
            start_finish_point[k].material = sf_mat[a];
        }
    }
    void start_point_position(int j)
    {
        start_point.transform.position = sp_pos[j].position;
        start_point.transform.rotation = sp_pos[j].rotation;
        start_point.transform.localScale = sp_pos[j].localScale;
    }
    /// <summary>
    /// If panel p is open, this resumes: the listener is re-enabled, time scale goes back to 1 and
    /// p is hidden. Otherwise it mutes the camera listener, shows p, slows time to 0.001 rather
    /// than 0, and requests the pause ad.
    /// </summary>
    public void game_pause_resume(GameObject p)
    {
        Audio_Mngr.access.button_click();
        if (p.activeSelf)
        {
            Cam_audio.GetComponent<AudioListener>().enabled = true;
            Time.timeScale = 1;
            p.SetActive(!p.activeSelf);
        }
        else
        {
            Cam_audio.GetComponent<AudioListener>().enabled = false;
            p.SetActive(!p.activeSelf);
            Time.timeScale = 0.001f;
            AdsManager.defaultManager.Game_Pause_Ad();
        }
        
    }
    void ddd()
    {
        AdsManager.defaultManager.Game_Pause_Ad();
    }
    /// <summary>
    /// Time scale is reset first because a paused game leaves it at 0.001 when the scene reloads.
    /// </summary>
    public void game_restart()
    {
        Audio_Mngr.access.button_click();
        Time.timeScale = 1;
        SceneManager.LoadScene(2);
    }
    /// <summary>
    /// FGP "true" makes Menu_Mngr.fromGame open level or chapter selection instead of the main
    /// menu. game_menu_p below leaves FGP unchanged.
    /// </summary>
    public void game_menu()
    {
        Audio_Mngr.access.button_click();
        PlayerPrefs.SetString("FGP", "true");
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }
    public void game_menu_p()
    {
        Audio_Mngr.access.button_click();
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }
    void assign_character()
    {
        // The player's icon comes from the saved active_buggy index, and each opponent's icon from
        // Race_Manager.get_Oppo_num.
        nav_bar.image.sprite = chara_img[PlayerPrefs.GetInt("active_buggy")];
        for (int i=0;i< Race_Manager.access.oppo.Length;i++)
        {
            int x = Race_Manager.access.get_Oppo_num(i);
            opp_bar[i+1].image.sprite = chara_img[x];
        }
    }
    /// <summary>
    /// Opponents whose opponent_num is flagged is_eliminator get chara_img[6] on their bar.
    /// </summary>
    public void fade_character()
    {
        for (int i = 0; i < Race_Manager.access.oppo.Length; i++)
        {
           if (Race_Manager.access.oppo[i].GetComponent<opponent_num>().is_eliminator)
            {
                opp_bar[i+1].image.sprite = chara_img[6];
            }
        }
    }
    /// <summary>
    /// Turns the start point's first child 180 degrees about Y and keeps its X and Z angles.
    /// </summary>
    public void changedir()
    {
        GameObject direction_player = start_point.transform.GetChild(0).gameObject;
        direction_player.transform.rotation = Quaternion.Euler(direction_player.transform.rotation.eulerAngles.x, direction_player.transform.rotation.eulerAngles.y+180f, direction_player.transform.rotation.eulerAngles.z);
    }
}
