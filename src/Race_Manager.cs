/*
 * Runs one race in a Unity scene. setup2 picks the lap count and race mode from two numbers,
 * spawns opponents with control off and shows a dialog. letsGo then runs a 3-2-1-Go countdown that
 * frees the player and opponents and starts the clock. While time_start is true, Update refreshes
 * the wrong-way warning, the lap text and the clock every frame. Finishing the laps, a countdown
 * running out or the last knockout round freezes the cars and calls GRAND_RESULT, whose static
 * Onces flag lets it report to Rewards once per scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Race_Manager : MonoBehaviour {
	
	public enum race_type { Quick, TimeAttack, CheckPoint, Knockout, Tournament,};
	/// <summary>
	/// Countdown modes subtract frame time from race_time, while Straight modes rebuild elapsed
	/// time from level load time in General_Data.
	/// </summary>
	public enum time_type { Straight, Countdown };
	
	public int laps;
	public Text lap_txt;
	public Text pos_txt;
	/// <summary>
	/// Remaining seconds in Countdown modes and elapsed seconds in Straight modes; GRAND_RESULT
	/// hands it to Rewards as the result time.
	/// </summary>
	public float race_time;
	public float checkPoint_time;
	public Text ready;
	public Text time;
	
	public race_type CurrentRaceType;
	public time_type CurrentTimeType;
	/// <summary>
	/// Set by go after the countdown and cleared by every finishing path; it gates the per-frame
	/// wrong-way, lap and clock updates.
	/// </summary>
	public bool time_start;
	
	public GameObject[] opponents;
	/// <summary>
	/// Filled by setup2 only after spawning, so it holds every AI car in the scene, including the
	/// ones just created.
	/// </summary>
	public RCC_AICarController[] oppo;
	/// <summary>
	/// Quick uses index 0, CheckPoint 2-3, Knockout 4-6 and Tournament 7-10, so a Tournament needs
	/// at least 11 entries.
	/// </summary>
	public Transform[] opponent_place;
	
	public RCC_CarControllerV3 player;
	public Image NitroFill;
	
	public static Race_Manager access;
	public Dialog_Mngr DialogManager;
	public Rewards res;
	public Text WrongWayText;
	/// <summary>
	/// Number of opponents judged ahead of the player; player_pos writes it and GRAND_RESULT turns
	/// it into the final place.
	/// </summary>
	public static int count;
	public static int SpeedUpgrade;
	public static int SteerUpgrade;
	public static int TorqueUpgrade;
	/// <summary>
	/// Static, so Awake resets it to let a reloaded scene report a result again.
	/// </summary>
	public static bool Onces;

    public Animator ko_msg;
    public Text msg;

    public Me PlaceLabel;

    
    public Button NitroButton;

    /// <summary>
    /// Sets the banner animator state (1 opponent out, 2 player out, 3 player win) and returns it
    /// to 0 after two seconds through idle; any other value leaves the text unchanged.
    /// </summary>
    void ani(int i)
    {
        ko_msg.SetInteger("n", i);
        if(i == 1)
        {
            msg.text = "Opponent Eliminated";
        }
        else if(i == 2)
        {
            msg.text = "Player Eliminated";
        }
        else if(i == 3)
        {
            msg.text = "Player Win";
        }
        Invoke("idle", 2f);
    }

    void idle()
    {
        ko_msg.SetInteger("n", 0);
    }

   
	void Awake(){
        pos_txt.enabled = true;
		access = this;
		time_start = false;
		ready.enabled = true;
		ready.text = "3";
		Onces = false;
	}
	
	void Start () {
		Audio_Mngr.access.bg_music.volume = 0.3f;
		// The player car comes from RCC_MobileButtons, and it is then tuned for the saved
		// active_buggy slot.
		player = RCC_MobileButtons.access.play();
		PlaceLabel = FindObjectOfType<Me>();
		player_tune(PlayerPrefs.GetInt("active_buggy"));
		if(CurrentRaceType == race_type.TimeAttack){
			pos_txt.enabled = false;
		}
	}
	
	void Update(){
		nos_use();
			// Place text updates even before the start; TimeAttack hides it in Start and skips it
			// here.
			if(CurrentRaceType != race_type.TimeAttack){
				player_pos();
			}
			if(time_start){
				wrong_way();
				check();
				General_Data();
			}
	}

    //sprite fill status
    void nos_use()
    {
        // NoS is read as a percentage: 100 fills the gauge, and below 10 (fill under 0.1) nitrous
        // is switched off.
        NitroFill.fillAmount = (player.NoS / 100f);
        if(NitroFill.fillAmount < 0.1f)
        {
            RCC_MobileButtons.access.NNNF(); //nitrous off
        }
    }
	
	//race_status
	public void letsGo(){
		StartCoroutine(go());
	}
	
	/// <summary>
	/// Each step waits one second, so "Go" shows at 3 s and control is handed over at 4 s; the
	/// Straight clock in General_Data also subtracts 4 seconds.
	/// </summary>
	IEnumerator go(){
		Audio_Mngr.access.ready_play();
		yield return new WaitForSeconds(1);
		ready.text = "2";
		yield return new WaitForSeconds(1);
		ready.text = "1";
		yield return new WaitForSeconds(1);
		ready.text = "Go";
		yield return new WaitForSeconds(1);
		ready.enabled = false;
		RCC_MobileButtons.access.star(true);
		for_opponents();
		time_start = true;
        NitroButton.interactable = true;
    }
	
	/// <summary>
	/// Opponents are spawned with canControl false; this releases each one at the start.
	/// </summary>
	void for_opponents(){
		if(oppo.Length > 0){
			foreach(RCC_AICarController op in oppo){
				op.gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
				
			}
		}
	}
	
	//race_type
	public void setup2(int u ,int l){
		// u is the level and l the mode: even levels get 2 laps and odd ones 1, and CheckPoint
		// always gets 1. Laps are set before rt_tt because timeAttack_setup multiplies by laps.
		if(u % 2 == 0){
			laps = 2;
		}else{
			laps = 1;
		}
		
		if(l==3){
			laps = 1;
		}
		
		rt_tt(u,l);
		oppo = FindObjectsOfType<RCC_AICarController>();
		RCC_MobileButtons.access.star(false);
		DialogManager.ShowDialog(u,l);
	}
	
	void rt_tt(int u,int i){
		switch(i){
			case 1: CurrentRaceType = race_type.Quick; CurrentTimeType = time_type.Straight; quick_setup(u);break;
			case 2: CurrentRaceType = race_type.TimeAttack; CurrentTimeType = time_type.Countdown; timeAttack_setup(u);break;
			case 3: CurrentRaceType = race_type.CheckPoint; CurrentTimeType = time_type.Countdown; checkpoint_setup(u);break;
			case 4: CurrentRaceType = race_type.Knockout; CurrentTimeType = time_type.Countdown; knockout_setup(u);break;
			case 5: CurrentRaceType = race_type.Tournament; CurrentTimeType = time_type.Straight; tournament_setup(u);break;
			// Mode numbers outside 1-5 fall back to Quick with a Straight clock.
			default: CurrentRaceType = race_type.Quick; CurrentTimeType = time_type.Straight;quick_setup(u);break;
		}
	}
	void quick_setup(int u){
		// The single opponent is chosen by the level index u, so opponents needs more than u
		// entries.
		GameObject op = Instantiate(opponents[u], opponent_place[0].position, opponent_place[0].rotation); //Instantiate.
		op.GetComponent<RCC_CarControllerV3>().canControl = false;
	}
	void timeAttack_setup(int u){
		race_time = res.convert(u);
		// Limit is convert(u)*36 + 6(u-1), times laps; if convert gives 2 for u=3 (odd, 1 lap),
		// that is 72+12 = 84 s.
		race_time = race_time*36;
		race_time =race_time + (u*6 - 6);
		race_time = race_time*laps;
	}
	void checkpoint_setup(int u){
		race_time = res.convert(u);
		// If convert returns 5, the limit is 5*3+25 = 40 s.
		race_time = race_time*3.0f + 25.0f;
		
		GameObject op = Instantiate(opponents[2], opponent_place[2].position, opponent_place[2].rotation); //Instantiate.
		op.GetComponent<RCC_CarControllerV3>().canControl = false;
		
		GameObject op1 = Instantiate(opponents[3], opponent_place[3].position, opponent_place[3].rotation); //Instantiate.
		op1.GetComponent<RCC_CarControllerV3>().canControl = false;
	}
	void knockout_setup(int u){
		// First knockout round lasts 40 s; General_Data gives later rounds 60 s.
		race_time = 40;
		
		GameObject op = Instantiate(opponents[2], opponent_place[4].position, opponent_place[4].rotation); //Instantiate.
		op.GetComponent<RCC_CarControllerV3>().canControl = false;
		
		GameObject op1 = Instantiate(opponents[3], opponent_place[5].position, opponent_place[5].rotation); //Instantiate.
		op1.GetComponent<RCC_CarControllerV3>().canControl = false;
		
		GameObject op2 = Instantiate(opponents[4], opponent_place[6].position, opponent_place[6].rotation); //Instantiate.
		op2.GetComponent<RCC_CarControllerV3>().canControl = false;
	}
	
	public void addtime(float r){
		// In Countdown modes a positive r extends the time left.
		race_time = race_time + r;
	}
	
	void tournament_setup(int u){
		
		GameObject op = Instantiate(opponents[2], opponent_place[7].position, opponent_place[7].rotation); //Instantiate.
		op.GetComponent<RCC_CarControllerV3>().canControl = false;
		
		GameObject op1 = Instantiate(opponents[3], opponent_place[8].position, opponent_place[8].rotation); //Instantiate.
		op1.GetComponent<RCC_CarControllerV3>().canControl = false;
		
		GameObject op2 = Instantiate(opponents[4], opponent_place[9].position, opponent_place[9].rotation); //Instantiate.
		op2.GetComponent<RCC_CarControllerV3>().canControl = false;
		
		GameObject op3 = Instantiate(opponents[1], opponent_place[10].position, opponent_place[10].rotation); //Instantiate.
		op3.GetComponent<RCC_CarControllerV3>().canControl = false;
	}
	
	//Details
	void player_pos(){
		// An opponent still lapping counts as ahead when its displacement exceeds the player's,
		// and a finished one only when is_com is set. The Knockout total counts only opponents
		// that can still drive, so with 3 opponents, 1 eliminated and 1 ahead, it shows "Place
		// 2/3".
		count = 0;
		int q = 0;
		foreach(RCC_AICarController a in oppo){
			if(a.lap < laps){
				if(player.GetComponent<my_ai>().displacement() < a.displacement()){
					count = count + 1;
				}
			}
			else
			{
				if(a.gameObject.GetComponent<opponent_num>().is_com){
					count = count + 1;
				}
			}
			if(a.gameObject.GetComponent<RCC_CarControllerV3>().canControl){
				q = q + 1;
			}
		}
		if(CurrentRaceType != race_type.Knockout){
			pos_txt.text = "Place " + (count+1).ToString() + "/" + (oppo.Length + 1 ).ToString();
		}else{
			pos_txt.text = "Place " + (count+1).ToString() + "/" + (q + 1 ).ToString();
		}
	}
		
	void wrong_way(){	
		if(player.GetComponent<my_ai>().WR()){
			WrongWayText.enabled = true;
			WrongWayText.text = "Wrong Way";
		}else{
			WrongWayText.enabled = false;
		}
	}
	
	void check(){	
		int u = player.GetComponent<my_ai>().lap;
		lap_txt.text = "Laps " + (u + 1).ToString() + "/" + laps.ToString();
		
		// Lap text is 1-based while racing and capped at laps afterwards; finishing also needs
		// FinishTrigger.gameover_player.
		if(u >= laps){
			lap_txt.text = "Laps " + u.ToString() + "/" + laps.ToString();
			
			if(FinishTrigger.gameover_player){
				time_start = false;
				GRAND_RESULT();
				RCC_MobileButtons.access.star(false);
				foreach(RCC_AICarController a in oppo){
					a.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
					a.gameObject.GetComponent<RCC_CarControllerV3>().handbrakeInput = 0f;
				}
			}
			
		}else{
			// Cleared every frame while the player is still lapping, so a flag raised before the
			// last lap is ignored.
			FinishTrigger.gameover_player = false;
			foreach(RCC_AICarController a in oppo){
				// Opponents that have finished with is_com set are stopped while the player keeps
				// racing.
				if(a.lap >= laps && a.gameObject.GetComponent<opponent_num>().is_com){
					a.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
					a.gameObject.GetComponent<RCC_CarControllerV3>().handbrakeInput = 0f;
				}
			}
		}
	}

    public void player_tune(int slot)
    {
        upgrateAt(slot);
        // Slot 2 with upgrades 1, 0 and 3 gives maxspeed 140+20+10 = 170, steerAngle 23+4 = 27 and
        // engineTorque 1900+200+300 = 2400.
        player.maxspeed = (140 + (slot * 10))+ (SpeedUpgrade * 10);
        player.steerAngle = (23 + (slot * 2))+ (SteerUpgrade * 2);
        player.engineTorque = (1900 + (slot * 100))+ (TorqueUpgrade*100);
    }

    public void upgrateAt(int slot)
    {
        // Each slot owns three keys: slot 1 reads upgrade_at_1..3 and slot 2 reads
        // upgrade_at_4..6.
        int i = slot * 3 - 2;
        SpeedUpgrade = PlayerPrefs.GetInt("upgrade_at_" + i.ToString());
        i = slot * 3 - 1;
        SteerUpgrade = PlayerPrefs.GetInt("upgrade_at_" + i.ToString());
        i = slot * 3;
        TorqueUpgrade = PlayerPrefs.GetInt("upgrade_at_" + i.ToString());
    }

    public int get_Oppo_num(int i)
    {
        return oppo[i].GetComponent<opponent_num>().num;
    }
	
	public void GRAND_RESULT(){
		if(!Onces){
			Onces = true;
			pos_txt.enabled = false;
			// Recomputes count so the place reflects the moment of finishing.
			player_pos();
			
			if(CurrentRaceType != race_type.TimeAttack){
				int place = count + 1;
				if(place == 1){
					PlaceLabel.gameObject.GetComponent<TextMesh>().text = place.ToString() + "st" ;
				}else if(place == 2){
					PlaceLabel.gameObject.GetComponent<TextMesh>().text = place.ToString() + "nd" ;
				}else if(place == 3){
					PlaceLabel.gameObject.GetComponent<TextMesh>().text = place.ToString() + "rd" ;
				}else if(place == 4){
					PlaceLabel.gameObject.GetComponent<TextMesh>().text = place.ToString() + "th" ;
				}else if(place == 5){
					PlaceLabel.gameObject.GetComponent<TextMesh>().text = place.ToString() + "th";
				}
			}else{
				// In TimeAttack, any time left on the countdown means "Winner".
				if(race_time > 0){
					PlaceLabel.gameObject.GetComponent<TextMesh>().text = "Winner";
				}else{
					PlaceLabel.gameObject.GetComponent<TextMesh>().text = "Loser";
				}
			}
			
			res.showResult(PlayerPrefs.GetInt("chapter"), PlayerPrefs.GetInt("level"), true, race_time , count + 1);
		}
	}
	
	void General_Data(){
		if(time_start){
			if(CurrentTimeType == time_type.Countdown){//for level countdown
				race_time = race_time - Time.deltaTime;
			}else{//for complete game
				// Elapsed time is time since level load, minus DialogManager.useless_time, minus
				// the 4-second countdown.
				race_time = Time.timeSinceLevelLoad - DialogManager.useless_time - 4.0f;
			}
			
			//set time in to clock sprite 
			// Whole seconds, never below zero: 75.4 shows as 01:15, 59.6 as 01:00, a countdown past
			// zero as 00:00.
			float shown = Mathf.Max(Mathf.Round(race_time), 0);
			float minutes = Mathf.Floor (shown / 60);
			float seconds = shown % 60;
			time.text = "Time " + string.Format("{0:00}:{1:00}", minutes, seconds);
			// time out in countdown
			if(race_time < 0){
				// Non-knockout races end when the countdown passes zero; in Knockout it ends only
				// the current round.
				if(CurrentRaceType != race_type.Knockout){
					time_start = false;
					RCC_MobileButtons.access.star(false);
					foreach(RCC_AICarController a in oppo){
						a.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
						a.gameObject.GetComponent<RCC_CarControllerV3>().handbrakeInput = 0f;
					}
					GRAND_RESULT();
				}else{
					// The rearmost opponent not yet picked faces the player: if the player is
					// behind it, the player is out and the race ends with race_time 0.
					RCC_AICarController op = lastBuggy_opponent();
					if(op != null){
						if(player.GetComponent<my_ai>().displacement() < op.displacement()){
							time_start = false;
							RCC_MobileButtons.access.star(false);
							foreach(RCC_AICarController a in oppo){
								a.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
								a.gameObject.GetComponent<RCC_CarControllerV3>().handbrakeInput = 0f;
							}
							race_time = 0;
							ani(2);
							GRAND_RESULT();
						}else{
							// Otherwise that opponent is stopped, the clock restarts at 60 s, and
							// the race ends once no opponent can still drive.
							ani(1);
							race_time = 60;
							op.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
							op.gameObject.GetComponent<RCC_CarControllerV3>().handbrakeInput = 0f;
							bool any_left = false;
							foreach(RCC_AICarController a in oppo){
								if(a.gameObject.GetComponent<RCC_CarControllerV3>().canControl){
									any_left = true;
								}
							}
							Game_Mngr.access.fade_character();
							op = null;
							if(!any_left){
								time_start = false;
								race_time = 0;
								RCC_MobileButtons.access.star(false);
								GRAND_RESULT();
							}
						}
					}else{
						// No opponent left to pick means every one has been eliminated, so the
						// player wins.
						ani(3);
						time_start = false;
						RCC_MobileButtons.access.star(false);
						GRAND_RESULT();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Picks the opponent with the smallest displacement that is not yet marked is_eliminator and
	/// marks it so later rounds skip it; returns null once all are marked.
	/// </summary>
	RCC_AICarController lastBuggy_opponent(){
		float min_dis = 1000000f;
		RCC_AICarController opp = null;
		foreach(RCC_AICarController a in oppo){
			if(a.displacement() < min_dis && !a.gameObject.GetComponent<opponent_num>().is_eliminator){
				min_dis = a.displacement();
				opp = a;
			}
		}
		if(opp != null){
			opp.gameObject.GetComponent<opponent_num>().is_eliminator = true;
		}
		return opp;
	}
}
