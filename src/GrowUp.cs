/*
 * Grows the player from the small form to the big one over transformationTime seconds, once a
 * caller sets isGrowUp. During that time movement is off, gravity is 0 and the small child scales
 * toward 0.3. Afterwards the gravity read in Start comes back, the small child is reset to 0.18
 * and hidden, the big child is shown, and the component removes itself.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
public class GrowUp : MonoBehaviour
{

	[HideInInspector]
	public bool isGrowUp = false;

	private Vector3 targetScale = new Vector3 (0.3f, 0.3f, 1f);
	//变形过渡时间
	private float transformationTime = 1f;
	//人物重力
	private float m_gravity;

	//计时器
	private float timer;

	[HideInInspector]
	public GameObject player_Small_Child;
	[HideInInspector]
	public GameObject player_Big_Child;

	// Use this for initialization
	void Start ()
	{
		// Start runs before the first Update, so this reads the gravity before Update sets it to
		// 0.
		m_gravity = GetComponent<Rigidbody2D> ().gravityScale;

		foreach (Transform t in transform) {
			if (t.gameObject.tag == "Player_Small") {
				player_Small_Child = t.gameObject;
			}
			if (t.gameObject.tag.Equals ("Player_Big")) {
				player_Big_Child = t.gameObject;
			}
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isGrowUp) {
			timer += Time.deltaTime;
			if (timer <= transformationTime) {
				GetComponent<SmartPlatformController> ().isMove = false;
				GetComponent<Rigidbody2D> ().gravityScale = 0;
				if (player_Small_Child.activeInHierarchy) {
					// Slerp starts from the current scale with t equal to timer, so each frame
					// covers a growing share of what is left, and the scale nears the target
					// before timer reaches 1.
					player_Small_Child.transform.localScale = Vector3.Slerp (player_Small_Child.transform.localScale, targetScale, timer / transformationTime);
				}

			} else if (timer > transformationTime) {
				GetComponent<Rigidbody2D> ().gravityScale = m_gravity;
				GetComponent<SmartPlatformController> ().isMove = true;
				if (player_Small_Child.activeInHierarchy) {
					player_Small_Child.transform.localScale = new Vector3 (0.18f, 0.18f, 1f);
				}
				player_Small_Child.SetActive (false);
				player_Big_Child.SetActive (true);
				Destroy (this);

			}
		}
	}
}
