/*
 * Each time the object is enabled, starts an iTween ping-pong loop that moves it by (-35, 35)
 * relative to its position and back, animating the tutorial arrow.
 */
using System.Collections;
using UnityEngine;

public class FingerTip : MonoBehaviour {

    void OnEnable()
    {
        fingertip();
    }

	void Start () {
	
	}
	
	void Update () {
        
	}

    void fingertip()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", -35f);
        hash.Add("y", 35f);
        hash.Add("EaseType", iTween.EaseType.easeInQuad);
        hash.Add("looptype", iTween.LoopType.pingPong);
        iTween.MoveAdd(gameObject, hash);
    }
}
