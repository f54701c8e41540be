/*
 * An extra-life mushroom that rises out of its box and adds one to ReviveMushroomManager when the
 * player touches it. Awake makes it kinematic, turns its SmartRectCollider2D off and draws it
 * behind other sprites. Start tweens it up by 1.2 times its sprite height over 2 seconds, and
 * leaving the ReviveBox trigger makes it physical and draws it at order 0.
 */
using System.Collections;
using UnityEngine;
using CreativeSpore.SmartColliders;
public class ReviveMushroom : MonoBehaviour
{

	private Rigidbody2D m_Rigidbody2d;
	private SmartRectCollider2D m_SmartRectCollider2d;
	private SpriteRenderer m_spriteRenderer;

	private void Awake ()
	{
		m_Rigidbody2d = GetComponent<Rigidbody2D> ();
		m_SmartRectCollider2d = GetComponent<SmartRectCollider2D> ();
		m_spriteRenderer = GetComponent<SpriteRenderer> ();

		m_Rigidbody2d.isKinematic = true;
		m_SmartRectCollider2d.enabled = false;
		m_spriteRenderer.sortingOrder = -1;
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
			SoundManager.instance.PlayOtherSound (SoundManager.instance.propAudio, SoundManager.instance.Prop_Life);
			ReviveMushroomManager.instance.AddReviveMushroom ();
			Destroy (this.gameObject);
		}
	}

	void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "ReviveBox") {
			m_Rigidbody2d.isKinematic = false;
			m_SmartRectCollider2d.enabled = true;
			m_spriteRenderer.sortingOrder = 0;
		}
	}

	void moveUp (GameObject obj)
	{
		Hashtable hash = new Hashtable ();
		// Example: a sprite 1 unit high rises 1.2 units, which clears the box it came from.
		hash.Add ("y", GetComponent<SpriteRenderer> ().size.y * 1.2f);
		hash.Add ("time", 2f);
		iTween.MoveAdd (obj, hash);
	}
}
