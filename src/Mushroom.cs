/*
 * A walking mushroom that grows a small player into the big form. Start fires the Appear
 * animation, and Update walks it only while the base layer is in the Run state, turning it around
 * when the SmartRectCollider2D reports a right-side ray contact. Like the other pickups, it tracks
 * when it was last drawn and destroys itself after disAppearTime seconds off screen.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
public class Mushroom : MonoBehaviour
{

	//记算渲染用的参数
	bool isRendering;
	float lastTime;
	float curtTime;

	float Timer;

	//蘑菇的原始速度
	public float walkSpeed;

	private Rigidbody2D m_rigidbody2d;

	private Animator m_animator;

	SmartRectCollider2D m_smartRectCollider2d;

	//多久没被渲染后消失
	public float disAppearTime=5f;


	void Awake ()
	{
		m_rigidbody2d = GetComponent<Rigidbody2D> ();
		m_animator = GetComponent<Animator> ();
		m_smartRectCollider2d = GetComponent<SmartRectCollider2D> ();
		gameObject.tag = "Mushroom";
	}

	// Use this for initialization
	void Start ()
	{
		m_animator.SetTrigger ("Appear");
	}

	// Update is called once per frame
	void Update ()
	{
		//判断是否被渲染
		isRendering = curtTime != lastTime;
		//此帧的时间赋值给上一帧时间
		lastTime = curtTime;

		if (isRendering) {
			Timer = 0;
		} else {
			Timer += Time.deltaTime;
		}
		//摄像机没有照到原来的位置disAppearTime时间后自己销毁
		if (Timer > disAppearTime) {
			Destroy (gameObject);
		}


		if (m_animator.GetCurrentAnimatorStateInfo (0).IsName ("Run")) {//开启动画的部分运行
			if (m_smartRectCollider2d.SkinRightRayContacts.Contains (true)) {
				transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);

			}
			// Mathf.Sign of the x scale makes the walk follow the facing set by the flip above: -1
			// walks left and 1 walks right.
			transform.Translate (Vector3.right * walkSpeed * Time.deltaTime *Mathf.Sign(transform.localScale.x));

		}
	}
	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			SoundManager.instance.PlayOtherSound (SoundManager.instance.propAudio, SoundManager.instance.Player_StateLevelUp);

			foreach (Transform t in coll.gameObject.transform) {
				if (t.gameObject.activeInHierarchy) {
					// A small player gets a GrowUp component; a big player only hears the sound.
					if (t.gameObject.tag == "Player_Small") {
						GrowUp m_GrowUp = coll.gameObject.AddComponent<GrowUp> ();
						m_GrowUp.isGrowUp = true;
					} else if (t.gameObject.tag == "Player_Big") {
					}
				}
			}
			Destroy (this.gameObject);

		}
	}

	void OnWillRenderObject ()
	{
		//获取实时时间
		curtTime = Time.time;
	}
}
