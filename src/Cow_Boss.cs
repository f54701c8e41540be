/*
 * Drives one boss enemy. On spawn it lunges forward with an iTween move, then walks by per-frame
 * impulses, turns at ledges and walls, and charges after the player has spent time near it while
 * grounded. A player landing from within 45 degrees above kills it, and other touches hurt the
 * player unless isStealth is set. Kill disables its colliders and passes its scale and position to
 * CowBossManager, which spawns smaller copies. iTween calls setState and setAttackTimer by name,
 * so those names must stay.
 */
using System.Collections;
using UnityEngine;
using CreativeSpore.SmartColliders;

public class Cow_Boss : MonoBehaviour {

	//死亡后反弹力
	public float thisDieReboundForce;

	//是否死亡
	private bool isDying;
	//行走速度
	public float walkSpeed = 0.1f;

	//是否碰到砖块
	private bool isCollisionBrick;

	//攻击范围与攻击间隔
	public float attackDistance;
	/// <summary>
	/// attackTimer must exceed this many seconds before a charge. The timer is not cleared when the
	/// player leaves range, so time spent near the player adds up.
	/// </summary>
	private float attackTimeInterval = 0.75f;
	private float attackTimer;
	private bool isAttack;

	//冲刺距离
	public float moveDistance;

	//是否改变方向
	//~~仅限于碰到砖块转方向和撞玩家转方向
	private bool isChangeDirection = true;

	//~~怪物的Animator实例
	private Animator m_animator;
	private SmartRectCollider2D m_smartRectCollider2d;
	private Rigidbody2D m_rigidbody2d;

	//~~转身记时器
	private float m_turnTimer;

	[HideInInspector]
	public GameObject player;

	//敌人死亡时的烟雾效果
	public GameObject smokeEffect;

	// Use this for initialization
	void Awake () {
		m_animator = GetComponent<Animator> ();
		m_smartRectCollider2d = GetComponent<SmartRectCollider2D> ();
		m_rigidbody2d = GetComponent<Rigidbody2D>();

	}
	
	void Start () {

		player = GameObject.FindGameObjectWithTag ("Player");

		//刚刷出的时候行走攻击
		m_animator.SetTrigger ("Walk");
		Hashtable hash = new Hashtable();
		// Lunges 7 units toward the facing side (the sign of scale x) and 2 units up over one
		// second. setAttackTimer runs on each tween update, so no charge starts mid-lunge.
		hash.Add ("x", Mathf.Sign(transform.localScale.x) * 7f);
		hash.Add ("y", 2f);
		hash.Add ("time", 1f);
		hash.Add ("EaseType", iTween.EaseType.easeOutQuad);
		hash.Add ("oncomplete", "setState");
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("onupdate", "setAttackTimer");
		hash.Add ("onupdatetarget", gameObject);
		iTween.MoveAdd (gameObject, hash);

	}
	private void SetFreezePosition(){
		m_rigidbody2d.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
	}
	
