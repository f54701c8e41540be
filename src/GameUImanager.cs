/*
 * Runs the in-level UI: pausing, the game-over and victory panels, returning to the map scene,
 * showing collected keys, and reviving the player. Awake stores this component in the static
 * instance and caches the object tagged "Player", which both revive paths later use to run
 * RestartGame on its SmartPlatformController. Pausing sets Time.timeScale to 0, and Close,
 * BackToMap, IntializeGameData and both revive paths set it back to 1. Reviving after an ad takes
 * two calls: WatchAdsResurrection raises GameManager's isWatchAdsResurrection flag, and
 * WatchADResurrectionSuccess revives only while that flag is still set; pausing and each panel
 * method clear it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CreativeSpore.SmartColliders;


public class GameUImanager : MonoBehaviour {
    public GameObject pausePanel;
    public GameObject GameOverPanel;  
    public GameObject VectoryPanel;
    public GameObject BossLevelVectoryPanel;
    /// <summary>
    /// Assigned in Awake, so other code reaches whichever GameUImanager woke last in the loaded
    /// scene.
    /// </summary>
    public static GameUImanager instance = null;
    public GameObject keys;
    private GameObject player;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        // Looked up only once. If nothing carries the "Player" tag at this point, player stays
        // null and neither revive method can reach the controller.
        player = GameObject.FindGameObjectWithTag("Player");
    }
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void pauseBtnEvent()
    {
        // Clearing both ad flags before showing an interstitial means a WatchADResurrectionSuccess
        // call that arrives afterwards does not revive the player.
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        UnityToJava.Instance.UnityToJavaMethod("ShowInterstitialAd", false);
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        pausePanel.SetActive(true);
        // Stops time-scaled movement and physics until Close, a revive or a scene change sets the
        // scale back to 1.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Hides whichever panel object is passed in, not only the pause panel, and always resumes
    /// time.
    /// </summary>
    public void Close(GameObject obj)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        obj.SetActive(false);
        Time.timeScale = 1;
    }

    public void BackToMap()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        // Clears the collected-star list here and in GameManager's shared list, so the next level
        // starts with none. KeysManager is null-checked because it may not exist in every scene.
        UnlockLevelStarManager.Instance.RemoveStarData();
        if (KeysManager.instance != null)
        {
            KeysManager.instance.RemoveKeyData();
        }

        GameManager.Instance.isGoCheckPoint = false;

        BulletManager.instance.SetBulletZero();
        // LoadScene completes on the next frame, so resetting timeScale after the call still
        // applies to the new scene.
        SceneManager.LoadScene("Level");
        Time.timeScale = 1;
        
    }


    public void setGameOverPanelActiveTrue()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        UnityToJava.Instance.UnityToJavaMethod("ShowInterstitialAd", false);
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        GameOverPanel.SetActive(true);
    }

    public void setVectoryPanelActiveTrue()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        UnityToJava.Instance.UnityToJavaMethod("ShowInterstitialAd", false);
        VectoryPanel.SetActive(true);
    }

    public void setBossLevelVectoryPanelActiveTrue()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        UnityToJava.Instance.UnityToJavaMethod("ShowInterstitialAd", false);
        BossLevelVectoryPanel.SetActive(true);
    }


    /// <summary>
    /// Does the same as BackToMap, but also clears both ad flags and writes 3 to the ReviveMushroom
    /// preference.
    /// </summary>
    public void IntializeGameData()
    {
        GameManager.Instance.isWatchAdsResurrection = false;
        GameManager.Instance.isWatchAdsLuckDraw = false;
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        if (KeysManager.instance != null)
        {
            KeysManager.instance.RemoveKeyData();
        }
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        UnlockLevelStarManager.Instance.RemoveStarData();
        GameManager.Instance.isGoCheckPoint = false;
        BulletManager.instance.SetBulletZero();
        SceneManager.LoadScene("Level");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Hides every key icon and then shows the first keyNum children in order. For example, keyNum
    /// 2 with 5 children shows children 0 and 1.
    /// </summary>
    public void KeysShowManager(int keyNum)
    {
        if (keyNum <= 0)
        {
            foreach (Transform child in keys.transform)
            {
                child.gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (Transform child in keys.transform)
            {
                child.gameObject.SetActive(false);
            }
            // If keyNum is larger than the number of icons (for example 6 with 5 children), every
            // icon stays hidden.
            if (keys.transform.childCount >= keyNum)
            {
                for (int i = 0; i < keyNum; i++)
                {
                    keys.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        
    }

    /// <summary>
    /// Reviving costs 1000 coins. With 1500 coins the player revives and 500 remain. With 999 coins
    /// no revive happens: the remind flag is set and the map scene loads. Time is resumed first so
    /// the RestartGame coroutine runs at normal speed.
    /// </summary>
    public void CostCoinsResurrection()
    {
        Time.timeScale = 1;
        int coin = PlayerPrefs.GetInt("Coins", 0);
        if (coin >= 1000)
        {
            PlayerPrefs.SetInt("ReviveMushroom", 1);
            StartCoroutine(player.GetComponent<SmartPlatformController>().RestartGame(0));
            PlayerPrefs.SetInt("Coins", coin - 1000);
        }
        else
        {
            GameManager.Instance.isRemindCostMoneyBuyCoins = true;
            SceneManager.LoadScene("Level");
        }
    }

    /// <summary>
    /// Only requests the ad and raises the flag. The revive itself happens later, when
    /// WatchADResurrectionSuccess is called.
    /// </summary>
    public void WatchAdsResurrection()
    {
        Time.timeScale = 1;
        GoogleAdmob.Instance.InitAdmobInterstitialAd();
        UnityToJava.Instance.UnityToJavaMethod("ShowInterstitialAd", false);
        GameManager.Instance.isWatchAdsResurrection = true;
    }


    public void WatchADResurrectionSuccess()
    {
        // Without a preceding WatchAdsResurrection, or on a repeated callback, the flag is false
        // and nothing happens. It is cleared after a revive, so each ad request gives at most one
        // revive.
        if (GameManager.Instance.isWatchAdsResurrection)
        {
            PlayerPrefs.SetInt("ReviveMushroom", 1);
            StartCoroutine(player.GetComponent<SmartPlatformController>().RestartGame(0));
            Debug.Log(">>>>>>>>>>>>>>>>>WatchADResurrectionSuccess!!!");
            GameManager.Instance.isWatchAdsResurrection = false;
        }
    }

}
