/*
 * Tracks the stars collected during the current run by object name in starList, and turns the star
 * icons under stars white to show them. Awake copies GameManager's unlockLevelStarList without
 * duplicates, so names stored earlier by SaveStarData come back when the scene reloads.
 * SaveStarData merges starList into that shared list, and RemoveStarData empties both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnlockLevelStarManager : MonoBehaviour {

    public static UnlockLevelStarManager Instance = null;
    [HideInInspector]
    public List<string> starList = new List<string>();
    public Sprite whiteStarSprite;
    public Sprite yellowStarSprite;
    public GameObject stars;
    // Use this for initialization
    void Awake () {
        Instance = this;
        if (GameManager.Instance != null)
        {
            if (GameManager.Instance.unlockLevelStarList.Count > 0)
            {
                foreach (string star in GameManager.Instance.unlockLevelStarList)
                {
                    if (!starList.Contains(star))
                    {
                        starList.Add(star);
                    }
                }
            }
        }
        // Called at the end of Awake, so icons for restored names are already coloured before any
        // star's Start runs.
        StarShow();
    }

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void GetStar(GameObject star)
    {
        // No duplicate check here; each star object reports once, then destroys itself.
        starList.Add(star.name);
        StarShow();
    }


    /// <summary>
    /// Whitens icons by position, not by star name. First come the stars the level's XML record
    /// holds, then one more icon per name in starList. For example, a record with star1 = 1, star2
    /// = 0, star3 = 1 whitens icons 0 and 1, and one collected star then whitens icon 2. No icon is
    /// ever set back to another colour.
    /// </summary>
    public void StarShow()
    {
        int star1Star2Star3 = 0;
        if(XmlManager.Instance != null)
        {
            XmlManager.Instance.LoadXml();
            if (XmlManager.Instance.levelInfoDict.ContainsKey(SceneManager.GetActiveScene().name))
            {
                LevelInfo levelTemp = XmlManager.Instance.levelInfoDict[SceneManager.GetActiveScene().name];
                // Each flag in the record is 1 for a star already held, so their sum is the count
                // of stars already held.
                star1Star2Star3 = levelTemp.star1 + levelTemp.star2 + levelTemp.star3;
                for (int i = 0; i < levelTemp.star1 + levelTemp.star2 + levelTemp.star3; i++)
                {
                    stars.transform.GetChild(i).GetComponent<Image>().color = Color.white;
                }
            }
        }
        for (int i = 0; i < starList.Count; i++)
        {
            stars.transform.GetChild(i + star1Star2Star3).GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Adds only names that are not already in the shared list, so calling it repeatedly is
    /// harmless.
    /// </summary>
    public void SaveStarData()
    {
        if (starList.Count > 0)
        {
            foreach (string star in starList)
            {
                if (!GameManager.Instance.unlockLevelStarList.Contains(star))
                {
                    GameManager.Instance.unlockLevelStarList.Add(star);
                }
            }
        }
        
    }


    /// <summary>
    /// Clears GameManager's shared list as well as this one, discarding stars kept for a reload.
    /// </summary>
    public void RemoveStarData()
    {
        GameManager.Instance.unlockLevelStarList.Clear();
        starList.Clear();
    }
}
