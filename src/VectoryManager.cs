/*
 * Fills the victory panel each time it is enabled. It stops GameTimer's countdown, shows the
 * remaining time and the coin total, and shows one star icon per star the level's saved XML record
 * holds. On a normal level it then waits one second and converts the remaining time into coins,
 * one unit at a time; boss levels skip this step. While the panel is enabled, GameManager's
 * isEnemyControlHide is set, and OnDisable clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VectoryManager : MonoBehaviour {

    public enum LevelType
    {
        normalLevel,
        bossLevel
    }
    public GameObject vectoryStars;
    public Text surplusTimeText;
    public Text vectoryCoinsText;
    public LevelType m_LevelType = LevelType.normalLevel;
    float timer;
    void OnEnable()
    {
        GameManager.Instance.isEnemyControlHide = true;
        // Hides every star icon first, so a re-enabled panel never keeps icons from an earlier
        // showing.
        for (int i = 0; i < vectoryStars.transform.childCount; i++)
        {
            vectoryStars.transform.GetChild(i).gameObject.SetActive(false);
        }
        GameTimer.instance.StopCountDown();
        timer = GameTimer.instance.Timer;
        surplusTimeText.text = GameTimer.instance.Timer.ToString();
        vectoryCoinsText.text = PlayerPrefs.GetInt("Coins",0).ToString();
        XmlManager.Instance.LoadXml();
        if (XmlManager.Instance.levelInfoDict.ContainsKey(SceneManager.GetActiveScene().name))
        {
            LevelInfo levelTemp = XmlManager.Instance.levelInfoDict[SceneManager.GetActiveScene().name];
            // Icons are counted, not matched to specific stars. For example, with star1 and star3
            // held, the first two icons appear.
            for (int i = 0; i < levelTemp.star1 + levelTemp.star2 + levelTemp.star3; i++)
            {
                vectoryStars.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        if (m_LevelType == LevelType.normalLevel)
        {
            // Invoke uses scaled time, so the one-second delay only runs while time is moving.
            Invoke("onEnableEvent", 1);
        }

    }

    void OnDisable()
    {
        GameManager.Instance.isEnemyControlHide = false;
    }

    void onEnableEvent()
    {
        StartCoroutine(CountDown());
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CountDown()
    {
        // Each step moves one unit from Timer into the Coins preference and updates both texts.
        // For example, Timer 30 with 200 coins ends at Timer 0 with 230 coins. The wait is half
        // the current frame time, so each step lasts at least one frame.
        while (GameTimer.instance.Timer > 0)
        {
            yield return new WaitForSeconds(Time.deltaTime / 2);
            GameTimer.instance.Timer--;
            surplusTimeText.text = GameTimer.instance.Timer.ToString();
            int coin = PlayerPrefs.GetInt("Coins", 0);
            coin++;
            PlayerPrefs.SetInt("Coins", coin);
            vectoryCoinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        }
    }

    /// <summary>
    /// Same as GameUImanager.BackToMap, except that it does not call SetBulletZero.
    /// </summary>
    public void BackToMap()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        UnlockLevelStarManager.Instance.RemoveStarData();
        if (KeysManager.instance != null)
        {
            KeysManager.instance.RemoveKeyData();
        }
        GameManager.Instance.isGoCheckPoint = false;
        SceneManager.LoadScene("Level");
        Time.timeScale = 1;
    }
}
