/*
 * Detects cars entering the finish trigger. The player's tag sets the static gameover_player flag.
 * An opponent's tag sets is_com on that car's parent, but only when at least one opponent in
 * Race_Manager's list has reached the race lap count.
 */
using UnityEngine;
public class FinishTrigger : MonoBehaviour {
    public static bool gameover_player;
    public static bool gameover_oppo;
    public static int ActiveRacers;
    // Use this for initialization
    void Start()
    {
        gameover_player = false;
    }

	void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            gameover_player = true;
        }
        if (obj.gameObject.tag == "opponent")
        {
            foreach (RCC_AICarController i in Race_Manager.access.oppo)
            {
                if (i.lap >= Race_Manager.access.laps)
                {
                    obj.transform.parent.GetComponent<opponent_num>().is_com = true;
                }
            }
        }
    }
}
