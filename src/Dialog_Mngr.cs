/*
 * Fills a pre-race briefing panel from Race_Manager and the chapter and level numbers, then hides
 * it and starts the race when the player continues. ShowDialog hides main_c, writes the race type
 * and lap count, then calls dia_main for the level-specific line and dia_levelReward for the
 * reward. Until conti sets continued, Update keeps copying the time since level load into
 * useless_time. conti then restores main_c and calls letsGo on the Race_Manager it is given.
 */
using UnityEngine;
using UnityEngine.UI;
public class Dialog_Mngr : MonoBehaviour
{
    public Race_Manager raceManager;
    public Text title, main_txt, laps, Reward, oppo;
    public Image opponent_image;
    public Sprite[] oppo_img;
    public GameObject this_dia, main_c;
    public float useless_time;
    bool continued;
    public void ShowDialog(int c,int l)
    {
        main_c.SetActive(false);
        title.text = raceManager.CurrentRaceType.ToString();
        laps.text = raceManager.laps.ToString();
        dia_main(c,l);
        dia_levelReward(c);
    }
    void Update()
    {
        if(!continued) useless_time = Time.timeSinceLevelLoad;
    }
    /// <summary>
    /// l picks the briefing line. Level 1 shows the opponent sprite indexed by chapter c, so
    /// oppo_img needs an entry for every chapter used. Level 2 formats race_time as mm:ss, so 125.4
    /// gives minutes 2 and seconds 5.4, shown as "02:05". Levels 3 to 5 show fixed text, and any
    /// other value leaves the panel unchanged.
    /// </summary>
    public void dia_main(int c,int l)
    {
        if(l==1)
        {
            main_txt.text = "Opponent:";
            opponent_image.gameObject.SetActive(true);
            oppo.enabled = false;
            opponent_image.sprite = oppo_img[c];
        }
        else if(l==2)
        {
            main_txt.text = "Time:";
            opponent_image.gameObject.SetActive(false);
            oppo.enabled = true;
            oppo.text = Race_Manager.access.race_time.ToString();
            float minutes = Mathf.Floor(Race_Manager.access.race_time / 60f);
            float seconds = Race_Manager.access.race_time % 60f;
            oppo.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        else if (l==3)
        {
            main_txt.text = "CheckPoints:";
            opponent_image.gameObject.SetActive(false);
            oppo.enabled = true;
            oppo.text = "7";
        }
        else if (l==4)
        {
            main_txt.text = "Elimination:";
            opponent_image.gameObject.SetActive(false);
            oppo.enabled = true;
            oppo.text = "60s";
        }
        else if (l == 5)
        {
            main_txt.text = "Opponents";
            opponent_image.gameObject.SetActive(false);
            oppo.enabled = true;
            oppo.text = "4";
        }
    }
    public void dia_levelReward(int c)
    {
        // The reward is the chapter number times 100, so chapter 3 shows "300".
        Reward.text = (c * 100).ToString();
    }
    public void conti(Race_Manager r)
    {
        Audio_Mngr.access.button_click();
        // Setting continued freezes useless_time at the moment the player continued.
        continued = true;
        this_dia.SetActive(false);
        main_c.SetActive(true);
        r.letsGo();
    }
}
