/*
 * Shows exactly one of three language buttons according to the saved "Language" PlayerPrefs value:
 * 0, 1 or 2. OnEnable and transformLanguage both hide all three first, then enable the match. A
 * value outside 0 to 2 leaves all of them hidden.
 */
using UnityEngine;

public class LanguageTransform : MonoBehaviour {

    //语言选择的按钮
    public GameObject English;
    public GameObject SimpleChinese;
    public GameObject DifficultChinese;

	void OnEnable () {
        //每次都应先初始化
        English.SetActive(false);
        SimpleChinese.SetActive(false);
        DifficultChinese.SetActive(false);

        //每次进入菜单界面都从本地读取已经选择好的语言
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            English.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            SimpleChinese.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            DifficultChinese.SetActive(true);
        }
	}

    void Start()
    {
    }

    void Update () {
		
	}
    /// <summary>
    /// This only reads the preference, so the new language must already be saved before the call
    /// for the shown button to change.
    /// </summary>
    public void transformLanguage()
    {
        //读取本地语言，更换成选择的语言
        English.SetActive(false);
        SimpleChinese.SetActive(false);
        DifficultChinese.SetActive(false);

        if (PlayerPrefs.GetInt("Language") == 0)
        {
            English.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            SimpleChinese.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            DifficultChinese.SetActive(true);
        }
    }
}
