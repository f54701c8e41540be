using UnityEngine;

/// <summary>
/// Counts the coins taken in this run; save() adds them, multiplied, to the saved coins.
/// </summary>
public class CoinsManager : MonoBehaviour {

    public static CoinsManager instance = null;

    [HideInInspector]
    public int coinsNum;
    //金币倍数
    [HideInInspector]
    public int coins_Multiple = 1;

    void Awake() {
        instance = this;
    }

    public void AddOneCoins() {
        coinsNum++;
    }

    public void save() {
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + coinsNum * coins_Multiple);
        coinsNum = 0;
    }
}
