/*
 * Shrinks the player from the big form to the small one as soon as it is added. Over
 * transformationTime seconds the big child scales toward 0.18; the big child is then reset to 0.3
 * and hidden, the small child is shown, and the component removes itself. Unlike GrowUp, it has no
 * start flag and leaves movement and gravity alone.
 */
using UnityEngine;

public class SmallDown : MonoBehaviour
{

	private Vector3 targetScale = new Vector3 (0.18f, 0.18f, 1f);
	//变形过渡时间
	private float transformationTime = 1f;
	//计时器
	private float timer;
	[HideInInspector]
	public GameObject player_Small_Child;
	[HideInInspector]
	public GameObject player_Big_Child;

	// Use this for initialization
	void Start ()
	{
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
		
		timer += Time.deltaTime;
		if (timer <= transformationTime) {
			//进行变形动画
			if (player_Big_Child.activeInHierarchy) {
				player_Big_Child.transform.localScale = Vector3.Slerp (player_Big_Child.transform.localScale, targetScale, Mathf.Clamp01 (timer / transformationTime));
			}
		} else if (timer > transformationTime) {
			player_Big_Child.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
			player_Big_Child.SetActive (false);
			player_Small_Child.SetActive (true);
			Destroy (this);
		}
	}
}
