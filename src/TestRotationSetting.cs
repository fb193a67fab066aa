/*
 * Toggles the settings panel and spins its button half a turn with a one-second tween, ignoring
 * clicks until the running rotation finishes.
 */
using DG.Tweening;
using UnityEngine;

public class TestRotationSetting : MonoBehaviour
{
    public GameObject panelsetting;
    public RectTransform rectsetting;
    public GameObject btn;
    private bool state = true;
    private bool isclick = true;
    
    
    public void Setting()
    {
        if (isclick == false) return;
        isclick = false;
    state = !state;
        if(state == false)
        {
            // Quaternion (0,0,-1,0) is a 180 degree turn about Z.
            btn.transform.DORotateQuaternion(new Quaternion(0, 0, -1, 0), 1).OnComplete(() => { isclick = true; });
            panelsetting.SetActive(true);
        }    else
        {
            panelsetting.SetActive(false);
            btn.transform.DORotateQuaternion(Quaternion.identity, 1).OnComplete(() => { isclick = true; });

        }
    }

}
