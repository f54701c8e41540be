/*
 * Plays the looping background music on musicAudio, checking the saved "Music" setting: PlayMusic
 * plays for any value but 1, while musicContinue resumes only at 0. Stop, play and pause ignore
 * the setting.
 */
using UnityEngine;

/// <summary>
/// Plays the background music while PlayerPrefs "Music" is 0 (on).
/// </summary>
public class MusicManager : MonoBehaviour {

    public static MusicManager instance = null;

    public AudioSource musicAudio;
    public AudioClip BGM_Title;

    void Awake() {
        instance = this;
    }

    public void PlayMusic(AudioClip clip) {
        musicAudio.clip = clip;
        musicAudio.loop = true;
        if (PlayerPrefs.GetInt("Music", 0) != 1) {
            musicAudio.Play();
        }
    }

    public void musicStop() {
        musicAudio.Stop();
    }

    public void musicPlay() {
        musicAudio.Play();
    }

    public void musicPause() {
        musicAudio.Pause();
    }

    public void musicContinue() {
        if (PlayerPrefs.GetInt("Music", 0) == 0) {
            musicAudio.UnPause();
        }
    }
}
