/*
 * Drives the level-selection screen, where each chapter covers five saved levels numbered
 * chapter*5-4 through chapter*5. assign_stars saves the chosen chapter and clears all star images
 * through reset. It then sums that chapter's level_stars_N values and unlocks each button whose
 * required-star label is at most the total. Finally it lights as many star images as each level
 * has earned. play_level saves the chosen level and hands off to Menu_Mngr.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level_Mngr : MonoBehaviour
{
    public GameObject[] level;
    public Sprite[] playable;
    public Text chapterStarsText;
    public Text[] chapterTotalsText;
    public static Level_Mngr access;
    void Start ()
    {
        access = this;
        assign_stars(PlayerPrefs.GetInt("chapter"));
        // Chapter selection shows each chapter's total; index 0 is unused, as chapters start at 1.
        for (int c = 1; c < chapterTotalsText.Length; c++)
            chapterTotalsText[c].text = chp_stars(c);
    }
    void Update ()
    {

    }
    /// <summary>
    /// Each level button is expected to hold its star images as children 1 to 3 of its second
    /// child.
    /// </summary>
    public void reset()
    {
        for (int i = 0; i < level.Length; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                level[i].transform.GetChild(1).gameObject.transform.GetChild(j).gameObject.GetComponent<Image>().enabled = false;
            }
        }
    }
    public void assign_stars(int chapter)
    {
        int i = 1, j = 0, total=0;
        PlayerPrefs.SetInt("chapter", chapter);
        reset();
        // For example, chapter 2 sums level_stars_6 through level_stars_10.
        for (int w = (chapter * 5) - 4; w <= chapter * 5; w++)
        {
            total += PlayerPrefs.GetInt("level_stars_" + w.ToString());
        }
        chapterStarsText.text = total.ToString() + " / 15";
        // i starts at 1, so level[0] is never changed and level needs six entries. The required
        // count is parsed from the button's first child Text, and int.Parse throws if that text is
        // not a whole number.
        for (int k = (chapter * 5) - 4; k <= chapter * 5; k++)
        {
            int needed = int.Parse(level[i].transform.GetChild(0).GetComponent<Text>().text);

            // With a total of 7, a button labelled "5" unlocks, while one labelled "9" stays
            // locked and keeps showing its label.
            if (total >= needed)
            {
                level[i].GetComponent<Image>().sprite = playable[1];
                level[i].transform.GetChild(0).gameObject.SetActive(false);
                level[i].transform.GetChild(1).gameObject.SetActive(true);
                level[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                level[i].GetComponent<Image>().sprite = playable[0];
                level[i].transform.GetChild(0).gameObject.SetActive(true);
                level[i].transform.GetChild(1).gameObject.SetActive(false);
                level[i].GetComponent<Button>().interactable = false;
            }
            i++;
        }
        i = 1;
        for (int k = (chapter * 5) - 4; k <= chapter * 5; k++)
        {
            j = PlayerPrefs.GetInt("level_stars_" + k.ToString());
            // The saved star count j lights children 1 through j of the star container, and a
            // count of 0 lights none.
            for (int f = 1; f <= j; f++)
            {
                level[i].transform.GetChild(1).gameObject.transform.GetChild(f).gameObject.GetComponent<Image>().enabled = true;
            }
            i++;
        }
    }
    /// <summary>
    /// A level button stores its level, which the race and the menu read back, and starts it
    /// through the loading screen.
    /// </summary>
    public void play_level(int l)
    {
        PlayerPrefs.SetInt("level", l);
        Menu_Mngr.access.moveTo(4);
    }
    /// <summary>
    /// Computes the same chapter sum as assign_stars without touching the UI or the saved chapter.
    /// Start uses it to label each chapter.
    /// </summary>
    public string chp_stars(int chapter)
    {
        int total = 0;
        for (int w = (chapter * 5) - 4; w <= chapter * 5; w++)
        {
            total += PlayerPrefs.GetInt("level_stars_" + w.ToString());
        }
        return total.ToString() + " / 15";
    }
}
