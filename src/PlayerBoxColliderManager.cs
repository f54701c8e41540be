/*
 * Sizes a player-child BoxCollider2D to whichever form child is active, and kills the player when
 * its trigger meets an object tagged KillPlayerCollider.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
public class PlayerBoxColliderManager : MonoBehaviour {
	public PlayerBoxColliderManager(){
	}

	void Awake () {
	
	}
	/// <summary>
	/// If neither the big nor the small form child is active, the collider keeps its current offset
	/// and size.
	/// </summary>
	public void SetBoxColliderSize(GameObject Player,BoxCollider2D m_BoxCollider2d){
		foreach (Transform trans in Player.transform){
			if(trans.gameObject.activeInHierarchy){
				if(trans.gameObject.tag==Tags.Player_Big){
					m_BoxCollider2d.offset=new Vector2(0.002515554f,0.6986618f);
					m_BoxCollider2d.size=new Vector2(0.3054023f,1.309223f);
				}else if(trans.gameObject.tag==Tags.Player_Small){
					m_BoxCollider2d.offset=new Vector2(-0.01368693f,0.4252863f);
					m_BoxCollider2d.size=new Vector2(0.290499f,0.7052612f);
				}
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag==Tags.KillPlayerCollider){
			// Assumes this object's parent carries a SmartPlatformController.
			gameObject.transform.parent.gameObject.GetComponent<SmartPlatformController>().Kill();
		}
	}
}
