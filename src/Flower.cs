/*
 * A flower power-up that rises out of its box and gives shooting on touch. Awake makes it
 * kinematic, turns its collider off and draws it behind at sorting order -1. Start tweens it up by
 * its sprite height over 2 seconds, and once it leaves the GrowUpBox trigger it becomes a normal
 * physical object.
 */
using System.Collections;
using UnityEngine;
using CreativeSpore.SmartColliders;
public class Flower : MonoBehaviour
{

	private AudioSource m_audio;

	private void Awake ()
	{
		GetComponent<Rigidbody2D> ().isKinematic = true;
		GetComponent<SmartRectCollider2D> ().enabled = false;
		GetComponent<SpriteRenderer> ().sortingOrder = -1;
	}

	// Use this for initialization
	void Start ()
	{
		moveUp (this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	private void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			SoundManager.instance.PlayOtherSound (SoundManager.instance.propAudio, SoundManager.instance.Player_StateLevelUp);

			// Each active child form is checked. A small player also gets a GrowUp component to
			// become big, and both forms get shooting on and a BulletManager.GetBullet call.
			foreach (Transform t in coll.gameObject.transform) {
				if (t.gameObject.activeInHierarchy) {
					if (t.gameObject.tag == "Player_Small") {
						GrowUp m_GrowUp = coll.gameObject.AddComponent<GrowUp> ();
						m_GrowUp.isGrowUp = true;
						coll.gameObject.GetComponent<SmartPlatformController> ().isShoot = true;
						BulletManager.instance.GetBullet ();
					} else if (t.gameObject.tag == "Player_Big") {
						coll.gameObject.GetComponent<SmartPlatformController> ().isShoot = true;
						BulletManager.instance.GetBullet ();
					}
				}
			}

			Destroy (this.gameObject);

		}
	}

	void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "GrowUpBox") {
			GetComponent<Rigidbody2D> ().isKinematic = false;
			GetComponent<SmartRectCollider2D> ().enabled = true;
			GetComponent<SpriteRenderer> ().sortingOrder = 0;
		}
	}

	void moveUp (GameObject obj)
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("y", GetComponent<SpriteRenderer> ().size.y);
		hash.Add ("time", 2f);

		iTween.MoveAdd (obj, hash);
	}

	void Shake ()
	{
		
	}
}
