/*
 * Holds the run's state in one lazily made object; being no component, it lives on across scene
 * loads. SmartPlatformController.Start reads the checkpoint flag, the checkpoint position and
 * mamioState from it, and TransitionSceneLoader reads loadSceneName.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's state kept across scenes.
/// </summary>
public class GameManager {

    private static GameManager instance;
    public static GameManager Instance {
        get {
            if (instance == null) {
                instance = new GameManager();
            }
            return instance;
        }
    }

    //检查点
    public bool isGoCheckPoint;
    public Vector3 CheckTransform;
    //检查点前拿到的星星和钥匙
    public List<string> unlockLevelStarList = new List<string>();
    public List<string> KeysNamesList = new List<string>();
    //马里奥的形态: 1 小, 2 大, 3 大且有斧头
    public int mamioState = 1;
    public string levelChooseBtnName;
    /// <summary>
    /// Stays empty until some scene to open is set.
    /// </summary>
    public string loadSceneName = string.Empty;
    public bool isWatchAdsResurrection;
    public bool isWatchAdsLuckDraw;
    public bool isRemindCostMoneyBuyCoins;
    public bool isOutCameraDie;
    public bool isEnemyControlHide;
}
