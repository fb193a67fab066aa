/*
 * Singleton audio hub that other scripts call to start a looping background track and to play
 * effects and button clicks, each gated by a flag saved in PlayerPrefs under a key named by
 * ScoreController. Background music is skipped only when the music flag is 0, while effects and
 * clicks play only when the sound flag equals 1. A key that was never saved reads as 0, so
 * background music and effects stay off until a value is written.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {
    public AudioClip[] clipBG;
    public AudioClip buttonclick;
    public AudioClip game_over;

    public AudioClip match;
    public AudioClip merge;
    public AudioClip new_highscore;
    public static AudioControl Instance;

    public AudioSource audioEffect;
    public AudioSource audioBG;
    public AudioSource audioClick;
    public void Awake()
    {
        Instance = this;
        
    }
    void Start () {
        // Replaces any inspector-assigned background source with the AudioSource on this same
        // object, so SetAudioBG needs that component here.
        audioBG = GetComponent<AudioSource>();
    }

    public void SetAudioBG(int a)
    {
        if (PlayerPrefs.GetInt(ScoreController.Instance.music) == 0)
        {
            return;
        }

        audioBG.clip = clipBG[a];
        audioBG.volume = .7f;
        audioBG.loop = true;
        audioBG.Play();
    }
    public void SetAudioEffect(AudioClip a, float volume = 1f, bool loop = false)
    {
        if (PlayerPrefs.GetInt(ScoreController.Instance.sound) == 1)
        {
            audioEffect.clip = a;
            audioEffect.volume = volume;
            audioEffect.loop = loop;
            audioEffect.Play();
        }
    }
    public void SetAudioClick(float volume = 1f, bool loop = false)
    {
        if (PlayerPrefs.GetInt(ScoreController.Instance.sound) == 1)
        {
            audioClick.clip = buttonclick;
            audioClick.volume =volume;
            audioClick.loop = loop;
            audioClick.Play();
        }
        
    }
    public void AudioClick()
    {
        SetAudioClick();
    }
   
    public void DisableAudioEffect()
    {
        audioEffect.Stop();
    }
}
