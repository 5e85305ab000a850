using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Menu coin counter; spending goes through coins_upgrade so PlayerPrefs "coins" and the counter
/// stay in step.
/// </summary>
public class stats_mngr : MonoBehaviour
{
    public Text coins_txt;
    public static stats_mngr access;
    void Start()
    {
        access = this;
        coins_upgrade(0);
    }
    /// <summary>
    /// Takes the spent coins and shows the new total; 0 only refreshes the counter.
    /// </summary>
    public void coins_upgrade(int spent)
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - spent);
        coins_txt.text = PlayerPrefs.GetInt("coins").ToString();
    }
}
