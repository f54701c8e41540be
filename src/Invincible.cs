/*
 * Gives the player a timed star effect. Awake spawns the small or big star prefab from
 * SmartPlatformController for the active form, above the player by the BoxCollider2D height and
 * parented to it, then plays the invincible sound and pauses the music. Update counts
 * invincibleTime down from 20 seconds; at 0 it clears isInvincible, removes the effect, swaps
 * sound and music back and removes itself.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
public class Invincible : MonoBehaviour
{
	//无敌星效果
	private GameObject m_SmallStarEffect;
	private GameObject m_BigStarEffect;
	private GameObject m_Effect;

	//无敌时间
	[HideInInspector]
	public float invincibleTime = 20f;


	void Awake ()
	{
		m_SmallStarEffect = GetComponent<SmartPlatformController> ().smallStarEffect;
		m_BigStarEffect = GetComponent<SmartPlatformController> ().bigStarEffect;
 
		float offSetY = GetComponent<BoxCollider2D> ().size.y;
		foreach (Transform t in transform) {
			if (t.gameObject.activeInHierarchy) {
				if (t.gameObject.tag == "Player_Big") {
					m_Effect = Instantiate (m_BigStarEffect, new Vector3 (transform.position.x, transform.position.y + offSetY, transform.position.z), Quaternion.identity);
					m_Effect.transform.parent = this.transform;
				} else if (t.gameObject.tag == "Player_Small") {
					m_Effect = Instantiate (m_SmallStarEffect, new Vector3 (transform.position.x, transform.position.y + offSetY, transform.position.z), Quaternion.identity);
					m_Effect.transform.parent = this.transform;
				}
			}
		}
		SoundManager.instance.invincibleSoundPlay ();
		MusicManager.instance.musicPause ();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The countdown only starts in Update, so a caller can still change invincibleTime right
		// after adding the component.
		invincibleTime -= Time.deltaTime;
		if (invincibleTime <= 0) {
			GetComponent<SmartPlatformController> ().isInvincible = false;
			Destroy (m_Effect);
			SoundManager.instance.invincibleSoundStop ();
			MusicManager.instance.musicContinue ();
            Destroy(this);
		}
	}
}
