/*
 * Keeps settings keys and a first-run PlayerPrefs setup, and every frame checks the Android back
 * key and the reward gift timer. The first instance claims the static Instance, and later copies
 * remove their component. Escape presses are debounced. One press within 0.2 s runs the close
 * action chosen by backAndroid. Two or more presses show an interstitial ad and then quit. Gifts
 * appear under giftTrans once the timer passes and a reward is ready. Menu and loading scripts
 * steer this class by writing backAndroid, splashScene and giftTrans.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour
{
    public string music = "MUSIC";
    public string sound = "SOUND";
    public string checkScene = "CHECKSCENE";
    public bool splashScene;
    public bool checkSplash;

    public bool PanelCheck;

    public enum BackAndroid { Pause, Rate, RatePause, EndGame, Continue, Nothing };
    public BackAndroid backAndroid = BackAndroid.Nothing;

    private static ScoreController instance;

    private int score;
    //TOP1
    private const string hightScore = "HIGHT_SCORE";

    private const string max = "Max";

    //Gift
    public bool Checkgiftfisrt;

    /// <summary>
    /// Seconds that must pass before a gift may spawn: 10 for the first gift, then 30 after every
    /// spawn.
    /// </summary>
    private float t = 10;
    public float timeGift;
    public GameObject prefabsGift;
    public GameObject clone;
    public GameObject giftTrans;

    public bool test;


    public static ScoreController Instance
    {
        get
        {
            return instance;
        }
    }

    public int Score
    {
        get
        {
            return score;
        }

        set
        {
            score = value;
        }
    }
    private void Update()
    {
        BtBack();

        GiftController();
        destroyGift();
    }
    private void Awake()
    {
        // Runs before the singleton check, so a duplicate still writes first-run defaults before
        // removing itself.
        _IsGameStartedForTheFirstTime();

        if (instance != null)
        {
            // Destroys only this component, not its GameObject.
            Destroy(this);
        }
        else
        {

            instance = this;
        }
    }
    public void GiftController()
    {
        // Example: if Start sets timeGift at 5 s, the first gift can appear once Time.time passes
        // 15 s and a reward is ready, and the next one needs 30 s more.
        if (Time.time - timeGift > t && Polymer.PolyBaseApi.isRewardReady())
        {
            t = 30;
            timeGift = Time.time;
            if (giftTrans != null)
            {
                // clone refers only to the latest gift, so each spawn overwrites the reference.
                clone = Instantiate(prefabsGift, giftTrans.transform);
            }
        }
    }
    public void destroyGift()
    {
        // Runs every frame and schedules whatever clone currently holds for removal five seconds
        // later.
        Destroy(clone,5);
    }
    private void Start()
    {
        test = false;
        timeGift = Time.time;
    }
    private void _IsGameStartedForTheFirstTime()
    {
        // The flag key records that defaults were written: music and sound start on (1) and the
        // high score starts at 0.
        if (!PlayerPrefs.HasKey("_IsGameStartedForTheFirstTime101"))
        {

            PlayerPrefs.SetInt(music, 1);
            PlayerPrefs.SetInt(sound, 1);

            PlayerPrefs.SetInt(hightScore, 0);

            PlayerPrefs.SetInt("_IsGameStartedForTheFirstTime101", 0);
            PlayerPrefs.SetInt("max", 2047);
        }
    }
    public void SetHightScore(int value)
    {
        PlayerPrefs.SetInt(hightScore, value);
    }

    public int GetHightScore()
    {
        // Returns 0 when no high score was ever saved.
        return PlayerPrefs.GetInt(hightScore, 0);
    }
    // back android
    int checkBtBack;
    private void BtBack()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Each press increments the count and schedules SetBack 0.2 s later, so presses made
            // close together are handled as one group.
            checkBtBack++;
            Invoke("SetBack", 0.2f);
        }
    }

    private void SetBack()
    {
        // Trace: two presses within 0.2 s make the first SetBack see 2, show the ad and reset the
        // count, and the second SetBack then sees 0 and does nothing.
        if (checkBtBack == 1)
        {
            checkBtBack = 0;
            Back();
        }
        else if (checkBtBack >= 2)
        {
            checkBtBack = 0;
            // The quit runs through the EventAds callback handed to the ad call.
            GoogleMobileAdsDemoScript.Instance.ShowInterAds(new EventAds(QuitYes));
        }

    }

    private void Back()
    {
        switch(backAndroid)
        {
            case BackAndroid.Rate:
                StartGameController.instance.RateGamePanel.GetComponent<RateGame>().Later();
                break;
            case BackAndroid.RatePause:
                GameManager.Instance.RateGamePanel.GetComponent<RateGame>().LaterPause();
                break;
            case BackAndroid.Continue:
                InputController.Instance.NOButtonADS();
                break;
            case BackAndroid.EndGame:
                GameManager.Instance._Homebutton();
                break;
            case BackAndroid.Pause:
                InputController.Instance.PlayButton();
                break;
            case BackAndroid.Nothing:
                // A checkScene value of 2 resumes the game, while any other value, such as the 1
                // the start menu writes, quits.
                if (PlayerPrefs.GetInt(checkScene) == 2)
                {
                    InputController.Instance.ResumeButtonADS();
                }
                else
                {
                    QuitYes();
                }
                break;
            default:
                break;
        }

    }

    public void QuitYes()
    {
        Application.Quit();
    }
    public void BackPopUPPanel()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
                if (Input.GetKeyDown(KeyCode.Escape)) 
                {
                }
        }
    }
}
