/*
 * Controls the world-map tabs on the level menu. Start counts the Boss levels whose state is above
 * 2 to decide how many world buttons get unlockSprite. It then picks a map from
 * GameManager.loadSceneName. Both selection methods act only on buttons whose current sprite is
 * unlockSprite, so the sprite itself records whether a world is locked. A button's name is parsed
 * as the index of its map in levelMaps.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
    public GameObject[] levelMaps;
    public GameObject[] levelMapMenuBtns;

    public Sprite unlockSprite;
    public Sprite lockedSprite;

    //被选中的关卡的光圈效果
    public GameObject btnEffect;
	void Awake () {

    }

	void Start () {
        XmlManager.Instance.LoadXml();
        // The count starts at 1, so button 0 is always unlocked, and each Boss level with state
        // above 2 adds one. For example, two cleared bosses unlock buttons 0, 1 and 2.
        int worldMapNum = 1;
        foreach (string theKey in XmlManager.Instance.levelInfoDict.Keys)
        {
            if (theKey.Contains("Boss"))
            {
                if (XmlManager.Instance.levelInfoDict[theKey].state > 2)
                {
                    worldMapNum = worldMapNum + 1;
                }
            }
        }
        //控制地图按钮解锁图标
        for (int i = 0; i < levelMapMenuBtns.Length; i++)
        {
            if (i < worldMapNum)
            {
                levelMapMenuBtns[i].GetComponent<Image>().sprite = unlockSprite;
            }
            else
            {
                levelMapMenuBtns[i].GetComponent<Image>().sprite = lockedSprite;
            }
        }
        //第一个关卡默认初始化为World1的地图格式
        levelMapMenuBtn(levelMapMenuBtns[0]);
        //更新地图选择样式
        if (GameManager.Instance.loadSceneName != string.Empty)
        {
            // The first six characters of the last loaded level pick its world, e.g. "World2-3"
            // gives "World2" and selects button 1. After a Boss level, if the next world's first
            // level has state 1, the next world's map is selected instead.
            if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World1"))
            {
                levelMapMenuBtn(levelMapMenuBtns[0]);
                if (GameManager.Instance.loadSceneName.Contains("Boss") && XmlManager.Instance.levelInfoDict["World2-1"].state == 1)
                {
                    levelMapMenuBtn(levelMapMenuBtns[1]);
                }
            }
            else if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World2"))
            {
                levelMapMenuBtn(levelMapMenuBtns[1]);
                if (GameManager.Instance.loadSceneName.Contains("Boss") && XmlManager.Instance.levelInfoDict["World3-1"].state == 1)
                {
                    levelMapMenuBtn(levelMapMenuBtns[2]);
                }
            }
            else if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World3"))
            {
                levelMapMenuBtn(levelMapMenuBtns[2]);
                if (GameManager.Instance.loadSceneName.Contains("Boss") && XmlManager.Instance.levelInfoDict["World4-1"].state == 1)
                {
                    levelMapMenuBtn(levelMapMenuBtns[3]);
                }
            }
            else if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World4"))
            {
                levelMapMenuBtn(levelMapMenuBtns[3]);
            }
        }
    }

    void Update () {
	
	}

    /// <summary>
    /// This is the click handler. Locked buttons do nothing, not even the sound. Unlocked ones
    /// reset every button's scale, move the highlight ring and show only the matching map.
    /// </summary>
    public void levelMapMenuBtnEvent(GameObject obj)
    {
        if (obj.GetComponent<Image>().sprite == unlockSprite)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

            foreach (GameObject o in levelMapMenuBtns)
            {
                o.transform.localScale = Vector3.one;
            }

            //由于id=0 是第一个按钮
            btnEffect.transform.position = obj.transform.position;
            foreach (GameObject o in levelMaps)
            {
                o.SetActive(false);
            }
            //地图预制体按钮的name与地图格式名称的最后一个数相同
            levelMaps[int.Parse(obj.name)].SetActive(true);
        }
        
    }
    /// <summary>
    /// This does the same selection without the sound or scale reset; Start uses it.
    /// </summary>
    public void levelMapMenuBtn(GameObject obj)
    {
        if (obj.GetComponent<Image>().sprite == unlockSprite)
        {
            //由于id=0 是第一个按钮
            btnEffect.transform.position = obj.transform.position;

            //设置下方对应地图的的地图格式
            foreach (GameObject o in levelMaps)
            {
                o.SetActive(false);
            }
            // The name must parse to an int within levelMaps, e.g. button "2" shows levelMaps[2].
            levelMaps[int.Parse(obj.name)].SetActive(true);
        }

    }
}
