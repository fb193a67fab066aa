/*
 * Spawns a copy of the text prefab under this object and slides it 100 units down over one second.
 * It then fades the copy out over another second and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class cube1 : MonoBehaviour {
    
    public GameObject text;

    public void EffectNumber()
    {
        GameObject textnew=Instantiate(text ,transform);
       
       textnew.transform.DOLocalMoveY(text.transform.localPosition.y - 100, 1f).SetEase(Ease.Linear).OnComplete(delegate ()
       {
           
           textnew.GetComponent<Text>().DOFade(0, 1f).OnComplete(delegate () { Destroy(textnew); });
        });
        
    }
    
}
