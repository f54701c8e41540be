/*
 * Switches between the menu panels and handles spending stars to unlock a level. Setting and Shop
 * hide every panel in allPanels, then show their own. Start does the same for the shop when
 * GameManager.isRemindCostMoneyBuyCoins is set. CostStar completes an unlock begun in
 * ChooseLevelBtn, reading the price from CostStarText and the level from levelChooseBtnName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelSwitch : MonoBehaviour {
    //除了newGamePanel外的panel
    public GameObject[] allPanels;
    //panel界面对应的prefab
    public GameObject settingPanel;
    public GameObject shopPanel;

    public GameObject NotEnoughStarPanel;

    public GameObject CostStarUnlockLevelPanel;
    public Text CostStarText;

    void Start() {
        XmlManager.Instance.LoadXml();

        // ShopManager.CloseThisPanel clears this flag, so the shop opens this way only until that
        // panel is closed.
        if (GameManager.Instance.isRemindCostMoneyBuyCoins)
        {
            foreach (GameObject o in allPanels)
            {
                o.SetActive(false);
            }
            shopPanel.SetActive(true);
        }
        
    }
    void Update () {
        
    }

    public void Setting()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        foreach (GameObject o in allPanels)
        {
            o.SetActive(false);
        }
        settingPanel.SetActive(true);
    }
    public void Shop()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        foreach (GameObject o in allPanels)
        {
            o.SetActive(false);
        }
        shopPanel.SetActive(true);
    }

    public void Close(GameObject obj)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        obj.SetActive(false);
    }

    public void CostStar()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        // The price is parsed from the text ChooseLevelBtn wrote. For example, 7 stars and a price
        // of 5 leave 2 stars, set the level's State to 2 and load TransitionScene. With fewer
        // stars, the unlock panel closes and the not-enough panel opens.
        if (PlayerPrefs.GetInt("Star", 0) >= int.Parse(CostStarText.text))
        {
            int starNum = PlayerPrefs.GetInt("Star", 0);
            PlayerPrefs.SetInt("Star", starNum - int.Parse(CostStarText.text));
            CostStarUnlockLevelPanel.SetActive(false);
            // These are the same steps as ChooseLevelBtn's free unlock: store the level as
            // loadSceneName, mark it state 2, then load TransitionScene.
            GameManager.Instance.loadSceneName = GameManager.Instance.levelChooseBtnName;
            XmlManager.Instance.UpdateXml(GameManager.Instance.levelChooseBtnName, "State", 2);
            SceneManager.LoadScene("TransitionScene");
        }
        else
        {
            NotEnoughStarPanel.SetActive(true);
            CostStarUnlockLevelPanel.SetActive(false);
        }
    }

    //生命小贴士
    public void lifeTipsEvent()
    {

    }

}
