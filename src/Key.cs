using UnityEngine;

public class Key : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Registers the key by its object name with KeysManager before destroying it; the name is what
	/// restores state across scenes.
	/// </summary>
	void OnTriggerEnter2D (Collider2D coll)
	{
		// A second player collider in the same step, before the Destroy, does not take the key again.
		if (coll.tag == "Player" && !KeysManager.instance.keysNames.Contains (gameObject.name)) {
			SoundManager.instance.PlayOtherSound (SoundManager.instance.propAudio, SoundManager.instance.Prop_key);
			KeysManager.instance.GetKey (this.gameObject);
			Destroy (this.gameObject);
		}
	}
}
