/*
 * Runs the start menu. It gives ScoreController the gift spawn point and the menu scene marker,
 * shows the splash interstitial once after loading and starts background music. It also handles
 * the play, rate, settings, music and sound buttons. Music and sound flags live in PlayerPrefs as
 * 0 or 1 and index the sprite arrays. Each toggle flips its stored flag and then refreshes its
 * icon from that flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGameController : MonoBehaviour
{
    public static StartGameController instance;
    public GameObject ContainSettingPanel;
    public GameObject RateGamePanel;
    private bool state;

    public Image music;
    public Image sound;

    public Sprite[] musicSprite;
    public Sprite[] soundSprite;

    private void Awake()
    {
        instance = this;
    }

    public void showSplash()
    {
        AudioControl.Instance.SetAudioBG(0);

    }
    private void Start()
    {

        // The spawn point is looked up by name every time the menu starts, so the gift spawner
        // always uses this scene's object.
        ScoreController.Instance.giftTrans = GameObject.Find("gifttrans");

        // The loading bar raises splashScene, and clearing it here limits the splash ad to the
        // first menu visit after loading.
        if (ScoreController.Instance.splashScene)
        {
            ScoreController.Instance.splashScene = false;
            GoogleMobileAdsDemoScript.Instance.ShowInterSplashScene(showSplash);
        }
        music.sprite = musicSprite[PlayerPrefs.GetInt(ScoreController.Instance.music)];
        sound.sprite = soundSprite[PlayerPrefs.GetInt(ScoreController.Instance.sound)];

        AudioControl.Instance.SetAudioBG(0);
        // Value 1 marks the menu, so a back press with nothing open quits instead of resuming.
        PlayerPrefs.SetInt(ScoreController.Instance.checkScene, 1);
    }

    public void _ButtonEnterTriger()
    {
        AudioControl.Instance.SetAudioClick(1, false);
    }

    public void _PlayGameButton()
    {
        // Resets the time scale before loading scene index 2 so the game does not start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(2);
    }

    public void _AdsButton() 
    {
    }

    public void _RateButton()
    {
        // Marks the rate panel as open so the back key calls its Later action.
        ScoreController.Instance.backAndroid = ScoreController.BackAndroid.Rate;
            RateGamePanel.SetActive(true);

        
    }

    public void _SettingButton()
    {

        // state starts false, so the first press shows the panel.
        state = !state;
        ContainSettingPanel.SetActive(state);
    }



    // setting

    public void BtMusic()
    {
        if (PlayerPrefs.GetInt(ScoreController.Instance.music) == 0)
        {
            PlayerPrefs.SetInt(ScoreController.Instance.music, 1);
            // A paused clip is resumed, and if there is no clip yet, background music is started
            // from index 0.
            if (AudioControl.Instance.audioBG.clip != null)
            {
                AudioControl.Instance.audioBG.UnPause();

                print("unpause");
            }
            else
            {
                AudioControl.Instance.SetAudioBG(0);
                print("reset");
            }
            
        }
        else
        {
            PlayerPrefs.SetInt(ScoreController.Instance.music, 0);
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
