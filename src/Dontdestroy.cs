/*
 * Keeps whatever GameObject it sits on alive across scene loads.
 */
using UnityEngine;

public class Dontdestroy : MonoBehaviour {
    
    void Awake()
    {
        DontDestroyOnLoad(gameObject);    
    }

    void Start()
    {
    }
	
}
