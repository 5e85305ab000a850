/*
 * Drives the vehicle garage: next and previous step through slots 1 to 5, showing each vehicle
 * with its character model, a buy price or select button, and stat bars. buy either purchases the
 * previewed slot or saves it as the active one. The upgrade panel sells three stat upgrades per
 * slot. Ownership, the active choice and upgrade levels are all kept in PlayerPrefs, while the
 * static index holds the slot on display and is shared by every method here.
 */
using UnityEngine;
using UnityEngine.UI;

public class buggy_mngr : MonoBehaviour
{
    public GameObject main_panel;
    public GameObject upgrade_panel;
    public GameObject swtich_panel;
    public Sprite[] sel_buy;
    public GameObject[] buggy;
    public GameObject[] character;
    public Image select_buy;
    public Text price_txt;
    /// <summary>
    /// Slot currently previewed; next and previous keep it in 1 to 5, so buggy and character need
    /// at least six entries.
    /// </summary>
    public static int index;
    /// <summary>
    /// True while next or previous runs, so buggy_status skips its own switch sound and the sound
    /// plays once.
    /// </summary>
    public static bool on_click;

    public Text[] upg_btn_p;
    public static buggy_mngr access;
    public Image[] fill_bar;
    void Start()
    {
        access = this;
        on_click = true;
        reset();
    }
    /// <summary>
    /// Hides every model and shows the saved active_buggy one. An unsaved key reads as 0, which is
    /// outside the 1 to 5 range next and previous use.
    /// </summary>
    void reset()
    {
        for (int i = 0; i < buggy.Length; i++)
        {
            buggy[i].SetActive(false);
            character[i].SetActive(false);
        }
        buggy[PlayerPrefs.GetInt("active_buggy")].SetActive(true);
        character[PlayerPrefs.GetInt("active_buggy")].SetActive(true);
        index = PlayerPrefs.GetInt("active_buggy");
        stats_display(index);
    }
    void Update()
    {

    }
    void buggy_status(int i)
    {
        if (!on_click)
            Audio_Mngr.access.switch_play();
        // Only the exact value not_purchased shows the buy sprite, with a price of slot times
        // 1500, such as 4500 for slot 3; any other stored value shows the select sprite.
        if (PlayerPrefs.GetString("b_status_" + i.ToString()) == "not_purchased")
        {
            select_buy.sprite = sel_buy[0];
            price_txt.enabled = true;
            price_txt.text = (i * 1500).ToString();
        }
        else
        {
            select_buy.sprite = sel_buy[1];
            price_txt.enabled = false;
        }
        on_click = false;
        stats_display(i);
    }
    public void next()
    {
        Audio_Mngr.access.switch_play();
        on_click = true;
        buggy[index].SetActive(false);
        character[index].SetActive(false);
        index++;
        if (index > 5)
            index = 1;
        buggy[index].SetActive(true);
        character[index].SetActive(true);
        buggy_status(index);
    }

    public void previous()
    {
        Audio_Mngr.access.switch_play();
        on_click = true;
        buggy[index].SetActive(false);
        character[index].SetActive(false);
        index--;
        if (index < 1)
            index = 5;
        buggy[index].SetActive(true);
        character[index].SetActive(true);
        buggy_status(index);
    }

    /// <summary>
    /// The button sprite tells buying from selecting. A purchase reads its price back from the
    /// label and opens menu screen 6 when the saved balance is too low. Otherwise the slot is
    /// marked purchased before the price goes to stats_mngr. Selecting saves the slot as active and
    /// returns to the main panel through moveTo(3).
    /// </summary>
    public void buy(Image btn)
    {
        if (btn.sprite == sel_buy[0])
        {
            int i = int.Parse(price_txt.text);
            Debug.Log(PlayerPrefs.GetInt("coins"));
            Debug.Log(i);
            if (PlayerPrefs.GetInt("coins") < i)
            {
                Menu_Mngr.access.moveTo(6);
            }
            else
            {
                PlayerPrefs.SetString("b_status_" + index.ToString(), "purchased");
                buggy_status(index);
                stats_mngr.access.coins_upgrade(i);
            }
        }
        else
        {
            PlayerPrefs.SetInt("active_buggy", index);
            reset();
            moveTo(3);
        }
    }

    /// <summary>
    /// 1 opens the upgrade panel with its first child shown and prices refreshed. 2 opens it with
    /// that child hidden and the switch panel shown. Any other value, such as 3, returns to the
    /// main panel and refreshes the buy state.
    /// </summary>
    public void moveTo(int i)
    {
        Audio_Mngr.access.swiss_play();
        switch (i)
        {
            case 1:
                main_panel.SetActive(false);
                upgrade_panel.SetActive(true);
                upgrade_panel.transform.GetChild(0).gameObject.SetActive(true);
                price_upgrade(index);
                break;
            case 2:
                main_panel.SetActive(false);
                upgrade_panel.SetActive(true);
                upgrade_panel.transform.GetChild(0).gameObject.SetActive(false);
                swtich_panel.SetActive(true);
                break;
            default:
                main_panel.SetActive(true);
                upgrade_panel.SetActive(false);
                upgrade_panel.transform.GetChild(0).gameObject.SetActive(true);
                swtich_panel.SetActive(false);
                buggy_status(index);
                break;
        }
    }

