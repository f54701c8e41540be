/*
 * Runs a curtain wipe on the Image tagged "Curtain": fill rises at one unit per second, holds at
 * full for about a second, drains at two thirds per second, then this component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurtainManager : MonoBehaviour 
{
    private Image m_image;
    private bool isSetZero;
    private bool isSetOne=true;
    private float Timer;
	// Use this for initialization
	void Awake ()
    {
        m_image = GameObject.FindGameObjectWithTag("Curtain").GetComponent<Image>();
	}
	void Start ()
    {
        
	}
	// Update is called once per frame
	void Update ()
    {
        if (isSetOne)
        {
            m_image.fillAmount += Time.deltaTime;
        }
        // Image clamps fillAmount to 0..1, so the exact comparisons here and below are reached
        // once the fill overshoots.
        if (m_image.fillAmount == 1f)
        {
            isSetOne = false;
            isSetZero = true;
            // Timer only advances while the curtain is full, so it measures the hold time before
            // draining starts.
            Timer += Time.deltaTime;
        }
        if (isSetZero && Timer>1.0f)
        {
            m_image.fillAmount -= Time.deltaTime*(2f/3);
        }
        if (isSetZero && m_image.fillAmount == 0&& Timer>1.0f)
        {
            // Only this script is destroyed; the Image stays in place at zero fill.
            Destroy(this);
        }
	}
}
