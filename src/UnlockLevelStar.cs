/*
 * Controls one collectible star, identified by its object name ("Star1", "Star2" or "Star3").
 * Awake hides the star if the level's XML record already marks it as 1. Start hides it if
 * UnlockLevelStarManager already lists its name for this run. When the player touches it, the star
 * is recorded with the manager and destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnlockLevelStar : MonoBehaviour {
    // Use this for initialization
    void Awake()
    {
        if (XmlManager.Instance != null)
        {
            XmlManager.Instance.LoadXml();
            // The record is keyed by the active scene's name. A scene with no record leaves every
            // star visible.
            if (XmlManager.Instance.levelInfoDict.ContainsKey(SceneManager.GetActiveScene().name))
            {
                LevelInfo levelTemp = XmlManager.Instance.levelInfoDict[SceneManager.GetActiveScene().name];
                if (levelTemp.star1 == 1 && gameObject.name == "Star1")
                {
                    gameObject.SetActive(false);
                }
                else if (levelTemp.star2 == 1 && gameObject.name == "Star2")
                {
                    gameObject.SetActive(false);
                }
                else if (levelTemp.star3 == 1 && gameObject.name == "Star3")
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    // Use this for initialization
    void Start () {
        // This runs in Start because every Awake in the loaded scene finishes first, so the
        // manager has already copied GameManager's saved names into starList.
        if (UnlockLevelStarManager.Instance.starList.Count > 0)
        {
            if (UnlockLevelStarManager.Instance.starList.Contains(gameObject.name))
            {
                gameObject.SetActive(false);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    void OnTriggerEnter2D(Collider2D coll)
    {
        // A second player collider in the same step, before the Destroy, does not take the star again.
        if (coll.gameObject.tag == "Player" && !UnlockLevelStarManager.Instance.starList.Contains(gameObject.name))
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Prop_BigStar);
            UnlockLevelStarManager.Instance.GetStar(gameObject);
            Destroy(gameObject);
        }
    }
}
