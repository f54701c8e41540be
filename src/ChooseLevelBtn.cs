/*
 * Drives one level-select button whose GameObject name is the key into XmlManager's level
 * dictionary. Awake loads the level data and sets the button sprite, the "New" badge and the star
 * row from the level's state and star total. On the first wake of a state-2 button that has an
 * arrow, it also shows the one-time tutorial arrow. LevelBtnEvent stores the button name in
 * GameManager.levelChooseBtnName. It then does nothing, opens the star-cost unlock panel, or loads
 * TransitionScene. PanelSwitch.CostStar later reads that stored name to finish a paid unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChooseLevelBtn : MonoBehaviour {

    public GameObject CostStarUnlockLevelPanel;
    public Text CostStarText;

    public GameObject LifeTips;
    /// <summary>
    /// Found in Awake as the child "Stars"; its children "1", "2" and "3" are separate images, and
    /// only one is shown at a time.
    /// </summary>
    GameObject Stars;
    GameObject NewLevelImage;

    public Sprite passBtnLevel;
    public Sprite notPassBtnLevel;
    public Sprite notOpenBtnLevel;

    //新手指引箭头
    public GameObject m_fingertip;

	/// <summary>
	/// Both FindChild calls must succeed, since every branch below reads Stars and NewLevelImage.
	/// </summary>
	void Awake () {
        Stars = transform.FindChild("Stars").gameObject;
        NewLevelImage = transform.FindChild("New").gameObject;

        // The dictionary must be filled before the lookup; a button whose name is not a key keeps
        // its prefab look.
        XmlManager.Instance.LoadXml();
        if (XmlManager.Instance.levelInfoDict.ContainsKey(this.gameObject.name))
        {
            LevelInfo levelInfo = XmlManager.Instance.levelInfoDict[this.gameObject.name];

            // States 0 and 1 both use the locked sprite; only state 1 shows the "New" badge. State
            // 2 uses the unpassed sprite, and state 3 uses the passed sprite with stars.
            if (levelInfo.state == 0)
            {
                this.GetComponent<Image>().sprite = notOpenBtnLevel;
                this.GetComponent<Image>().SetNativeSize();
                NewLevelImage.SetActive(false);
                Stars.SetActive(false);
            }
            else if (levelInfo.state == 1)
            {
                this.GetComponent<Image>().sprite = notOpenBtnLevel;
                this.GetComponent<Image>().SetNativeSize();
                NewLevelImage.SetActive(true);
                Stars.SetActive(false);
            }
            else if (levelInfo.state == 2)
            {
                this.GetComponent<Image>().sprite = notPassBtnLevel;
                this.GetComponent<Image>().SetNativeSize();
                NewLevelImage.SetActive(false);
                Stars.SetActive(false);
            }
            else if (levelInfo.state == 3)
            {
                this.GetComponent<Image>().sprite = passBtnLevel;
                this.GetComponent<Image>().SetNativeSize();
                NewLevelImage.SetActive(false);

                // The three star values are added together, e.g. 1 + 0 + 1 = 2 shows only child
                // "2". A sum outside 0 to 3 leaves Stars as it was in the prefab.
                if ((levelInfo.star1 + levelInfo.star2 + levelInfo.star3) == 0)
                {
                    Stars.SetActive(false);
                }
                else if ((levelInfo.star1 + levelInfo.star2 + levelInfo.star3) == 1)
                {
                    Stars.SetActive(true);
                    Stars.transform.FindChild("1").gameObject.SetActive(true);
                    Stars.transform.FindChild("2").gameObject.SetActive(false);
                    Stars.transform.FindChild("3").gameObject.SetActive(false);
                }
                else if ((levelInfo.star1 + levelInfo.star2 + levelInfo.star3) == 2)
                {
                    Stars.SetActive(true);
                    Stars.transform.FindChild("1").gameObject.SetActive(false);
                    Stars.transform.FindChild("2").gameObject.SetActive(true);
                    Stars.transform.FindChild("3").gameObject.SetActive(false);
                }
                else if ((levelInfo.star1 + levelInfo.star2 + levelInfo.star3) == 3)
                {
                    Stars.SetActive(true);
                    Stars.transform.FindChild("1").gameObject.SetActive(false);
                    Stars.transform.FindChild("2").gameObject.SetActive(false);
                    Stars.transform.FindChild("3").gameObject.SetActive(true);
                }
            }
        }

        //新手指引箭头
        if (m_fingertip != null && XmlManager.Instance.levelInfoDict.ContainsKey(this.gameObject.name) && XmlManager.Instance.levelInfoDict[this.gameObject.name].state == 2)
        {
            // PlayerPrefs "fingertip" is shared by every button, so the arrow appears once. The
            // first state-2 button with an arrow sets the key to 1, and every later one hides its
            // arrow.
            if (PlayerPrefs.GetInt("fingertip") == 0)
            {
                m_fingertip.SetActive(true);
                PlayerPrefs.SetInt("fingertip", 1);
            }
            else
            {
                 m_fingertip.SetActive(false);
            }
        }
    }

    void Start () {

    }

    void Update () {

	}
    /// <summary>
    /// The click sound plays even for names missing from the dictionary; everything else needs the
    /// key.
    /// </summary>
    public void LevelBtnEvent()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        if (XmlManager.Instance.levelInfoDict.ContainsKey(this.gameObject.name))
        {
            if (m_fingertip != null && m_fingertip.activeInHierarchy)
            {
                m_fingertip.SetActive(false);
            }

            // This is set before the state check, so the unlock panel's confirm in
            // PanelSwitch.CostStar knows which level was chosen.
            GameManager.Instance.levelChooseBtnName = this.gameObject.name;

            LevelInfo levelInfo = XmlManager.Instance.levelInfoDict[this.gameObject.name];

            if (levelInfo.state == 0)
            {
                return;
            }
            else if (levelInfo.state == 1)
            {
                // A positive price opens the panel and writes the price as text, which CostStar
                // parses back. A price of 0 unlocks for free by setting State to 2 and loading at
                // once.
                if (levelInfo.price > 0)
                {
                    CostStarUnlockLevelPanel.SetActive(true);
                    CostStarText.text = levelInfo.price.ToString();
                }
                else
                {
                    XmlManager.Instance.UpdateXml(this.gameObject.name, "State", 2);
                    GameManager.Instance.loadSceneName = this.gameObject.name;
                    SceneManager.LoadScene("TransitionScene");
                }
            }
            else
            {
                // States 2 and 3, and any value other than 0 or 1, load the level directly.
                GameManager.Instance.loadSceneName = this.gameObject.name;
                SceneManager.LoadScene("TransitionScene");
            }
        }
    }
}
