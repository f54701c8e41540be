/*
 * Opens a door while the player touches it through SmartColliders and at least one key is held: it
 * plays the checkpoint sound, spends one key through KeysManager and destroys itself.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
public class Door : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnSmartCollisionStay2D (SmartCollision2D collision)
	{
		if (collision.collider.tag == "Player") {
			if (KeysManager.instance.keyNum > 0) {
				SoundManager.instance.PlayOtherSound (SoundManager.instance.propAudio, SoundManager.instance.Player_CheckPoint);
				KeysManager.instance.UseKey ();
				Destroy (this.gameObject);
			}
		}
	}
}
