/*
 * Pulses the assigned text object forever, starting in Start: it shrinks to 0.8 scale over one
 * second, grows back over one second, and each finished cycle starts the next.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleText : MonoBehaviour
{
    public GameObject text;

    // Start is called before the first frame update
    private void Start()
    {
        scaletext1();
    }

    public void scaletext1()
    {
        text.transform.DOScale(new Vector3(.8f, .8f, .8f), 1).SetEase(Ease.InOutSine).OnComplete(() => {
           text.transform.DOScale(Vector3.one, 1).SetEase(Ease.InOutSine).OnComplete(() => { scaletext1();});

       });
    }
}
