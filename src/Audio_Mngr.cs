using UnityEngine;
/// <summary>
/// Music and sound effects; made once from a prefab and kept across scenes.
/// </summary>
public class Audio_Mngr : MonoBehaviour
{
    public static Audio_Mngr access;
    public AudioSource bg_music, click, switch_sound, swiss, pickup, ready;
    void Awake()
    {
        access = this;
        DontDestroyOnLoad(gameObject);
        bg_music.Play();
    }
    public void button_click()
    {
        click.Play();
    }
    public void switch_play()
    {
        switch_sound.Play();
    }
    public void swiss_play()
    {
        swiss.Play();
    }
    public void pickup_play()
    {
        pickup.Play();
    }
    public void ready_play()
    {
        ready.Play();
    }
}
