/*
 * Lets the player damage the parent worm boss by touching this tail from above, then pushes the
 * player away along the tail's up axis.
 */
using UnityEngine;

public class TailCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player") {
			float m_dotResult = Vector2.Dot(transform.up, new Vector2(coll.transform.position.x - transform.position.x, coll.transform.position.y - transform.position.y).normalized);
			// Cos 80° is about 0.17, a wider window than the egg bosses' 45°.
			if(m_dotResult > Mathf.Cos(80  *Mathf.Deg2Rad)) {
				Debug.Log("TailCollider OnTriggerEnter!!!");
				transform.parent.GetComponent<Worm_Boss>().Danger();
				coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * 50f,ForceMode2D.Impulse);
			}
			
		}
	}

}
