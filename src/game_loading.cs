/*
 * Shows a loading bar that fills over ten seconds, requests an ad after five and then loads the
 * next scene. The static game_open flag separates the first launch from later visits. The first
 * launch uses the start ad, resets get_50 and get_100 and loads scene 1; later visits use the
 * level ad and load scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class game_loading : MonoBehaviour
{
    public static bool game_open=false;
    public Image filler;
    public GameObject Am;
    public Slider sb;
    void Start()
    {
        if (Audio_Mngr.access == null)
            Instantiate(Am);
        filler.fillAmount = 0;
        sb.value = filler.fillAmount;
        _ = AdsManager.defaultManager; // starts the ad networks
        StartCoroutine(LoadScene());
    }

    void Update()
    {
        if (filler.fillAmount < 1)
        {
            // Four seconds after the scene loads the bar reads 0.4; it reaches 1 at ten seconds,
            // when load runs.
            filler.fillAmount = (Time.timeSinceLevelLoad) / 10;
            sb.value = filler.fillAmount;
        }
    }
    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(5);
        Show_Ad();
        yield return new WaitForSeconds(5);
        load();
    }
    void Show_Ad()
    {
        if (!game_open)
            AdsManager.defaultManager.Start_Loading_Ad();
        else
            AdsManager.defaultManager.Level_Loading_Ad();
    }
    void load()
    {
        if (!game_open)
        {
            game_open = !game_open;
            PlayerPrefs.SetInt("get_50", 0);
            PlayerPrefs.SetInt("get_100", 0);
            SceneManager.LoadScene(1);
            
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }
}
