/*
 * Persistent singleton that starts the Polymer ad SDK, routes its callbacks here, shows a bottom
 * banner, and shows interstitial and rewarded ads, running a caller's EventAds continuation
 * (actionADS) once the ad is done or unavailable. Each show method stores the continuation,
 * enables an overlay image and calls the SDK. Completion arrives from SDK callbacks (via
 * CallBackInter) or from a one-second DOTween timer, and the isInterShow flag lets only the first
 * of these run the continuation. isADS marks an ad in progress and is cleared one second after
 * completion, which gates the automatic interstitial on resume.
 */
using DG.Tweening;
using Polymer;
using UnityEngine;
using UnityEngine.UI;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    /// <summary>
    /// Exponentially smoothed frame time, updated each frame in Update.
    /// </summary>
    private float deltaTime = 0.0F;
    /// <summary>
    /// Overlay whose Image component is switched on while an ad is up; looked up by name the first
    /// time it is needed if not assigned.
    /// </summary>
    public GameObject ovelayADS;
    private EventAds onInterstitialClose;

    private EventAds onVideoRewarded;
    private EventAds onVideoRewardClose;

    private EventAds onWaitRewardVideoOn;
    private EventAds onWaitRewardVideoOff;

    private static string outputMessage = string.Empty;

    public static GoogleMobileAdsDemoScript Instance;

    public string idBanner;
    public string idInter;
    public string idReward;
    /// <summary>
    /// Continuation run after the current interstitial or rewarded ad finishes, or straight away
    /// when no ad is ready.
    /// </summary>
    public EventAds actionADS;
    /// <summary>
    /// Set by ShowInterSplashScene and cleared by Xads.
    /// </summary>
    bool isSplash;
    /// <summary>
    /// Reset to false at each rewarded show and set true only by the reward-given callback, so it
    /// is readable inside the close continuation.
    /// </summary>
    public bool reward;
    /// <summary>
    /// True from an ad show until one second after it completes (Invoke of ADS); SetOnResume shows
    /// nothing while it is set.
    /// </summary>
    public bool isADS;
    bool isFocus;
    /// <summary>
    /// One-shot guard: the first completion path to see it false sets it true and handles the
    /// close, and later paths skip.
    /// </summary>
    bool isInterShow;
    int i;
    public GameObject upgradePopUp;
    public GameObject upgradeTrans;

    /// <summary>
    /// Keeps only the first instance: later copies destroy their GameObject and return before
    /// Instance is overwritten.
    /// </summary>
    public void Awake()
    {
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(this.gameObject);
    }

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    public void Start()
    {
        LoadADS();
    }

    /// <summary>
    /// The callbacks are plain assignments to UPSDK static delegates, so each SDK event is routed
    /// to one handler in this class.
    /// </summary>
    public void LoadADS()
    {

        // Khởi tạo SDK quảng cáo
        string display_version = PolyBaseApi.initPolyAdSDK(0);


        UPSDK.UPSDKInitFinishedCallback = actionForSdkInitFinish;
        UPSDK.UPInterstitialDidClickCallback = actionForInterstitialDidClick;
        UPSDK.UPInterstitialDidCloseCallback = actionForInterstitialDidClose;
        UPSDK.UPInterstitialDidShowCallback = actionForInterstitialDidShow;
        UPSDK.UPBannerDidShowCallback = actionForSdkBannerDidShow;
        UPSDK.UPBannerDidClickCallback = actionForSdkBannerDidClick;
        UPSDK.UPBannerDidRemoveCallback = actionForSdkBannerRemove;
        UPSDK.UPRewardDidOpenCallback = actionForSdkRewardDidOpen;
        UPSDK.UPRewardDidClickCallback = actionForSdkRewardDidClick;
        UPSDK.UPRewardDidCloseCallback = actionForSdkRewardDidClose;
        UPSDK.UPRewardDidGivenCallback = actionForSdkRewardDidGiven;
        UPSDK.UPRewardDidAbandonCallback = actionForSdkRewardDidAbandon;
        UPSDK.UPExitAdDidShowCallback = actionForSdkExitAdDidShow;
        UPSDK.UPExitAdDidClickCallback = actionForSdkExitAdDidClick;
        UPSDK.UPExitAdDidClickMoreCallback = actionForSdkExitAdDidClickMore;
        UPSDK.UPExitAdOnExitCallback = actionForSdkExitAdOnExit;
        UPSDK.UPExitAdOnCancelCallback = actionForSdkExitAdDidOnCancel;

        PolyBaseApi.showBannerAdAtBottom(idBanner);




    }

    public void Update()
    {

        // Moves 10% of the way toward the latest frame time, e.g. 0.016 with a 0.026 frame gives
        // 0.016 + 0.001 = 0.017.
        this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;


    }

    public void ShowOverlay(bool b)
    {
        if (ovelayADS == null) ovelayADS = GameObject.Find("overlayADS");
        ovelayADS.GetComponent<Image>().enabled=b;

    }

    /// <summary>
    /// Starts at -1; each interstitial shown by ShowInterstitial or ShowInter adds one, so the
    /// first makes it 0 and the sixth makes it 5. The splash path sets -2. CallBackInter reads -2
    /// and 5 to decide on the upgrade popup.
    /// </summary>
    public int countUpgrade = -1;
    /// <summary>
    /// While true, the waiting overload of ShowRewardBasedVideo keeps retrying every second until a
    /// rewarded ad is ready.
    /// </summary>
    public bool checkReward = true;
    public void ShowInterstitial(EventAds todo)
    {
        isInterShow = false;
        actionADS = null;
        actionADS = todo;


        if(PolyBaseApi.isInterstitialReady(idInter))
        {
            ShowOverlay(true);
            isADS = true;
            PolyBaseApi.showIntersitialAd(idInter);
            countUpgrade++;
            // The tween serves only as a one-second timer; if no SDK callback has closed things by
            // then, this path clears the overlay and runs the continuation.
            transform.DOLocalMoveX(0, 1).OnComplete(() =>
            {
                if(isInterShow==false)
                {
                 isADS=true;
            Invoke("ADS",1);
                   isInterShow=true;
            ShowOverlay(false);
                    actionADS();
                 

                }
           
                
               
            });
        }else
        {   
         
            actionADS();
        }
    }
    /// <summary>
    /// Runs actionADS under the same isInterShow one-shot guard as the other completion paths.
    /// </summary>
    void DelayInter()
    {
        if(isInterShow==false)  {
            isInterShow=true;
                        actionADS();
        }
    }
    /// <summary>
    /// Sets countUpgrade to -2 without incrementing it, so CallBackInter takes the branch that
    /// shows the upgrade popup and then runs the continuation.
    /// </summary>
    public void ShowInterSplashScene(EventAds todo)
    {
        isSplash=true;
        isInterShow = false;
        countUpgrade=-2;
        actionADS = todo;


        if (PolyBaseApi.isInterstitialReady(idInter))
        {
            ShowOverlay(true);
            PolyBaseApi.showIntersitialAd(idInter);
            isADS = true;

            transform.DOLocalMoveX(0, 1).OnComplete(() =>
            {

                              if(isInterShow==false)
                {
                 isADS=true;
            Invoke("ADS",1);
                   isInterShow=true;
            ShowOverlay(false);

         PopUpRemoveAds();
                   
                    actionADS();
                    actionADS=null;

                }

            });
        } else
        {
              PopUpRemoveAds();
            actionADS();
        }
    }

    /// <summary>
    /// When ScoreController's test flag is set, the continuation runs with no ad.
    /// </summary>
    public void ShowInterAds(EventAds a)
    {
        if(ScoreController.Instance.test)
        {
            a();
        }else
        {
            ShowInterstitial(a);
        }
    }
    /// <summary>
    /// Shows an interstitial with no continuation; actionADS is cleared so CallBackInter's null
    /// check skips it.
    /// </summary>
    public void ShowInter()
    {
        if(ScoreController.Instance.test) return;
       if (PolyBaseApi.isInterstitialReady(idInter))
        {
          isInterShow=false;
          actionADS=null;

            ShowOverlay(true);
            isADS = true;
            PolyBaseApi.showIntersitialAd(idInter);
            countUpgrade++;
            transform.DOLocalMoveX(0, 1).OnComplete(() =>
            {

              if(isInterShow==false)
                {
                 isADS=true;
            Invoke("ADS",1);
                   isInterShow=true;
            ShowOverlay(false);
                }
              
            });
        }
    }

    /// <summary>
    /// When no rewarded ad is ready, calls onWaitON and retries after one second, again on each
    /// retry. When ready, calls onWaitOFF, then shows the ad with onClose as the continuation.
    /// </summary>
    public void ShowRewardBasedVideo(EventAds onClose ,EventAds onWaitON= null, EventAds onWaitOFF = null)
    {

        reward=false;
        // Clears the wait callbacks from any earlier call before storing the new ones.
        onVideoRewardClose = null;
      
        //event onWaitVideoRewardOn.
        onWaitRewardVideoOff = null;
        onWaitRewardVideoOn = null;
        if(onWaitON != null)
        {
            onWaitRewardVideoOn = onWaitON;
        }
        if(onWaitOFF != null)
        {
            onWaitRewardVideoOff = onWaitOFF;
        }
        if(PolyBaseApi.isRewardReady())
        {
            ShowOverlay(true);
            actionADS = onClose;
           if (onWaitOFF != null)
            {
                onWaitRewardVideoOff();
            }
            PolyBaseApi.showRewardAd(idReward);
            isADS = true;

        } else
        {
            if (onWaitON != null)
            {
                onWaitRewardVideoOn();
            }
            transform.DOMoveX(0, 1).OnComplete(() =>
            {
                if(checkReward)
                {
                    ShowRewardBasedVideo(onClose, onWaitON,onWaitOFF);
                }
                
            });
        }

    }
    
    /// <summary>
    /// Single-try variant: if no rewarded ad is ready, onClose runs immediately with reward still
    /// false.
    /// </summary>
    public void ShowRewardBasedVideo(EventAds onClose)
    {

        reward = false;
        if (PolyBaseApi.isRewardReady())
        {
            ShowOverlay(true);
            actionADS = onClose;

            PolyBaseApi.showRewardAd(idReward);
            isADS = true;
        }
        else
        {

            onClose();

        }

    }
    private void OnApplicationFocus(bool focus)
    {

      isFocus=focus;
        SetOnResume();
      print("focus");
    }
    /// <summary>
    /// Starts true, so SetOnResume does nothing until a pause(false) event arrives.
    /// </summary>
    bool isPause=true;
    private void OnApplicationPause(bool pause)
    {
      print("pause");
        isPause = pause;
        SetOnResume();
    }

    /// <summary>
    /// Schedules ShowInter 0.2 s later only when an interstitial is ready, the app is focused and
    /// unpaused, and no ad is showing or just finished.
    /// </summary>
    void SetOnResume()
    {
      
        if(!PolyBaseApi.isInterstitialReady(idInter)) return;
        if(!isFocus||isPause) return;
       
        if(isADS==false)
        {
            Invoke("ShowInter", 0.2f);
        }
        
    }


    // @NOTE: Call back area from Polymer
    void actionForSdkExitAdDidShow(string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkExitAdDidShow Callback");
    }

    void actionForSdkExitAdDidClick(string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkExitAdDidClick Callback");
    }

    void actionForSdkExitAdDidClickMore(string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkExitAdDidClickMore Callback");
    }

    void actionForSdkExitAdOnExit(string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkExitAdOnExit Callback");
    }

    void actionForSdkExitAdDidOnCancel(string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkExitAdDidOnCancel Callback");
    }

    void actionForIntsLoadFail(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForIntsLoadFail Callback at: " + placeId);
    }




    void actionForIntsLoadSuccess(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForIntsLoadSuccess Callback at: " + placeId);
    }

    void actionForRewardLoadFail(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForRewardLoadFail Callback at: " + placeId);
    }

    void actionForRewardLoadSuccess(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForRewardLoadSuccess Callback at: " + placeId);
    }

    void actionForSdkRewardDidOpen(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkRewardDidOpen Callback at: " + placeId);
    }

    void actionForSdkRewardDidClick(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkRewardDidClick Callback at: " + placeId);
    }

    
    /// <summary>
    /// After a 0.02 s tween delay, marks the ad as just finished, hides the overlay and runs the
    /// stored continuation; the caller checks reward to see whether the ad was completed.
    /// </summary>
    void actionForSdkRewardDidClose(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkRewardDidClose Callback at: " + placeId);

        //Khi nguoi dung bam close Reward
        print("HandleRewardBasedVideoClosed event received");
        transform.DOLocalMoveX(0, 0.02f).OnComplete(() =>
        {

           
            isADS=true;
            Invoke("ADS",1);
          
            ShowOverlay(false);
              actionADS();
        });

    }

    void actionForSdkRewardDidGiven(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkRewardDidGiven Callback at: " + placeId);
reward = true;
      
    }

    void actionForSdkRewardDidAbandon(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkRewardDidAbandon Callback at: " + placeId);

    }

    void actionForSdkBannerRemove(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkBannerRemove Callback at: " + placeId);
    }

    void actionForSdkBannerDidClick(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkBannerDidClick Callback at: " + placeId);
    }

    void actionForSdkBannerDidShow(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkBannerDidShow Callback at: " + placeId);
    }

    void actionForSdkInitFinish(bool result, string msg)
    {
        UnityEngine.Debug.Log("===> actionForSdkInitFinish Callback r: " + result + ", msg: " + msg);
    }

    /// <summary>
    /// Completion is handled when the interstitial appears, so the continuation runs then. The
    /// later close callback finds isInterShow already true and only restarts the one-second isADS
    /// window.
    /// </summary>
    void actionForInterstitialDidShow(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForInterstitialDidShow Callback at: " + placeId);
        CallBackInter();
    }

    // a place is clicked 
    void actionForInterstitialDidClick(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForInterstitialDidClick Callback at: " + placeId);
    }

    // a place is closed
    void actionForInterstitialDidClose(string placeId, string msg)
    {
        UnityEngine.Debug.Log("===> actionForInterstitialDidClose Callback at: " + placeId);
        CallBackInter();
    }

    /// <summary>
    /// Every call restarts the one-second isADS window. Only the first call per show acts. With
    /// countUpgrade -2 it shows the popup and runs the continuation. With 5 it shows only the popup
    /// and skips the continuation. Otherwise it runs the continuation if one is set.
    /// </summary>
    public void CallBackInter()
    {
                    transform.DOLocalMoveX(0, 0.02f).OnComplete(() =>
            {

                 isADS=true;
            Invoke("ADS",1);

                if(isInterShow==false)
            {
                ShowOverlay(false);
          isInterShow=true;
                        if (countUpgrade == -2)
                        {
                            PopUpRemoveAds();
                            actionADS();
                        }else
                        if (countUpgrade == 5)
                        {
                            PopUpRemoveAds();
                        } else
                        {
                            if (actionADS != null)
                            {
                                actionADS();
                            }
                        }
            }
          
            });
    }
    public void PopUpRemoveAds()
    {
        upgradePopUp.SetActive(true);
    }

    /// <summary>
    /// Invoked one second after an ad completes, ending the window in which resume events are
    /// ignored.
    /// </summary>
    void ADS()
    {
        isADS=false;
        
    }
    /// <summary>
    /// With countUpgrade 0 during the splash flow, it only clears isSplash; in every other case it
    /// runs the stored continuation.
    /// </summary>
    public void Xads()
    {
        if (countUpgrade ==0 && isSplash)
        {
            isSplash = false;

        }else
        {
            actionADS();
        }
        
    }
}
