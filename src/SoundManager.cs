/*
 * Plays background and effect clips through one AudioSource. Each method fires its clip once with
 * PlayOneShot, so sounds can overlap without replacing the source's own clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// No assignment to this field exists in this class.
    /// </summary>
    public static SoundManager Instance;
    [SerializeField] private AudioSource audiosource;
    [SerializeField] private AudioClip BG1Sound;
    [SerializeField] private AudioClip BG2Sound;
    
    [SerializeField] private AudioClip ButtonClickSound;
    [SerializeField] private AudioClip GameOverSound;
    [SerializeField] private AudioClip MatchSound;
    [SerializeField] private AudioClip MergeSound;
    [SerializeField] private AudioClip New_HighScoreSound;


    public void bg1()
    {
        // Background clips also play as one-shots, so they do not loop and do not cut off other
        // sounds.
        audiosource.PlayOneShot(BG1Sound);
    }
    

    public void bg2()
    {
        audiosource.PlayOneShot(BG2Sound);
    }

    public void buttonclick()
    {
        audiosource.PlayOneShot(ButtonClickSound);
    }

    public void gameover()
    {

        audiosource.PlayOneShot(GameOverSound);
    }
    

    public void match()
    {

        audiosource.PlayOneShot(MatchSound);
    }
    

    public void merge()
    {

        audiosource.PlayOneShot(MergeSound);
    }
    

    public void new_highscore()
    {
        audiosource.PlayOneShot(New_HighScoreSound);

    }
   


}
