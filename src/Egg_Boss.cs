/*
 * Drives a walking boss that bounces off obstacles, takes a hit whenever the player lands on it
 * from above, and speeds up and spawns minions for a while after each hit that does not kill it.
 * Update moves it and counts down the boost. OnTriggerEnter2D tells a stomp from a side contact,
 * and Danger and Kill carry out the hit. The minions it spawns are parented under miniBosses,
 * which Kill walks to end them all before reporting the level passed.
 */
using UnityEngine;
using System.Collections;
using CreativeSpore.SmartColliders;

public class Egg_Boss : MonoBehaviour {

	[HideInInspector]
	public int HP = 4;

	private bool isRendering;
	private float lastTime;
	private float curtTime;

	public GameObject smokeEffect;
	public float thisDieReboundForce;
	private bool isDying;

	private GameObject player;
	private Rigidbody2D m_rigidbody2d;
	private Animator m_animator;
	private SmartRectCollider2D m_smartRectCollider2d;

	[HideInInspector]
	public float walkSpeed = 3f;

	private float startSpeed = 3f;
	private float addedWalkSpeed = 5f;
	/// <summary>
	/// Seconds of boost left; Danger adds 2.1 to whatever remains, so a hit with 1 s left gives 3.1
	/// s.
	/// </summary>
	private float AddSpeedTime;
	private bool isAddSpeed;

	public GameObject miniBoss;
	public Transform miniBosses;

	private void Awake()
	{
		m_rigidbody2d = GetComponent<Rigidbody2D>();
		m_animator = GetComponent<Animator>();
		m_smartRectCollider2d = GetComponent<SmartRectCollider2D>();
	}
	
	private void Start()
	{
		m_animator.SetTrigger("Walk");

		player = GameObject.FindGameObjectWithTag("Player");
		if(player.transform.position.x - transform.position.x > 0f){
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
		}else{
			transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
		}

		// Until this runs, the body can still move vertically under physics; afterwards Y is
		// frozen and the walk stays horizontal.
		Invoke("SetFreezePosition",1f);
	}

	private void SetFreezePosition()
	{
		m_rigidbody2d.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
	}

	private void Update()
	{
		isRendering = curtTime != lastTime;
		lastTime = curtTime;

		if(!isDying){
			// Flipping the X scale also flips the sign used by the Translate below, so a contact
			// on the leading side reverses the walk.
			if(m_smartRectCollider2d.SkinRightRayContacts.Contains(true)){
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			transform.Translate(Vector3.right * walkSpeed * Time.deltaTime * Mathf.Sign(transform.localScale.x));

			if(isAddSpeed){
				AddSpeedTime -= Time.deltaTime;
				if(AddSpeedTime <= 0f){
					walkSpeed = startSpeed;
					isAddSpeed = false;
					// This stops every spawner coroutine at once, including those started by
					// earlier hits whose time was merged into the same countdown.
					StopAllCoroutines();
				}
			}
		}else{
			// Kill does not stop the spawners itself; they end on the first Update after isDying
			// is set.
			StopAllCoroutines();
		}

		
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player") {
			float m_dotResult = Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x - transform.position.x, coll.gameObject.transform.position.y - transform.position.y).normalized);
			// Cos 45° is about 0.707, so only a player within 45° of the boss's up axis counts as
			// a stomp; any lower contact hurts the player unless stealthed.
			if(m_dotResult > Mathf.Cos(45 * Mathf.Deg2Rad)) {
				// Vertical velocity is cleared before the impulse so the rebound height does not
				// depend on how fast the player was falling.
				coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x,0);
				coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thisDieReboundForce,ForceMode2D.Impulse);
				Danger();
			}
			else if(!coll.gameObject.GetComponent<SmartPlatformController>().isStealth){
				coll.gameObject.GetComponent<SmartPlatformController>().Danger();	
			}
		}
	}

	IEnumerator CreateMiniBoss()
	{
		while(true){
			yield return new WaitForSeconds(.6f);
			GameObject _miniBoss = Instantiate(miniBoss,transform.position,Quaternion.identity);
			_miniBoss.transform.parent = miniBosses;
		}
	}

	private void Danger()
	{
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio,SoundManager.instance.Enemy_BeAttacked);
		HP -= 1;
		if(HP <= 0){
			Kill();
		}else{
			isAddSpeed = true;
			walkSpeed = addedWalkSpeed;
			AddSpeedTime += 2.1f;
			// Each hit that leaves HP above 0 starts another endless spawner, so after two such
			// hits within one boost, two minions appear every 0.6 s.
			StartCoroutine(CreateMiniBoss());
		}
	}

	private void Kill()
	{
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio,SoundManager.instance.Enemy_BeAttacked);
		isDying = true;
		m_animator.SetTrigger("Die");

		m_rigidbody2d.gravityScale = 0;

		Collider2D[] AllCollider2ds = GetComponentsInChildren<Collider2D>();
		for(int i = 0; i < AllCollider2ds.Length; i++){
			AllCollider2ds[i].enabled = false;
		}

		m_rigidbody2d.velocity = Vector2.zero;

		m_smartRectCollider2d.enabled = false;

		// Every minion parented under miniBosses dies with the boss; each needs an Egg_MiniBoss
		// component for this call to reach it.
		foreach(Transform miniboss in miniBosses){
			miniboss.GetComponent<Egg_MiniBoss>().Kill();
		}

		// The smoke appears at 0.6 s, before the Destroy at 1 s removes this object along with
		// anything still pending on it.
		Invoke("playDieEffect",.6f);
		BossLevelPassTrigger.instance.PassBossLevel ();

		Destroy(gameObject,1f);
	}

	private void playDieEffect()
	{
		GameObject mBossDieEffect = Instantiate(smokeEffect,transform.position,Quaternion.identity);
		Destroy(mBossDieEffect,2f);
	}

	private void OnWillRenderObject()
	{
	}
	
}
