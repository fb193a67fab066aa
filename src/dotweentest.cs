/*
 * On start, tweens this object's world position to the origin over one second.
 */
using UnityEngine;
using DG.Tweening;
public class dotweentest : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.DOMove(Vector3.zero, 1);
        transform.DOMove(Vector3.zero, 1);

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
