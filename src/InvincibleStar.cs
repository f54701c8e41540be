/*
 * A star that rises 1 unit out of its box over 2 seconds, then drops out as a physical object and
 * slides off after its first collision. Awake starts it as a kinematic trigger drawn behind other
 * sprites. Leaving the InvincibleBox trigger makes it dynamic and solid, drawn at sorting order 0.
 * It destroys itself after disAppearTime seconds off screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;
public class InvincibleStar : MonoBehaviour
{
	//记算渲染用的参数
	bool isRendering;
	float lastTime;
	float curtTime;

	float Timer;

	//星星原横向初始速度
	public float horizontalSpeed;

	private Rigidbody2D m_rigidbody2d;

	private SpriteRenderer m_spriteRenderer;
	private PolygonCollider2D m_polygonCollider2d;

	//多久没被渲染后消失
	public float disAppearTime=5f;

	//标记是否可以添加力
	bool isAddForce = true;

	void Awake ()
	{
		m_rigidbody2d = GetComponent<Rigidbody2D> ();
		m_spriteRenderer = GetComponent<SpriteRenderer> ();
		m_polygonCollider2d = GetComponent<PolygonCollider2D> ();

		//是非物理运动成运动学刚体
		m_rigidbody2d.isKinematic = true;
		//设置成trigger，星星可以出来
		m_polygonCollider2d.isTrigger = true;
		//一开始的时候sortingOrder设置成-1
		m_spriteRenderer.sortingOrder = -1;
	}
	// Use this for initialization
	void Start ()
	{
		moveUp (gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//判断是否被渲染
		isRendering = curtTime != lastTime;
		//此帧的时间赋值给上一帧时间
		lastTime = curtTime;

		// Timer counts only unbroken time off screen, because any drawn frame resets it. Example:
		// after 3 seconds unseen, one drawn frame starts the count again from 0.
		if (isRendering) {
			Timer = 0;
		} else {
			Timer += Time.deltaTime;
		}
		//摄像机没有照到原来的位置disAppearTime时间后自己销毁
		if (Timer > disAppearTime) {
			Destroy (gameObject);
		}

	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		// Trigger colliders raise no collision events, so this first fires after setSth.
		// isAddForce is never set back, so only one impulse is ever added.
		if (isAddForce) {
			m_rigidbody2d.AddForce (Vector2.right * horizontalSpeed,ForceMode2D.Impulse);
		}
		isAddForce = false;
	}

	void OnTriggerExit2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "InvincibleBox") {
			StartCoroutine (setSth ());
		}
	}

	IEnumerator setSth ()
	{
		yield return new WaitForEndOfFrame ();
		m_rigidbody2d.isKinematic = false;
		//碰撞框设置成非trigger
		m_polygonCollider2d.isTrigger = false;
		//sortingOrder设置成0
		m_spriteRenderer.sortingOrder = 0;
	}

	void moveUp (GameObject obj)
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("y", 1f);
		hash.Add ("time", 2f);
		iTween.MoveAdd (obj, hash);
	}

	void OnWillRenderObject ()
	{
		//获取实时时间
		curtTime = Time.time;
	}
}
