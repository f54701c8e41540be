/*
 * A coin that either stays still as a pickup or, for the UseRigidbody type, grows from nothing and
 * bursts out under gravity. Awake makes each coin a kinematic trigger and hides the burst type,
 * and Start then turns the burst type into a solid dynamic body, scales it up over 1.5 seconds and
 * launches it.
 */
using UnityEngine;
using System.Collections;

//吃金币，可以进行分数计算或者相关逻辑判断处理

public class Coins: MonoBehaviour {

	public CoinsType coinsType;

	private Rigidbody2D m_rigidbody2d;

	private CircleCollider2D m_circleCollider2d;

	void Awake ()
	{
		m_rigidbody2d = GetComponent<Rigidbody2D> ();
		m_circleCollider2d = GetComponent<CircleCollider2D> ();

		//刚体设置成kinematic，不受物理作用
		m_rigidbody2d.bodyType=RigidbodyType2D.Kinematic;
		//collider设置成trigger，铜板可以穿过
		m_circleCollider2d.isTrigger = true;
		//一开始的时候设置成看不见，后面根据类型判断是否为 看不见
		if (coinsType == CoinsType.UseRigidbody) {
			transform.localScale = Vector3.zero;
		}
	}

	void Start ()
	{
		if (coinsType == CoinsType.UseRigidbody) {
			m_rigidbody2d.bodyType= RigidbodyType2D.Dynamic;
			m_circleCollider2d.isTrigger = false;
			m_rigidbody2d.gravityScale = 2f;
		}

		if (coinsType ==CoinsType.UseRigidbody) {
			Larger ();
			coinAddForce ();
		}
	}

	/// <summary>
	/// Draws x again until its size is at least 0.15, so a coin never flies almost straight up.
	/// Example: x 0.5 and y 1 normalize to (0.447, 0.894), and a force of 8 gives an impulse of
	/// (3.58, 7.16).
	/// </summary>
	void coinAddForce ()
	{
		float x = Random.Range (-1f, 1f);
		while (x>-0.15f && x<0.15f) {
			x = Random.Range (-1f, 1f);
		}

		float y = Random.Range (0.2f, 1.5f);

		Vector2 forceVector = new Vector2 (x, y).normalized;
		float force = Random.Range (7f, 10f);
		m_rigidbody2d.AddForce (forceVector * force,ForceMode2D.Impulse);
	}





	void Update ()
	{
		
	}

	//播放动画并删除component
	void moveUp (GameObject obj)
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("y", GetComponent<SpriteRenderer> ().size.y);
		hash.Add ("time", 1f);

		iTween.MoveAdd (obj, hash);
	}

	void OnDisable ()
	{
	}

	void OnDestroy ()
	{
	}

	void Larger ()
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("scale", Vector3.one);
		hash.Add ("time", 1.5f);
		iTween.ScaleTo (gameObject, hash);
	}
}
