/*
 * Counts Timer down by one each second, shows it in TimerText and kills the player when it reaches
 * zero; the static instance lets other scripts halt it through StopCountDown.
 */
using UnityEngine;
using UnityEngine.UI;
using CreativeSpore.SmartColliders;
using System.Collections;
public class GameTimer : MonoBehaviour 
{
    public static GameTimer instance = null;
    public  Text TimerText;
    private GameObject Player;
    [HideInInspector]
    public float Timer=340;
    void Awake()
    {
        instance = this;
        this.Player = GameObject.FindGameObjectWithTag("Player");
    }
    void Start () 
    {
        TimerText.text = Timer.ToString();
        StartCoroutine(CountDown());
	}
    void Update()
    {
        
    }
    IEnumerator CountDown()
    {
        // A Timer that starts at zero or below never enters the loop, so no kill happens.
        while (Timer > 0)
        {
            yield return new WaitForSeconds(1);
            Timer--;
            TimerText.text = Timer.ToString();
            if(Timer<=0)
            {
                Player.GetComponent<SmartPlatformController>().Kill();
            }
        }
    }
    public void StopCountDown()
    {
        // Stops every coroutine on this behaviour, leaving the displayed value frozen.
        StopAllCoroutines();
    }
}
