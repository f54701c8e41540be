/*
 * Music and sound toggle panel. OnEnable mirrors the "Music" and "Sound" PlayerPrefs values into
 * pairs of ON and OFF objects. A value of 0, or a missing key, shows ON; any other value shows
 * OFF. The button handlers check which object is active to decide the direction, swap both objects
 * and save 1 or 0. The music handler also stops or starts MusicManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

    public GameObject musicON;
    public GameObject musicOFF;
    public GameObject soundON;
    public GameObject soundOFF;

	void OnEnable () {
        if (PlayerPrefs.GetInt("Music", 0) == 0)
        {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
        }
        else
        {
            musicON.SetActive(false);
            musicOFF.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            soundON.SetActive(true);
            soundOFF.SetActive(false);
        }
        else
        {
            soundON.SetActive(false);
            soundOFF.SetActive(true);
        }
    }

    void Start () {
    }

    void Update () {
    }

    public void musicBtnEvent()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        // activeInHierarchy is also false when a parent is inactive. If neither object is active,
        // only the click sound plays.
        if (musicON.activeInHierarchy)
        {
            musicON.SetActive(false);
            musicOFF.SetActive(true);
            PlayerPrefs.SetInt("Music", 1);
            MusicManager.instance.musicStop();
        }
        else if (musicOFF.activeInHierarchy)
        {
            musicON.SetActive(true);
            musicOFF.SetActive(false);
            PlayerPrefs.SetInt("Music", 0);
            MusicManager.instance.musicPlay();
        }
    }
    public void soundBtnEvent()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        // Only the icons and the saved preference change here; no audio call is made for sound.
        if (soundON.activeInHierarchy)
        {
            soundON.SetActive(false);
            soundOFF.SetActive(true);
            PlayerPrefs.SetInt("Sound", 1);
        }
        else if (soundOFF.activeInHierarchy)
        {
            soundON.SetActive(true);
            soundOFF.SetActive(false);
            PlayerPrefs.SetInt("Sound", 0);
        }
    }
    public void BackToMap()
    {

    }
}
