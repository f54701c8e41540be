/*
 * Lets the player choose one of three languages, saved as 0, 1 or 2 under the "Language"
 * PlayerPrefs key. Each language button's first child works as a selection mark. OnEnable shows
 * the mark for the saved choice. Each button handler hides all three marks, shows the pressed
 * button's mark, saves the index and calls transformLanguageNow. That method tells every listed
 * text and image component to refresh, and each one reads the same key to pick its content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LanguageController : MonoBehaviour {

    public GameObject EnglishBtn;
    public GameObject SimpleChineseBtn;
    public GameObject DifficultChineseBtn;
    public List<GameObject> languageTransformList = new List<GameObject>();
    public List<GameObject> languageTransformSpriteList = new List<GameObject>();

    void OnEnable()
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        // An unset key reads as 0, so English is marked until a choice is saved. Any value outside
        // 0 to 2 leaves all three marks hidden.
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            EnglishBtn.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("Language") == 2)
        {
            DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// obj is the button passed from the UI event. The mark shown is obj's first child, which is
    /// how the handler highlights the button that was actually pressed.
    /// </summary>
    public void EnglishBtnEvent(GameObject obj)
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(0).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Language", 0);
        transformLanguageNow();
    }

    public void SimpleChineseBtnEvent(GameObject obj)
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(0).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Language", 1);
        transformLanguageNow();
    }

    public void DifficultChineseBtnEvent(GameObject obj)
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(0).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Language", 2);
        transformLanguageNow();
    }

    /// <summary>
    /// Precondition: every entry in the first list carries a LanguageTransform and every entry in
    /// the second list carries a LanguageSpriteTransform. Each component is refreshed after the new
    /// index has been saved, so it reads the new language.
    /// </summary>
    void transformLanguageNow()
    {
        if (languageTransformList.Count > 0)
        {
            for (int i = 0; i < languageTransformList.Count; i++)
            {
                languageTransformList[i].GetComponent<LanguageTransform>().transformLanguage();
            }
        }
        if (languageTransformSpriteList.Count > 0)
        {
            for (int i = 0; i < languageTransformSpriteList.Count; i++)
            {
                languageTransformSpriteList[i].GetComponent<LanguageSpriteTransform>().transfromLanguageSprite();
            }
        }
    }
}
