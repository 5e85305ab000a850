/*
 * Collects a coin when a Player-tagged collider enters its trigger, adding one to Rewards.coins
 * and refreshing the counter text. After that it moves toward target at speed units per second
 * until Coin is destroyed two seconds later.
 */
using UnityEngine;

public class Pick_Coin : MonoBehaviour
{
    public GameObject Coin;
    public Transform target;
    public float speed;
    bool is_picked;
	
	void Start ()
    {
		
	}
	
	void Update ()
    {
        if (is_picked)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.position, step);
        }
    }
    void OnTriggerEnter(Collider obj)
    {
        if(obj.gameObject.tag=="Player" && !is_picked)
        {
            is_picked = true;
            // The coin is destroyed 2 seconds later; is_picked keeps it from counting again meanwhile.
            Rewards.coins += 1;
            Rewards.access.coins_collected.text = Rewards.coins.ToString();
            Destroy(Coin, 2f);
            Audio_Mngr.access.pickup_play();
        }
    }
}
