/*
 * Adds one to the saved ReviveMushroom count, the lives SmartPlatformController.Kill spends one at
 * a time.
 */
using UnityEngine;

public class ReviveMushroomManager : MonoBehaviour {

    public static ReviveMushroomManager instance = null;

    void Awake() {
        instance = this;
    }

    //加一条命
    public void AddReviveMushroom() {
        PlayerPrefs.SetInt("ReviveMushroom", PlayerPrefs.GetInt("ReviveMushroom", 0) + 1);
    }
}
