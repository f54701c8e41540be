/*
 * Ends the level when a Player-tagged collider enters: sounds and music are switched, Init commits
 * progress and shows the victory panel, the player is sent to Idle, the level named by the first
 * child is unlocked in the XML if its state is 0, the player's form is stored, and the star total
 * is submitted through UnityToJava.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PassLevelTrigger : MonoBehaviour {


	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag=="Player")
        {
            SoundManager.instance.invincibleSoundStop();
            MusicManager.instance.musicContinue();
            SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Player_PassLevelFlag);
            Init();
            coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isUpdate =true;
            coll.gameObject.GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().m_animator.SetTrigger(CreativeSpore.SmartColliders.SmartPlatformController.eState.Idle.ToString());

            // The first child's name is used as the key of the next level's entry.
            if(XmlManager.Instance.levelInfoDict.ContainsKey(transform.GetChild(0).gameObject.name))
            {
                // The XML is reloaded so the dictionary reflects the writes Init just made.
                XmlManager.Instance.LoadXml();
                LevelInfo info = XmlManager.Instance.levelInfoDict[transform.GetChild(0).gameObject.name];
                if (info.state == 0)
                    XmlManager.Instance.UpdateXml(transform.GetChild(0).gameObject.name, "State", 1);
            }
            saveMamioState(coll.gameObject);
            UnityToJava.Instance.UnityToJavaMethod("SubmitScore", "YOUR_LEADERBOARD_ID", XmlManager.Instance.GetStarNum());
            Debug.Log("I Have Star: " + XmlManager.Instance.GetStarNum());
            Debug.Log("Pass Game!!!");
        }
    }

    void Init()
    {
        GameManager.Instance.isGoCheckPoint = false;
        UnlockLevelStarManager.Instance.SaveStarData();
        // Each collected star is written to the scene's XML entry and adds one to the PlayerPrefs
        // "Star" count.
        if(GameManager.Instance.unlockLevelStarList.Count>0)
        {
            foreach (string item in GameManager.Instance.unlockLevelStarList)
            {
                XmlManager.Instance.UpdateXml(SceneManager.GetActiveScene().name, item, 1);
                int starNum=PlayerPrefs.GetInt("Star", 0);
                starNum++;
                PlayerPrefs.SetInt("Star", starNum);
            }
        }
        // State 3 is written for the finished scene after its stars are recorded.
        XmlManager.Instance.UpdateXml(SceneManager.GetActiveScene().name, "State", 3);
        CoinsManager.instance.save();
        CoinsManager.instance.coins_Multiple = 1;
        // Temporary star and key data is cleared once it has been committed.
        UnlockLevelStarManager.Instance.RemoveStarData();
        if( KeysManager.instance!=null)
        {
            KeysManager.instance.RemoveKeyData();
        }
        GameUImanager.instance.setVectoryPanelActiveTrue();
    }

    /// <summary>
    /// Maps the active form child to mamioState: Player_Small gives 1, Player_Big gives 2 with no
    /// bullets or 3 with bullets; later active children overwrite earlier ones.
    /// </summary>
    void saveMamioState(GameObject player)
    {
        foreach (Transform tr in player.transform)
        {
            if(tr.gameObject.activeInHierarchy)
            {
                if(tr.gameObject.tag=="Player_Small")
                {
                    GameManager.Instance.mamioState = 1;
                }
                else if (tr.gameObject.tag == "Player_Big")
                {
                    if(PlayerPrefs.GetInt("NowBulletNum", 0)==0)
                    GameManager.Instance.mamioState = 2;
                    else if (PlayerPrefs.GetInt("NowBulletNum", 0) > 0)
                    {
                        GameManager.Instance.mamioState = 3;
                    }
                }
            }
            
        }
    }
}
