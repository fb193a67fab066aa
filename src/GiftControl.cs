/*
 * Runs the floating gift box. On start it places the box at a random spot and shakes its first
 * child once, then loops a squash, hop and wobble animation forever. Dragging makes the box follow
 * the mouse or the first touch. A tap plays a rewarded video when checkReward is set and an
 * interstitial otherwise, passing ScoreController's destroyGift as the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GiftControl : MonoBehaviour
{
    public static GiftControl instance;
    public Transform giftBoxtrans;
    bool click = true;


    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        AnimatonBoxFirt(giftBoxtrans.GetChild(0));
        RandomBoxGift();
       
    }
    void AnimatonBoxFirt(Transform t)
    {
        t.DOShakeRotation(1,20,50,90,true).OnComplete(delegate ()
        {
            // The identity rotation clears any tilt the shake left before the loop starts.
            t.localRotation = Quaternion.identity;
            AimationGift(t);
        });
    }
    public void RandomBoxGift()
    {
        // The int overloads exclude the upper bound, so x lands in -260..259 and y in -50..399
        // local units.
        float posx = Random.Range(-260, 260);
        float posy = Random.Range(-50, 400);
        giftBoxtrans.localPosition = new Vector3(posx, posy, 0);
    }
    public void AimationGift(Transform t)
    {
        // In each cycle the box squashes to 1.1 by .8 over .25s, then stretches to .8 by 1.1 while
        // rising 30 units in .2s. It then settles to scale 1 while dropping 30 units in .1s, jumps
        // in place for one second, shakes for .2s and calls itself again. The restart happens
        // inside a tween callback, so the loop never grows the call stack.
        t.DOScale(new Vector3(1.1f, .8f, 1), .25f).OnComplete(delegate ()
        {
            t.DOScale(new Vector3(.8f, 1.1f, 1), .20f).SetEase(Ease.OutCubic).OnComplete(delegate ()
            {

            });
            Vector3 tmove = new Vector3(t.localPosition.x, t.localPosition.y+30, 0);
            t.DOLocalMove(tmove, .2f).OnComplete(delegate ()
            {
                t.DOScale(Vector3.one, .1f).OnComplete(delegate ()
                {
                });
                Vector3 tmove2 = new Vector3(t.localPosition.x, t.localPosition.y-30, 0);
                t.DOLocalMove(tmove2, .1f).OnComplete(delegate ()
                {

                    t.DOJump(t.position, 1, 1, 1,false).SetEase(Ease.Linear).OnComplete(delegate ()
                    {
                        t.DOShakeRotation(0.2f, 3, 10, 90, true).OnComplete(delegate ()
                        {
                            t.localRotation = Quaternion.identity;
                            AimationGift(t);

                        });
                    });
                });
            });
        });
       
    }
    public void DragBox()
    {
        click = false;
        Vector3 point=new Vector3();
        // When ScoreController's test flag is set the mouse position is used, otherwise the first
        // touch.
        if(ScoreController.Instance.test)
        {
            point = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
        else
        {
            point = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
      
        // Keeps the box's own z, so dragging moves it only across the screen plane.
        giftBoxtrans.position = new Vector3(point.x, point.y,giftBoxtrans.position.z);
       
    }
    public void EndragBox()
    {
            click = true;
    }
    public void ClickGift()
    {
        if(GoogleMobileAdsDemoScript.Instance.checkReward==true)
        {
            GoogleMobileAdsDemoScript.Instance.ShowRewardBasedVideo(new EventAds(ScoreController.Instance.destroyGift));
        }
        else
        {
            GoogleMobileAdsDemoScript.Instance.ShowInterAds(new EventAds(ScoreController.Instance.destroyGift));
        }
    }
}