    /// <summary>
    /// Returns -1 when already on the main panel; otherwise it closes the upgrade or switch view
    /// and returns 5. reset runs in both cases, so the preview reverts to the saved active vehicle.
    /// </summary>
    public int back_value()
    {
        int i = 5;
        if (main_panel.activeSelf)
            i = -1;
        else
        {
            if (upgrade_panel.transform.GetChild(0).gameObject.activeSelf)
            {
                Audio_Mngr.access.swiss_play();
                upgrade_panel.SetActive(false);
                main_panel.SetActive(true);
            }
            else
            {
                Audio_Mngr.access.swiss_play();
                upgrade_panel.SetActive(false);
                swtich_panel.SetActive(false);
                main_panel.SetActive(true);
            }
        }
       reset();
        return i;
    }
    /// <summary>
    /// tn picks the stat: 2 reads price label 1 and raises key index*3-2, 1 reads label 2 and key
    /// index*3-1, and 0 reads label 3 and key index*3. For slot 2 these are keys 4, 5 and 6, and
    /// the prices come from labels written by price_upgrade.
    /// </summary>
    public void upgradation(int tn)
    {
        Audio_Mngr.access.switch_play();
        int tc = 0;
        if (tn == 2)
        {
            tc = int.Parse(upg_btn_p[1].text);
        }
        else if (tn == 1)
        {
            tc = int.Parse(upg_btn_p[2].text);
        }
        else if (tn == 0)
        {
            tc = int.Parse(upg_btn_p[3].text);
        }
        if (PlayerPrefs.GetInt("coins") < tc)
        {
            Menu_Mngr.access.moveTo(6);
        }
        else
        {
            PlayerPrefs.SetInt("upgrade_at_" + ((index * 3) - tn).ToString(), PlayerPrefs.GetInt("upgrade_at_" + ((index * 3) - tn).ToString()) + 1);
            price_upgrade(index);
            stats_display(index);
            stats_mngr.access.coins_upgrade(tc);
        }
    }
    /// <summary>
    /// Each stat costs a base of 50, 75 or 100, plus 100 per slot number, plus 50 per level already
    /// bought; slot 2 at level 3 on the first stat costs 50 + 200 + 150 = 400. A level above 5
    /// disables the button, so levels 0 to 5 can still be bought.
    /// </summary>
    public void price_upgrade(int slot)
    {
        for (int i = 1; i <= 3; i++)
        {
            switch (i)
            {
                case 1:
                    if (PlayerPrefs.GetInt("upgrade_at_" + ((slot * 3) - 2)) > 5)
                    {
                        upg_btn_p[i].gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        upg_btn_p[i].text = (50 +( 100* slot)+(PlayerPrefs.GetInt("upgrade_at_" + ((slot * 3) - 2)) * 50)).ToString();
                        upg_btn_p[i].gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = true;
                    }
                    break;
                case 2:
                    if (PlayerPrefs.GetInt("upgrade_at_" + ((slot * 3) - 1)) > 5)
                    {
                        upg_btn_p[i].gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        upg_btn_p[i].text = (75 + (100 * slot) + (PlayerPrefs.GetInt("upgrade_at_" + ((slot * 3) - 1)) * 50)).ToString();
                        upg_btn_p[i].gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = true;
                    }
                    break;
                case 3:
                    if (PlayerPrefs.GetInt("upgrade_at_" + (slot * 3)) > 5)
                    {
                        upg_btn_p[i].gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        upg_btn_p[i].text = (100 + (100 * slot) + (PlayerPrefs.GetInt("upgrade_at_" + ((slot * 3))) * 50)).ToString();
                        upg_btn_p[i].gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = true;
                    }
                    break;
                default:
                    break;
            }
        }
    }
    void stats_display(int slot)
    {
        // Reads the three upgrade levels of vehicle slot from keys slot*3-2, slot*3-1 and slot*3.
        int j = (slot * 3) - 2;
        int i = PlayerPrefs.GetInt("upgrade_at_" + j.ToString());
         j = (slot * 3) - 1;
        int j1 = PlayerPrefs.GetInt("upgrade_at_" + j.ToString());
        j = (slot * 3) ;
        int j2 = PlayerPrefs.GetInt("upgrade_at_" + j.ToString());
        // j now holds slot*3, so the base of each bar rises with the vehicle slot before upgrades
        // are added.
        fill_bar[0].fillAmount = (140 + ((j) * 10)+(i*10))/500f;
        // Example: slot 1 with no upgrades gives j = 3, so the bars read 170/500 = 0.34, 29/100 =
        // 0.29 and 2200/5000 = 0.44. Each bought level adds 10, 2 or 100 to the matching
        // numerator.
        fill_bar[1].fillAmount = (23 + (j) * 2 + (j1 * 2)) / 100f;
        fill_bar[2].fillAmount = (1900 + ((j) * (100)) + j2 *100)/ 5000f;
    }
}
