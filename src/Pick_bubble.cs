/*
 * Grants a random bonus when a Player-tagged collider enters. Random.Range(1, 6) gives 1 to 5,
 * which times 25 makes 25 to 125 coins, shown through Rewards.showpack before the bubble is
 * destroyed.
 */
using UnityEngine;
public class Pick_bubble : MonoBehaviour
{
    public GameObject bubble;
    /// <summary>
    /// onces is static, shared by every bubble and never reset here, so only the first bubble
    /// touched pays out while the static keeps its value.
    /// </summary>
    public static bool onces;
	void Start ()
    {
		
	}
    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag == "Player" && !onces)
        {
            onces = true;
            int a = Random.Range(1, 6);
            a *= 25;
            Rewards.coins += a;
            Rewards.access.showpack(a);
            Audio_Mngr.access.swiss_play();
            Destroy(bubble);
        }
    }
}
