/*
 * Seeds default player values on first launch and shows the saved counters for stars, revives,
 * coins and bullets. It keeps the latest instance in a static field so ShopManager can refresh the
 * counters after a purchase. Awake also starts the title music.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataShow : MonoBehaviour {
    public static DataShow instance = null;
    public Text openLevelStarText;
    public Text lifeValueText;
    public Text coinsText;
    public Text bulletText;

	void Awake () {
        instance = this;
        //子弹初始化数量为5
        if (PlayerPrefs.GetInt("isFirst", 0) == 0)
        {
            // This runs once per install: isFirst becomes 1, so later Awakes keep saved values.
            // Coins are not seeded and read as 0 by default.
            PlayerPrefs.SetInt("MaxBulletNum", 5);
            PlayerPrefs.SetInt("ReviveMushroom", 3);
            PlayerPrefs.SetInt("Star", 0);

            PlayerPrefs.SetInt("isFirst", 1);
        }
        MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Title);
    }

    void Start () {
        showData();
    }

    void Update () {
	
	}

    /// <summary>
    /// Each value is read straight from PlayerPrefs with a default of 0, so the display reflects
    /// any write made before the call.
    /// </summary>
    public void showData()
    {
        openLevelStarText.text = PlayerPrefs.GetInt("Star",0).ToString();
        lifeValueText.text = PlayerPrefs.GetInt("ReviveMushroom",0).ToString();
        coinsText.text = PlayerPrefs.GetInt("Coins",0).ToString();
        bulletText.text = PlayerPrefs.GetInt("MaxBulletNum",0).ToString();
    }
}
