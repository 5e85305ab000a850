using UnityEngine;
/// <summary>
/// On each opponent car: num picks its picture in Game_Mngr.chara_img; is_com marks it finished and
/// is_eliminator knocked out.
/// </summary>
public class opponent_num : MonoBehaviour
{
    public int num;
    public bool is_com;
    public bool is_eliminator;
}
