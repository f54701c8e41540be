/*
 * Declares a canvas field and empty lifecycle methods; it has no behavior.
 */
using UnityEngine;

public class ScreenAdaptation : MonoBehaviour {
    GameObject canvas;


    void Awake()
    {

    }
	void Start () {
		
	}
	
	void Update () {
        
	}
}
