/*
 * Makes a block that the grounded player can shove sideways by walking into it. For its first
 * second, Y movement and rotation are frozen; then only rotation stays frozen, so the block can
 * fall under gravity scale 4. A side contact moves the block through Translate in the direction
 * the player faces. Update stops the block whenever the player it last touched has no bottom ray
 * contact.
 */
using UnityEngine;
using System.Collections;
using System;
using CreativeSpore.SmartColliders;
using System.Linq;
public class PushBrick : MonoBehaviour {
	
	
	private GameObject Player;
	private Rigidbody2D m_rigidbody2d;
	
	private bool isCanPush;
	void Awake(){
		m_rigidbody2d=GetComponent<Rigidbody2D>();
		m_rigidbody2d.constraints=RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

		if(transform.childCount>0){
			foreach (Transform child in transform){
				// Child colliders are taken out of any composite so they collide on their own.
				child.GetComponent<Collider2D>().usedByComposite=false;
			}
		}

	}
	void Start () {

		m_rigidbody2d.mass=1;
		m_rigidbody2d.drag=0;
		m_rigidbody2d.angularDrag=0;
		m_rigidbody2d.gravityScale=4;
		StartCoroutine(SetFreezePositionYTrue());
		
	}
	IEnumerator SetFreezePositionYTrue(){
		yield return new WaitForSeconds(1);
		m_rigidbody2d.constraints=RigidbodyConstraints2D.FreezeRotation;

	}
	void Update () {
		if(Input.GetKey(KeyCode.RightArrow)||Input.GetKey(KeyCode.D)||ETCInput.GetButton("Right")
			||Input.GetKey(KeyCode.LeftArrow)||Input.GetKey(KeyCode.A)||ETCInput.GetButton("Left")){
			isCanPush=true;
		}else{
			isCanPush=false;
		}

		if(Player!=null){
			// Checks whether any bottom ray reports contact; with none, the player is airborne and
			// the block's velocity is zeroed.
			if(!Player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts.Contains(true)){
				m_rigidbody2d.velocity=Vector2.zero;
			}
		}
	}
	
	void OnSmartCollisionStay2D(SmartCollision2D collision){
		if(collision.gameObject.tag==Tags.player){
			Player=collision.gameObject;
			// Any vertical component in the normal means a top or bottom contact, which never
			// pushes.
			if(collision.contacts[0].normal.y!=0){
				return;
			}
			if(collision.gameObject.GetComponent<SmartPlatformController>().IsGrounded == true && collision.gameObject.GetComponent<SmartPlatformController>().horizontalCoefficient!=0f ){
				if(collision.contacts[0].normal.x!=0){
					if(collision.contacts[0].normal.y!=1 && Player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts.Contains(true)){
						// The sign of the player's X scale gives the facing direction; the speed
						// is 2 × 1.84 = 3.68 units per second.
						transform.Translate(Vector2.right * Mathf.Sign(collision.gameObject.transform.localScale.x) * Time.deltaTime * 2 * 1.84f);
					}
					
				}
			}
		}	
	}



}
