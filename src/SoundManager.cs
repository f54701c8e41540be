/*
 * Plays sound effects through the AudioSources it is given. PlaySound goes through otherAudio, and
 * PlayOtherSound plays a one-shot on any source only while the saved "Sound" is 0, so any other
 * value mutes it. The invincible sound loops Prop_Invincible on its own source until
 * invincibleSoundStop, which stops it whatever the setting.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects while PlayerPrefs "Sound" is 0 (on).
/// </summary>
public class SoundManager : MonoBehaviour {

    public static SoundManager instance = null;

    public AudioSource otherAudio;
    public AudioSource propAudio;
    public AudioSource boxAudio;
    //无敌音效
    public AudioSource invincibleAudio;

    public AudioClip Player_PassLevelFlag;
    public AudioClip BigBrick;
    public AudioClip BoxFracture;
    public AudioClip Player_CheckPoint;
    public AudioClip Enemy_BeAttacked;
    public AudioClip Prop_key;
    public AudioClip Player_StateLevelUp;
    public AudioClip Prop_Life;
    public AudioClip Prop_BigStar;
    public AudioClip Prop_Invincible;
    public AudioClip UI_Btn;
    public AudioClip UI_BuyBtn;

    void Awake() {
        instance = this;
    }

    public void PlaySound(AudioClip clip) {
        PlayOtherSound(otherAudio, clip);
    }

    public void PlayOtherSound(AudioSource audioSource, AudioClip clip) {
        if (PlayerPrefs.GetInt("Sound", 0) == 0) {
            // Because these are one-shots, several clips can overlap on the same source.
            audioSource.PlayOneShot(clip);
        }
    }

    public void invincibleSoundPlay() {
        if (PlayerPrefs.GetInt("Sound", 0) == 0) {
            invincibleAudio.clip = Prop_Invincible;
            invincibleAudio.loop = true;
            invincibleAudio.Play();
        }
    }

    public void invincibleSoundStop() {
        invincibleAudio.Stop();
    }
}
