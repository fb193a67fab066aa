/*
 * Controller for the play scene. It saves 2 under the checkScene key and starts background track
 * 1. Each frame it drifts the block wall down, and it handles the pause, settings, rate, home and
 * replay buttons. Its music and sound toggles follow the same saved-flag rules as the end screen.
 * The static Instance lets other scripts reach speed and restartBlockWall.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {
    public GameObject PauseMenuGamePanel;
    public Button TapToPlayButton;
    public GameObject ContinuePanel;
    public GameObject ContainSettingPanel;
    public GameObject RateGamePanel;
    bool state;
   
    
    public static GameManager Instance;
    [SerializeField] GameObject blockWall;
    public float speed;
    public Image music;
    public Image sound;
    public Sprite[] musicSprite;
    public Sprite[] soundSprite;
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Speed starts at 0, so the wall stays still until something raises it.
        speed = 0;
        PlayerPrefs.SetInt(ScoreController.Instance.checkScene, 2);
        music.sprite = musicSprite[PlayerPrefs.GetInt(ScoreController.Instance.music)];
        sound.sprite = soundSprite[PlayerPrefs.GetInt(ScoreController.Instance.sound)];
        AudioControl.Instance.SetAudioBG(1);
        
    }
    
    void Update()
    {
        // Translate moves the wall in its own local space by speed units per second, so at .1 it
        // moves one unit every ten seconds.
        blockWall.transform.Translate(Vector3.down*speed*Time.deltaTime);
    }
    public void restartBlockWall()
    {
        // Tweens the wall back to its parent's origin over one second.
        blockWall.transform.DOLocalMove(Vector3.zero, 1);
    }
   
    public void _Settingbutton()
    {
        state =!state;
        ContainSettingPanel.SetActive(state);
    }
    public void _Adsbutton()
    {
        Debug.Log("da off ads button");
    }
    public void _Homebutton()
    {
        ScoreController.Instance.backAndroid = ScoreController.BackAndroid.Nothing;
        // Speed is raised on the current Instance before the load. LoadScene with build index 1
        // replaces the active scene.
        Instance.speed = .1f;
        SceneManager.LoadScene(1);
        
    }
    
    public void _Ratebutton()
    {
        // Records the rate panel as the current state in ScoreController's backAndroid field
        // before showing it.
        ScoreController.Instance.backAndroid = ScoreController.BackAndroid.RatePause;
        RateGamePanel.SetActive(true);
    }
    public void _ReplayButton()
    {
        ScoreController.Instance.backAndroid = ScoreController.BackAndroid.Nothing;
        Instance.speed = .1f;
        // Loads build index 2, the same number Start saves under checkScene.
        SceneManager.LoadScene(2);
    }
    public void BtMusic()
    {

        if (PlayerPrefs.GetInt(ScoreController.Instance.music) == 0)
        {
            PlayerPrefs.SetInt(ScoreController.Instance.music, 1);
            if (AudioControl.Instance.audioBG.clip != null)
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
    public void _ButtonEnterTriger()
    {
        AudioControl.Instance.SetAudioClick();
    }
}
