/*
 * Moves a projectile sideways while it spins, kicks it upward on contact, and destroys it on a
 * side hit or once it is no longer drawn. OnWillRenderObject stamps curtTime during rendering, and
 * Update treats a stamp that has not changed since the previous Update as off screen.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {

	//是否被渲染
	bool isRendering;
	//一帧之前的时间
	float lastTime;
	//实时时间
	float curtTime;
	public float horizontalSpeed;
	public float verticalSpeed;
	public float rotateSpeed;

	[HideInInspector]
	public float moveDirection = 1;

	//标记是否可以添加力
	bool isAddForce = true;

	void Awake ()
	{
		gameObject.tag = "Bullet";
	}

	void Start ()
	{

	}

	void Update ()
	{
		//判断是否被渲染
		isRendering = curtTime != lastTime;
		//此帧的时间赋值给上一帧时间
		lastTime = curtTime;

		if (!isRendering) {
			//摄像机没有照到，自己销毁
			Destroy (gameObject);
		}

		transform.Translate (Vector3.right * horizontalSpeed * moveDirection * Time.deltaTime);
		// Turns by rotateSpeed degrees each frame, so the spin rate follows the frame rate.
		transform.Rotate (Vector3.forward * rotateSpeed);

	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		// Only the first contact in each 0.1 second window adds the upward impulse, because the
		// coroutine below sets the flag back.
		if (isAddForce) {
			GetComponent<Rigidbody2D> ().AddForce (Vector3.up * verticalSpeed * 2f,ForceMode2D.Impulse);
		}
		isAddForce = false;

		StartCoroutine (setIsAddForceTrue ());


		// A flat floor has a normal x of 0, so the bullet bounces; a wall or a slope has a nonzero
		// x and destroys it.
		if (coll.contacts [0].normal.x != 0f) {
			
			Destroy (gameObject);
		}
	}

	//设置isAddForce值为true
	IEnumerator  setIsAddForceTrue ()
	{
		yield return new WaitForSeconds (0.1f);
		isAddForce = true;

	}

	void OnWillRenderObject ()
	{
		//获取实时时间
		curtTime = Time.time;
	}

}
