/*
 * Runs the end-of-race results screen. showResult picks one of five mode coroutines by level. Each
 * decides win or loss from position or time, waits five seconds, switches canvases through
 * displayResult and reveals one to three stars 0.75 s apart. It then keeps the best star count per
 * chapter and mode, and pays coins through coinAssign, which unlocks the continue and retry
 * buttons three seconds later and requests an ad. The static coins counter holds pickups from the
 * race, shown through showpack and combine, and Give_Reward doubles the payout once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Rewards : MonoBehaviour
{
   public   GameObject main_canvas;
   public   GameObject reward_canvas;
    public  Sprite star;
    public  Image[] stars;
    public  Text pf_title;
   public   Text coins_reward;
   public   Text score;
   public   Text coins_collected;
   public   Text Pack;
   public   bool result;
    public  ParticleSystem StarsParticles;
    public  ParticleSystem CoinsParticles;
    public static int SelectedLevel=1;
   /// <summary>
   /// Coins picked up during the current race; zeroed in Start, shown by combine and paid out by
   /// coinAssign.
   /// </summary>
   public   static int coins;
    /// <summary>
    /// Set in Start to the latest instance so other classes can reach the results screen.
    /// </summary>
    public static Rewards access;
    public  Image lvl_img;
    /// <summary>
    /// Indexed by level in showResult, so it needs an entry at each level number used, 1 to 5.
    /// </summary>
    public  Sprite[] LevelSprites;
    public  Text lvl_status;
    public  AudioSource coins_effect;
    public  AudioSource stars_effect;
    /// <summary>
    /// Rewarded-ad button; enabled in Start and disabled once Get_Reward has paid, so the bonus is
    /// taken once per scene.
    /// </summary>
    public  Button rew_btn;
    public  Button conti, again;

    void Start()
    {
        access = this;
        coins = 0;
        coins_collected.text = coins.ToString();
        rew_btn.interactable = true;
        // The value is discarded; the read exists only for the getter's side effect.
        _ = AdsManager.defaultManager;
        // Continue and retry stay locked until unlock_after_win or unlock_after_loss runs, three
        // seconds after coinAssign.
        conti.interactable = false;
        again.interactable = false;
    }
    /// <summary>
    /// Maps chapter 1 to 5 onto a time budget in minutes that shrinks as the chapter rises: 1 gives
    /// 5, 5 gives 1, and any other value gives 1. The quick and tournament coroutines multiply it
    /// by 60, so chapter 2 allows 240 s.
    /// </summary>
    public float convert(float i)
    {
        float res=1;
        if (i == 1)
            res=5;
        else if (i == 2)
            res = 4;
        else if (i == 3)
            res = 3;
        else if (i == 4)
            res = 2;
        else if (i == 5)
            res = 1;
        return res;
    }
    void displayResult(bool r)
    {
        if (r == true)
        {
            pf_title.text = "Excellent";
            lvl_status.text = "Level Completed!";
            lvl_status.color = Color.green;
        }
        else {
            pf_title.text = "Try Again";
            lvl_status.text ="Level Failed!";
            lvl_status.color = Color.red;
        }
        // The score label shows coins collected during the race, while the reward label starts at
        // 0 until coinAssign fills it.
        score.text =coins.ToString();
        coins_reward.text = "0";
        main_canvas.SetActive(false);
        reward_canvas.SetActive(true);
    }
   /// <summary>
   /// Stores the star count ts under key c*5-n1, where n1 runs from 4 for quick race down to 0 for
   /// tournament, so chapter c owns keys c*5-4 to c*5; chapter 2 knockout writes level_stars_9. The
   /// stored value only rises, keeping the best result.
   /// </summary>
   void starAssign(int c,int ts,int n1)
    {
        int m = c*5-n1;
        int ts1 = PlayerPrefs.GetInt("level_stars_" + m.ToString());
        if (ts > ts1)
            PlayerPrefs.SetInt("level_stars_" + m.ToString(), ts);
    }
    /// <summary>
    /// A win pays c*100 plus the cc collected coins, a loss only cc; chapter 2 with 37 coins pays
    /// 237 on a win and 37 on a loss. The counting loops run within one frame, so the label ends on
    /// the final total. That total is added to the saved balance, and the button unlock is
    /// scheduled for three seconds later.
    /// </summary>
    void coinAssign(int c,int cc,bool r)
    {
        int i = 0;
        coins_reward.text = i.ToString();
        
        if (r == true)
        {
            int co = c * 100 + cc;
            for (int m = 1; m <= co; m++)
            {
                i += 1;
                coins_reward.text = i.ToString();
            }
            Invoke("unlock_after_win", 3);
        }
        else
        {
            for (int m1 = 1; m1 <= cc; m1++)
            {
                i += 1;
                coins_reward.text = i.ToString();
            }
            Invoke("unlock_after_loss", 3);
        }
        PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+i);
    }
    public void Result()
    {
        StartCoroutine(GetResult());
    }
    IEnumerator GetResult()
    {
        yield return new WaitForSeconds(10);
        // Fixed arguments: chapter 1, level 1 (quick race), time 150 and first place; quickResult
        // recomputes the win from the position.
        showResult(1,1,true,150,1);
    }
    /// <summary>
    /// Shows "+ i" for a pickup. The parent is turned off and on so its activation starts over even
    /// if it was already showing, and combine runs one second later.
    /// </summary>
    public void showpack(int i)
    {
        Pack.text = "+ " + i;
        Pack.gameObject.transform.parent.gameObject.SetActive(false);
        Pack.gameObject.transform.parent.gameObject.SetActive(true);
        Pack.gameObject.SetActive(true);
        Invoke("combine", 1);
    }
    /// <summary>
    /// Refreshes the collected-coins label from the static count, hides the pack text and clears
    /// the Pick_bubble.onces flag.
    /// </summary>
    void combine()
    {
        coins_collected.text = coins.ToString();
        Pack.gameObject.SetActive(false);
        Pick_bubble.onces=false;
    }
    /// <summary>
    /// level selects the mode: 1 quick race, 2 time attack, 3 checkpoint, 4 knockout, 5 tournament.
    /// Any other value sets the sprite and starts nothing. Each coroutine overwrites the result
    /// argument with its own win rule.
    /// </summary>
    public void showResult(int chapter,int level,bool result,float time,int pos)
    {
        lvl_img.sprite = LevelSprites[level];
        switch (level)
        {
            case 1:
                StartCoroutine(quickResult(chapter,result,time,pos));
                break;
            case 2:
                StartCoroutine(timeattackResult(chapter, result, time));
                break;
            case 3:
                StartCoroutine(checkpointResult(chapter, result, time,pos));
                break;
            case 4:
                StartCoroutine(knockoutResult(chapter, result, time, pos));
                break;
            case 5:
                StartCoroutine(tounamentResult(chapter, result, time, pos));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Only first place, or a position below 1, wins. Stars compare finish time with convert(c)*60:
    /// chapter 2 gives 240 s, so 120 s or less earns 3 stars, up to 240 s earns 2 and anything
    /// slower earns 1.
    /// </summary>
    IEnumerator quickResult(int c,bool res,float rtime,int pos)
    {
        if (pos <= 1)
            res = true;
        else
            res=false;
        float ct = c;
        ct = convert(ct);
        ct = ct * 60;
        int ts=0;
        // The five-second wait delays the results canvas; stars then fill stars[1] to stars[3] one
        // at a time, leaving stars[0] untouched.
        yield return new WaitForSeconds(5);
        displayResult(res);
        if (res)
        {
            StarsParticles.Play();
            if (rtime <= ct / 2)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[3].sprite = star;
                ts = 3;
            }
            else if (rtime > ct / 2 && rtime <= ct)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                ts = 2;
            }
            else 
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                ts = 1;
            }
            StarsParticles.Stop();
            starAssign(c, ts,4);
            CoinsParticles.Play();
            coins_effect.Play();
            coins_effect.Play();
        }
        else if(coins>0){
            coins_effect.Play();
            coins_effect.Play();
            CoinsParticles.Play();
        }
        coinAssign(c,coins,res);
    }
    /// <summary>
    /// rtime above 0 wins, so it acts as time remaining. 30 or more earns 3 stars and strictly
    /// between 20 and 30 earns 2; anything up to 20 earns 1, so 25 gives 2 and exactly 20 gives 1.
    /// </summary>
    IEnumerator timeattackResult(int c, bool res, float rtime)
    {
        if (rtime > 0)
            res = true;
        else
            res = false;
        int ts = 0;
        yield return new WaitForSeconds(5);
        displayResult(res);
        if (res)
        {
            StarsParticles.Play();
            if (rtime >= 30)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[3].sprite = star;
                ts = 3;
            }
            else if (rtime > 20 && rtime < 30)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                ts = 2;
            }
            else 
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                ts = 1;
            }
            StarsParticles.Stop();
            starAssign(c, ts,3);
            CoinsParticles.Play();
            coins_effect.Play();
            coins_effect.Play();
        }
        else if (coins > 0)
        {
            coins_effect.Play();
            coins_effect.Play();
            CoinsParticles.Play();
        }
        coinAssign(c, coins, res);
    }
    /// <summary>
    /// A win needs time left, a position of 1 or 2 and the player's my_ai lap count at or above the
    /// race lap total. First place earns 3 stars and second earns 2; only a position below 1
    /// reaches the 1-star branch.
    /// </summary>
    IEnumerator checkpointResult(int c, bool res, float rtime,int pos)
    {
        if (rtime > 0)
        {
            if (pos <= 2 && Race_Manager.access.player.GetComponent<my_ai>().lap >=Race_Manager.access.laps)
                res = true;
            else
                res = false;
        }
        else
            res = false;
        int ts = 0;
        yield return new WaitForSeconds(5);
        displayResult(res);
        if (res)
        {
            StarsParticles.Play();
            if (pos == 1)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[3].sprite = star;
                ts = 3;
            }
            else if (pos == 2)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                ts = 2;
            }
            else
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                ts = 1;
            }
            StarsParticles.Stop();
            starAssign(c, ts,2);
            CoinsParticles.Play();
            coins_effect.Play();
            coins_effect.Play();
        }
        else if (coins > 0)
        {
            coins_effect.Play();
            coins_effect.Play();
            CoinsParticles.Play();
        }
        coinAssign(c, coins, res);
    }
    /// <summary>
    /// Any of the first three positions wins, with 3, 2 or 1 stars for first, second and third;
    /// rtime is not read.
    /// </summary>
    IEnumerator knockoutResult(int c, bool res, float rtime, int pos)
    {
        if (pos <= 3)
            res = true;
        else
            res = false;
        int ts = 0;
        yield return new WaitForSeconds(5);
        displayResult(res);
        if (res)
        {
            StarsParticles.Play();
            if (pos == 1)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[3].sprite = star;
                ts = 3;
            }
            else if (pos == 2)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                ts = 2;
            }
            else
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                ts = 1;
            }
            StarsParticles.Stop();
            starAssign(c,ts,1);
            CoinsParticles.Play();
            coins_effect.Play();
            coins_effect.Play();
        }
        else if (coins > 0)
        {
            coins_effect.Play();
            coins_effect.Play();
            CoinsParticles.Play();
        }
        coinAssign(c, coins, res);
    }
    /// <summary>
    /// The top three win, as in knockout, but the star count comes from finish time against
    /// convert(c)*60 as in quickResult. The record uses offset 0, the last of the chapter's five
    /// keys.
    /// </summary>
    IEnumerator tounamentResult(int c, bool res, float rtime, int pos)
    {
        if (pos <= 3)
            res = true;
        else
            res = false;
        float ct = c;
        ct = convert(ct);
        ct = ct * 60;
        int ts = 0;
        yield return new WaitForSeconds(5);
        displayResult(res);
        if (res)
        {
            StarsParticles.Play();
            if (rtime <= ct / 2)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[2].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[3].sprite = star;
                ts = 3;
            }
            else if (rtime > ct / 2 && rtime <= ct)
            {
                yield return new WaitForSeconds(0.75f);
                stars_effect.Play();
                stars[1].sprite = star;
                yield return new WaitForSeconds(0.75f);
                stars[2].sprite = star;
                ts = 2;
            }
            else 
            {
                yield return new WaitForSeconds(0.75f);
                stars[1].sprite = star;
                ts = 1;
            }
            StarsParticles.Stop();
            starAssign(c, ts,0);
            CoinsParticles.Play();
            coins_effect.Play();
            coins_effect.Play();
        }
        else if (coins > 0)
        {
            coins_effect.Play();
            coins_effect.Play();
            CoinsParticles.Play();
        }
        coinAssign(c, coins, res);
    }
    public void ShowRewardAd()
    {
        AdsManager.defaultManager.Game_Reward_Ad();
    }
    public void Give_Reward()
    {
        Get_Reward(coins_reward);
    }
    /// <summary>
    /// Reads the payout back from the label, shows it doubled and adds the original amount to the
    /// saved balance. coinAssign already saved that amount once, so a 237 payout ends as 474 in
    /// total. If this runs before coinAssign, the label still reads 0 and nothing is added.
    /// </summary>
    void Get_Reward(Text r)
    {
        int i = int.Parse(r.text);
        coins_reward.text = (i*2).ToString();
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + i);
        rew_btn.interactable = false;
        CoinsParticles.Play();
    }
    /// <summary>
    /// Scheduled by coinAssign three seconds after the payout; unlocks continue and retry and asks
    /// the ad manager for the loss ad. unlock_after_win does the same with the win ad.
    /// </summary>
    void unlock_after_loss()
    {
        conti.interactable = true;
        again.interactable = true;
        AdsManager.defaultManager.Game_Loose_Ad();
    }
    void unlock_after_win()
    {
        conti.interactable = true;
        again.interactable = true;
        AdsManager.defaultManager.Game_Win_Ad();
    }
}
