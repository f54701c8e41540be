/*
 * Sets an Image's sprite to the one for the language saved under the "Language" PlayerPrefs key
 * (0, 1 or 2), then resizes the Image to that sprite's native size. OnEnable applies this whenever
 * the object becomes active, and transfromLanguageSprite repeats it on demand; LanguageController
 * calls it after a language change. Any other saved value leaves the current sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSpriteTransform : MonoBehaviour {

    public Sprite EnglishSprite;
    public Sprite SimpleChineseSprite;
    public Sprite DifficultChineseSprite;

    void OnEnable()
    {
        // Requires an Image component on this same object.
        Image image = GetComponent<Image>();
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            image.sprite = EnglishSprite;
            image.SetNativeSize();
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            image.sprite = SimpleChineseSprite;
            image.SetNativeSize();
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            image.sprite = DifficultChineseSprite;
            image.SetNativeSize();
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void transfromLanguageSprite()
    {
        Image image = GetComponent<Image>();
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            image.sprite = EnglishSprite;
            image.SetNativeSize();
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            image.sprite = SimpleChineseSprite;
            image.SetNativeSize();
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            image.sprite = DifficultChineseSprite;
            image.SetNativeSize();
        }
    }
}