	// Update is called once per frame
	void Update () {

		if(!isDying){

				if (m_turnTimer > 0) {
					m_turnTimer -= Time.deltaTime;
				}

				//~~碰到玩家反改方向（会自动剩sin）
				if (m_smartRectCollider2d.SkinRightRayContacts.Contains (true)) {
					// Contact on the right skin rays cuts any running tween short and returns the
					// enemy to walking.
					iTween.Stop (gameObject);
					setState ();
				}
				//~~碰到砖块反改方向，非iTween运动~~
				if (isChangeDirection && m_smartRectCollider2d.SkinBottomRayContacts.Contains(true) && m_turnTimer <= 0){
					// Turns when the middle bottom ray loses ground, as at a ledge, or when the
					// right rays touch something. isChangeDirection is false during a charge, so
					// no turns happen then, and after a turn m_turnTimer blocks another for 0.7
					// seconds.
					if (!m_smartRectCollider2d.SkinBottomRayContacts [1] || m_smartRectCollider2d.SkinRightRayContacts.Contains (true)) {
						transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, transform.localScale.z);
						m_turnTimer = 0.7f;
					}
				}

				//~~控制敌人的行走方向
				if(m_animator.GetCurrentAnimatorStateInfo(0).IsName("Walk")){
					// The impulse is walkSpeed times the frame time, signed by facing. For
					// example, 0.1 × 0.02 gives 0.002 per frame at 50 fps.
					m_rigidbody2d.AddForce(transform.localScale.x > 0 ? transform.right * walkSpeed * Time.deltaTime : -transform.right * walkSpeed * Time.deltaTime, ForceMode2D.Impulse);
				}

				//cow_boss攻击(追player)
				Vector3 targetPos = new Vector3 (player.transform.position.x, transform.position.y, player.transform.position.z);
				// targetPos takes this enemy's own y, so only horizontal distance counts.
				if (Vector2.Distance (transform.position, targetPos) <= attackDistance && player.GetComponent<SmartPlatformController> ().IsGrounded) {
					attackTimer += Time.deltaTime;
					//~~玩家在Cow_Boss左右时设置Cow_Boss的朝向将maio包围，防止瞬移时穿过玩家攻击不到后，玩家撞其身体无法攻击消灭Cow_Boss
					if (isChangeDirection) {
						if (player.transform.position.x - transform.position.x > 0) {
							transform.localScale = new Vector3 (Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
						} else {
							transform.localScale = new Vector3 (-Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
						}
					}
					// Once charging, isChangeDirection stays false until setState runs at the end
					// of the rush tween.
					if (attackTimer > attackTimeInterval) {
						m_animator.SetTrigger ("Aggro");
						Rush (transform.localScale.x);
						isChangeDirection = false;
						attackTimer = 0;
					}
				}//cow_boss攻击
			}

	}

	void OnTriggerEnter2D(Collider2D coll){

		if(coll.tag == "Player"){
			float Angle = Vector2.Dot (transform.up, new Vector2 (coll.transform.position.x - transform.position.x, coll.transform.position.y - transform.position.y).normalized);//判断角度是否小于45度
			// The dot product is the cosine of the angle from straight up, and anything above cos
			// 45° ≈ 0.707 counts as a stomp. An offset of (1, 1) gives exactly 0.707, so it hurts
			// the player instead.
			if (Angle > Mathf.Cos(Mathf.PI/4)) {
				// Vertical speed is zeroed first so the rebound is the same however fast the
				// player fell.
				coll.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.x, 0);
				coll.gameObject.GetComponent<Rigidbody2D> ().AddForce (transform.up * thisDieReboundForce, ForceMode2D.Impulse);
				Kill ();
			} else {
				//判断玩家是否无敌
				if (!coll.gameObject.GetComponent<SmartPlatformController>().isStealth) {
					coll.gameObject.GetComponent<SmartPlatformController>().Danger();
				} else {
					return;
				}
			}
		}
	}

	private void Kill(){

		//死亡音效
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);

		isDying = true;

		iTween.Stop (gameObject);//停止iTween运动，转立刻停止行走

		m_animator.SetTrigger ("Die");

		m_rigidbody2d.gravityScale = 0;
		Collider2D[] coll = GetComponentsInChildren<Collider2D>();
		for(int i = 0; i < coll.Length; i++){
			coll [i].enabled = false;
		}
		// Colliders go off before CreatCowBoss runs, since the manager treats the level as cleared
		// when no child SmartRectCollider2D is enabled.
		m_smartRectCollider2d.enabled = false;
		//杀死时即消除与玩家和边缘玩家变速
		m_rigidbody2d.velocity = Vector2.zero;

		//播放死亡效果
		Invoke ("playEffect", 0.8f);

		//死亡，并get下一个尺寸的boss
		CowBossManager.instance.CreatCowBoss(transform.localScale.x, transform.position);

		// The object lives one more second, long enough for the playEffect Invoke at 0.8 seconds
		// to find it.
		Destroy (gameObject, 1);
	}

	//播放反转后的烟雾效果
	private void playEffect(){
		GameObject a = Instantiate (smokeEffect, transform.position, Quaternion.identity);
		Destroy (a, 2f);
	}

	//~~冲刺
	void Rush(float direction){
		Hashtable hash = new Hashtable();
		hash.Add ("x", Mathf.Sign(direction) * moveDistance);
		hash.Add ("delay", 0.5f);
		hash.Add ("time", 1f);
		hash.Add ("EaseType", iTween.EaseType.easeOutQuad);
		hash.Add ("oncomplete", "setState");
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("onupdate", "setAttackTimer");
		hash.Add ("onupdatetarget", gameObject);
		iTween.MoveAdd (gameObject, hash);
	}

	//冲刺完重置状态改为行走，延时可在这改
	void setState(){
		m_animator.SetTrigger ("Walk");
		isChangeDirection = true;
		attackTimer = 0;
		isCollisionBrick = false;
	}
	void setAttackTimer(){
		attackTimer = 0;
		isCollisionBrick = true;
	}




	//当物体在场景中呈现时进行的调用，OnWillRenderObject函数.
	void OnWillRenderObject() {  
	}
}
