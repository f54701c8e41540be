/*
 * Sits on each form child of the player and adapts the shared player object whenever that form is
 * switched on. Awake finds the parent player and the sibling that carries
 * PlayerBoxColliderManager. OnEnable then points the controller's animator at this form's
 * Animator. It resizes the parent's BoxCollider2D and SmartPlatformCollider to fit the tagged
 * form. Last, it asks that sibling to resize its own box.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
/// <summary>
/// 玩家状态管理
/// </summary>
public class PlayerManager : MonoBehaviour {	
	private GameObject player;
	private GameObject playerBoxCollider; 
	/// <summary>
	/// Unity runs Awake before the first OnEnable, so player and playerBoxCollider are ready when
	/// OnEnable reads them.
	/// </summary>
	void Awake () {
		player = transform.parent.gameObject;
		foreach(Transform trans in player.transform){
			// If several children carry the manager, the last one found is kept.
			if(trans.GetComponent<PlayerBoxColliderManager>()){
				playerBoxCollider=trans.gameObject;
			}
		}
	}
	void OnEnable () {
		player.GetComponent<SmartPlatformController>().m_animator=GetComponent<Animator>();
		
		// A form tagged neither Player_Big nor Player_Small leaves the parent's colliders
		// unchanged.
		if(gameObject.tag==Tags.Player_Big){
			player.GetComponent<BoxCollider2D>().offset=new Vector2(0.04788399f,0.6571779f);
			player.GetComponent<BoxCollider2D>().size=new Vector2(0.6005328f,1.468519f);
			player.GetComponent<SmartPlatformCollider>().Size=new Vector2(0.5f,1.326531f);
			player.GetComponent<SmartPlatformCollider>().Center=new Vector3(0,0.7042402f,0);
			player.GetComponent<SmartPlatformCollider>().SkinTopWidth=0.02f;
			player.GetComponent<SmartPlatformCollider>().SkinBottomWidth=0.07481766f;
			player.GetComponent<SmartPlatformCollider>().SkinLeftWidth=0.045f;
			player.GetComponent<SmartPlatformCollider>().SkinRightWidth=0.045f;
		}else if(gameObject.tag==Tags.Player_Small){
			player.GetComponent<BoxCollider2D>().offset=new Vector2(-0.0004925728f,0.3785824f);
			player.GetComponent<BoxCollider2D>().size=new Vector2(0.4333048f,0.8449966f);
			player.GetComponent<SmartPlatformCollider>().Size=new Vector2(0.35f,0.7273249f);
			player.GetComponent<SmartPlatformCollider>().Center=new Vector3(0,0.4241449f,0);
			player.GetComponent<SmartPlatformCollider>().SkinTopWidth=0.0128336f;
			player.GetComponent<SmartPlatformCollider>().SkinBottomWidth=0.07036881f;
			player.GetComponent<SmartPlatformCollider>().SkinLeftWidth=0.04f;
			player.GetComponent<SmartPlatformCollider>().SkinRightWidth=0.04f;
		}
		// This form is active by now, so SetBoxColliderSize can find it among the player's
		// children.
		if(playerBoxCollider!=null){
			playerBoxCollider.GetComponent<PlayerBoxColliderManager>().SetBoxColliderSize(player,playerBoxCollider.GetComponent<BoxCollider2D>());
		}
	}
	void Start () {
		
	}
	
	void Update () {

	}
}
