using UnityEngine;

/// <summary>
/// PlayerPrefs "NowBulletNum" is the axes left to throw; "MaxBulletNum" is how many arming gives.
/// </summary>
public class BulletManager : MonoBehaviour {

    public static BulletManager instance = null;

    void Awake() {
        instance = this;
    }

    public void GetBullet() {
        PlayerPrefs.SetInt("NowBulletNum", PlayerPrefs.GetInt("MaxBulletNum", 0));
    }

    public void SetBulletZero() {
        PlayerPrefs.SetInt("NowBulletNum", 0);
    }
}
