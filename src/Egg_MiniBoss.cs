/*
 * Drives a minion that starts out facing the player's side, reverses on contact at its leading
 * side and dies in one hit. A player who touches it while invincible kills it outright; otherwise
 * the player kills it by landing from above and is hurt on any other contact. A bullet kills it
 * and is destroyed on the same contact. Kill is public so the boss can end every minion when it
 * dies.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;

public class Egg_MiniBoss : MonoBehaviour {

	public GameObject smokeEffect;
	/// <summary>
	/// Unlike the boss's speed, this one is set on the prefab and never changes at run time.
	/// </summary>
	public float walkSpeed;
	public float thisDieReboundForce;
	private bool isDying;


	private GameObject player;
	private Rigidbody2D m_rigidbody2d;
	private Animator m_animator;
	private SmartRectCollider2D m_smartRectCollider2d;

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
		// Facing is set once at spawn from the player's side; a minion spawned exactly level with
		// the player in X faces left.
		if(player.transform.position.x - transform.position.x > 0f){
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
		}else{
			transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
		}
	}
	
	private void Update()
	{
		if(!isDying){
			if(m_smartRectCollider2d.SkinRightRayContacts.Contains(true)){
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			transform.Translate(Vector3.right * walkSpeed * Time.deltaTime * Mathf.Sign(transform.localScale.x));

		}
	}
	
	private void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Player") {
			// Invincibility is checked before direction, so even a side contact kills the minion
			// without hurting the player.
			if(coll.gameObject.GetComponent<SmartPlatformController>().isInvincible){
				Kill ();
				return;
			}else{
				float m_dotResult = Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x - transform.position.x, coll.gameObject.transform.position.y - transform.position.y).normalized);
				// Same stomp test as the boss: the player must be within 45° of up, a dot product
				// above about 0.707.
				if(m_dotResult > Mathf.Cos(45 * Mathf.Deg2Rad)) {
					coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x,0);
					coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thisDieReboundForce,ForceMode2D.Impulse);
					Kill();
				}
				else if(!coll.gameObject.GetComponent<SmartPlatformController>().isStealth){
					coll.gameObject.GetComponent<SmartPlatformController>().Danger();
				}
			}
		}
		// A bullet kills the minion and is removed on the same contact.
		if(coll.gameObject.tag == "Bullet"){
			Kill();
			Destroy(coll.gameObject);
		}
	}

	public void Kill()
	{
		// A minion that is already dying, still a child until its Destroy, is not killed twice.
		if(isDying){
			return;
		}
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio,SoundManager.instance.Enemy_BeAttacked);
		isDying = true;
		m_animator.SetTrigger("Die");
		
		// With gravity off and velocity zeroed, the dying body stays where it was hit for its last
		// second.
		m_rigidbody2d.gravityScale = 0;
		
		Collider2D[] AllCollider2ds = GetComponentsInChildren<Collider2D>();
		for(int i = 0; i < AllCollider2ds.Length; i++){
			AllCollider2ds[i].enabled = false;
		}
		
		m_rigidbody2d.velocity = Vector2.zero;
		
		m_smartRectCollider2d.enabled = false;
		
		Invoke("playDieEffect",.6f);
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
