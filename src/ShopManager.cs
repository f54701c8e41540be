/*
 * Shop panel that turns Coins into upgrades. Each purchase compares Coins with a price parsed from
 * its price Text and writes the new PlayerPrefs values. It then calls DataShow.instance.showData,
 * so a DataShow must exist in the scene. The bullet offer shows the next MaxBulletNum, which caps
 * at 10, and hides its price at the cap. CloseThisPanel also resets run data when the shop was
 * opened through GameManager.isRemindCostMoneyBuyCoins. CostMoneyBuyCoins hands off to external
 * purchase calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

    public Text maxBulletNumText_English;
    public Text maxBulletNumText_ChineseSimplified;
    public Text maxBulletNumText_ChineseTraditional;
    /// <summary>
    /// This is hidden once the bullet cap is reached, and nothing in this class shows it again.
    /// </summary>
    public GameObject costPriceBullet;

    public Text bulletPriceText;
    public Text lifePriceText;
    public Text unlockLevelStarPriceText;
	void Awake () {
    }
    void OnEnable() {
        // While MaxBulletNum is 9 or less, the offer names the next value, e.g. 5 shows "6". At 10
        // or more, fixed text naming 10 is used and the price is hidden.
        if(PlayerPrefs.GetInt("MaxBulletNum", 0) <= 9 )
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> shot Max !";
            maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 个斧头!";
            maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 個斧頭!";
        }
        else
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>10</size></color> shot Max !";
            maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 个斧头!";
            maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 個斧頭!";
            costPriceBullet.SetActive(false);
        }
    }

    void Start () {
        
    }
	
	void Update () {
		
	}

    public void BuyBullet()
    {
        int coinsNum = PlayerPrefs.GetInt("Coins", 0);
        // The price comes from the label text. Without enough coins nothing is charged and no
        // sound plays, but the text below is still refreshed.
        if (coinsNum >= int.Parse(bulletPriceText.text))
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_BuyBtn);
            int bulletNum = PlayerPrefs.GetInt("MaxBulletNum", 0);
            // Bullets only rise up to 10. At 10 with enough coins, the buy sound plays but nothing
            // is charged or added.
            if (bulletNum <= 9)
            {
                PlayerPrefs.SetInt("MaxBulletNum", bulletNum + 1);
                PlayerPrefs.SetInt("Coins", coinsNum - int.Parse(bulletPriceText.text));
            }
        }
        // The offer is refreshed after buying, e.g. going from 9 to 10 switches to the fixed text
        // and hides the price.
        if (PlayerPrefs.GetInt("MaxBulletNum", 0) <= 9)
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> shot Max !";
            maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 个斧头!";
            maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>" + (PlayerPrefs.GetInt("MaxBulletNum", 0) + 1).ToString() + "</size></color> 個斧頭!";
        }
        else
        {
            maxBulletNumText_English.text = "Upgrade your weapon to <color=#FFE25CFF><size=40>10</size></color> shot Max !";
            maxBulletNumText_ChineseSimplified.text = "升级后，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 个斧头!";
            maxBulletNumText_ChineseTraditional.text = "升級後，可以扔出最多 <color=#FFE25CFF><size=40>10</size></color> 個斧頭!";
            costPriceBullet.SetActive(false);
        }
        DataShow.instance.showData();
    }
    public void BuyLife()
    {
        int coinsNum = PlayerPrefs.GetInt("Coins", 0);
        // Revives have no upper limit here; each purchase adds one.
        if (coinsNum >= int.Parse(lifePriceText.text))
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_BuyBtn);
            int lifeNum = PlayerPrefs.GetInt("ReviveMushroom", 0);
            PlayerPrefs.SetInt("ReviveMushroom", lifeNum + 1);
            PlayerPrefs.SetInt("Coins", coinsNum - int.Parse(lifePriceText.text));
        }
        DataShow.instance.showData();
    }
    public void BuyUnolockLevelStar()
    {
        int coinsNum = PlayerPrefs.GetInt("Coins", 0);
        // Each purchase adds exactly one star at the listed coin price.
        if (coinsNum >= int.Parse(unlockLevelStarPriceText.text))
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_BuyBtn);
            int starNum = PlayerPrefs.GetInt("Star", 0);
            PlayerPrefs.SetInt("Star", starNum + 1);
            PlayerPrefs.SetInt("Coins", coinsNum - int.Parse(unlockLevelStarPriceText.text));
        }
        DataShow.instance.showData();
    }

    /// <summary>
    /// This plays the sound and calls two external purchase methods; no coins are granted in this
    /// class.
    /// </summary>
    public void CostMoneyBuyCoins()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_BuyBtn);
        GoogleAdmob.Instance.PurchaseItem();
        UnityToJava.Instance.UnityToJavaMethod("Pay");
    }

    public void CloseThisPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        // When the flag is set, closing also resets the run. It clears key data, restores 3
        // revives, removes star data, clears the checkpoint flag, zeroes bullets and sets time
        // scale back to 1.
        if (GameManager.Instance.isRemindCostMoneyBuyCoins)
        {
            //移除过关后保存的钥匙信息(或是把固定位置的数组恢复为默认false)
            if (KeysManager.instance != null)
            {
                KeysManager.instance.RemoveKeyData();
            }
            GameManager.Instance.KeysNamesList.Clear();

            //重置所有东西
            PlayerPrefs.SetInt("ReviveMushroom", 3);
            UnlockLevelStarManager.Instance.RemoveStarData();
            GameManager.Instance.isGoCheckPoint = false;
            BulletManager.instance.SetBulletZero();
            Time.timeScale = 1;
        }


        // The flag is cleared on every close, so the reset runs once and PanelSwitch will not
        // reopen the shop on its next Start.
        GameManager.Instance.isRemindCostMoneyBuyCoins = false;

        gameObject.SetActive(false);
    }
}
