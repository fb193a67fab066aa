/*
 * Settings handler for the end screen. It opens and closes the settings panel and flips the saved
 * music and sound flags. It also pauses or resumes background audio and swaps each button's icon
 * to match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class EndGame : MonoBehaviour {
    public GameObject ContainSettingPanel;
    bool state;
    public Image music;
    public Image sound;
    public Sprite[] musicSprite;
    public Sprite[] soundSprite;
    // Use this for initialization
    void Start () {
        // Both sprite arrays are indexed by the saved flag, so each needs an entry for 0 and for
        // 1.
        music.sprite = musicSprite[PlayerPrefs.GetInt(ScoreController.Instance.music)];
        sound.sprite = soundSprite[PlayerPrefs.GetInt(ScoreController.Instance.sound)];
    }

    public void _SettingButton()
    {
        state =! state;
        ContainSettingPanel.SetActive(state);
    }
    public void BtMusic()
    {
        
        if (PlayerPrefs.GetInt(ScoreController.Instance.music) == 0)
        {
            // The flag is saved before SetAudioBG can run, because that method returns early while
            // the music flag reads 0.
            PlayerPrefs.SetInt(ScoreController.Instance.music, 1);
            if(AudioControl.Instance.audioBG.clip!=null)
            {
                AudioControl.Instance.audioBG.UnPause();
                print("unpause");
            }
            else
            {
                AudioControl.Instance.SetAudioBG(1);
                print("reset");
            }
        }
        else
        {
            PlayerPrefs.SetInt(ScoreController.Instance.music, 0);
            // Pausing rather than stopping keeps the clip and its position, so the next toggle can
            // UnPause where it left off.
            AudioControl.Instance.audioBG.Pause();
        }
        music.sprite = musicSprite[PlayerPrefs.GetInt(ScoreController.Instance.music)];
            
    }
    public void BtSound()
    {

        if (PlayerPrefs.GetInt(ScoreController.Instance.sound) == 0)
        {
            PlayerPrefs.SetInt(ScoreController.Instance.sound, 1);
        }
        else
        {
            PlayerPrefs.SetInt(ScoreController.Instance.sound, 0);
        }
        sound.sprite = soundSprite[PlayerPrefs.GetInt(ScoreController.Instance.sound)];

    }

}
