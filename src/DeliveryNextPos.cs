/*
 * Turns a trigger zone into a portal. While the player is inside, the shoot button shows a gate
 * sprite and shooting is off, and pressing F or the NewShoot button starts a timed teleport. The
 * teleport freezes the player and adds a CurtainManager. After one second it moves the player to
 * PlayerTransform and re-aims the ProCamera2D parallax, and after one more second it restores
 * movement. m_Player is set only by that press, so SetPos and ResetSth rely on it. Leaving the
 * zone puts the shoot sprite back and turns shooting on again.
 */
using UnityEngine;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using CreativeSpore.SmartColliders;

public class DeliveryNextPos : MonoBehaviour
{
	//1_1和23_2的target位置
	public Transform targetRootTransform;
	//传送的位置
	public Transform PlayerTransform;
	//传送门的图片,传送冒的图片要用到sprites mode 的 singleMode相同大小的图片
	public Sprite TransferGateSprite;
	public Sprite ShootSprite;

	private GameObject m_Player;
	//1_1 和2_2关的的视差滚动参数
	public float Bg0_Speed;
	public float Bg2_Speed;
	public float Bg3_Speed;
	public float Bg4_Speed;

	//层相关
	public LayerMask BackGround_SkyLayer;
	public LayerMask BackGround_0Layer;
	public LayerMask BackGround_2Layer;
	public LayerMask BackGround_3Layer;
	public LayerMask BackGround_4Layer;



	private GameObject ShootBtn;

	/// <summary>
	/// If no ETCButton is named Shoot, ShootBtn stays null and the button changes are skipped, but
	/// the teleport still works; if several have that name, the last one found is kept.
	/// </summary>
	void Start ()
	{
		//获取main scene上的射击按钮
		ETCButton[] ButtonList = FindObjectsOfType<ETCButton> ();
		foreach (ETCButton et in ButtonList) {//遍历所有的button
			if (et.gameObject.name == "Shoot") {
				ShootBtn = et.gameObject;
			}
		}

	}

	void Update ()
	{

	}

	//如果玩家进入传送门
	void OnTriggerEnter2D (Collider2D coll)
	{
		//将射击按钮的图片改成可进传送门
		if (coll.gameObject.tag == "Player") {
			if (ShootBtn != null) {
				ShootBtn.GetComponent<ETCButton> ().normalSprite = TransferGateSprite;
				ShootBtn.GetComponent<ETCButton> ().pressedSprite = TransferGateSprite;
				coll.gameObject.GetComponent<SmartPlatformController> ().isShoot = false;
				ShootBtn.GetComponent<ETCButton> ().ApllyState ();
			}
		}
	}


	/// <summary>
	/// Repeats the enter-time button changes on every physics step the player stays, and also shows
	/// the button's first child as a prompt.
	/// </summary>
	void OnTriggerStay2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			if (ShootBtn != null) {
				//开启变身提醒框
				ShootBtn.transform.GetChild (0).gameObject.SetActive (true);
				coll.gameObject.GetComponent<SmartPlatformController> ().isShoot = false;
				ShootBtn.GetComponent<ETCButton> ().normalSprite = TransferGateSprite;
				ShootBtn.GetComponent<ETCButton> ().pressedSprite = TransferGateSprite;
				ShootBtn.GetComponent<ETCButton> ().ApllyState ();
			}
			if (Input.GetKeyDown (KeyCode.F) || ETCInput.GetButtonDown ("NewShoot")) {

				// Collision, physics simulation and movement are all switched off, so the player
				// stays frozen until ResetSth turns them back on.
				m_Player = coll.gameObject;
				m_Player.GetComponent<SmartPlatformCollider> ().EnableCollision2D = false;
				m_Player.GetComponent<Rigidbody2D> ().simulated = false;
				m_Player.GetComponent<SmartPlatformController> ().isMove = false;
				m_Player.GetComponent<SmartPlatformController> ().SetNextState (SmartPlatformController.eState.Idle);


				gameObject.AddComponent<CurtainManager> ();
				Invoke ("SetPos", 1f);
			}
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			if (ShootBtn != null) {
				//关闭变身提醒框
				ShootBtn.transform.GetChild (0).gameObject.SetActive (false);
				ShootBtn.GetComponent<ETCButton> ().normalSprite = ShootSprite;
				ShootBtn.GetComponent<ETCButton> ().pressedSprite = ShootSprite;
				other.gameObject.GetComponent<SmartPlatformController> ().isShoot = true;
				ShootBtn.GetComponent<ETCButton> ().ApllyState ();
			}
		}
	}

	//传送快捷方式
	void SetPos ()
	{
		m_Player.GetComponent<SmartPlatformCollider> ().TeleportTo (PlayerTransform.position);
		StartCoroutine (SetSmartCollider ());
		SetProCamera2dParallaxRootPosition ();
		Invoke ("ResetSth", 1f);
	}

	void ResetSth ()
	{
		m_Player.GetComponent<SmartPlatformCollider> ().EnableCollision2D = true;
		m_Player.GetComponent<Rigidbody2D> ().simulated = true;
		m_Player.GetComponent<SmartPlatformController> ().isMove = true;
	}

	IEnumerator SetSmartCollider ()
	{
		yield return new WaitForSeconds (0.1f);
	}


	//设置1_2与2_2的Parallax
	void SetProCamera2dParallaxRootPosition ()
	{
		ProCamera2DParallax loadProCameraParallax = Camera.main.GetComponent<ProCamera2DParallax> ();
		//加载的场景没有ProCamera2DParallax组件时没必要执行下边的逻辑
		if (loadProCameraParallax == null) {
			return;
		}
		// GetComponentsInChildren includes the main camera itself; every camera gets the main
		// orthographic size, so the parallax layers are drawn at the same zoom.
		Camera[] subCameraList = Camera.main.GetComponentsInChildren<Camera> ();
		foreach (Camera sbCam in subCameraList) { 
			sbCam.orthographicSize = Camera.main.orthographicSize;
		}

		loadProCameraParallax.RootPosition = getRootPos ();

		// Layers are matched by their exact mask value. The sky layer only gets BgColor, each
		// other matched layer gets its speed, and any unmatched layer is left as it is.
		for (int i = 0; i < loadProCameraParallax.ParallaxLayers.Count; i++) {
			if (loadProCameraParallax.ParallaxLayers [i].LayerMask.Equals (BackGround_SkyLayer)) {
				loadProCameraParallax.ParallaxLayers [i].ParallaxCamera.backgroundColor = BgColor;
			} else if (loadProCameraParallax.ParallaxLayers [i].LayerMask.Equals (BackGround_2Layer)) {
				loadProCameraParallax.ParallaxLayers [i].Speed = Bg2_Speed;
			} else if (loadProCameraParallax.ParallaxLayers [i].LayerMask.Equals (BackGround_3Layer)) {
				loadProCameraParallax.ParallaxLayers [i].Speed = Bg3_Speed;
			} else if (loadProCameraParallax.ParallaxLayers [i].LayerMask.Equals (BackGround_4Layer)) {
				loadProCameraParallax.ParallaxLayers [i].Speed = Bg4_Speed;
			} else if (loadProCameraParallax.ParallaxLayers [i].LayerMask.Equals (BackGround_0Layer)) {
				loadProCameraParallax.ParallaxLayers [i].Speed = Bg0_Speed;
			}
		}
	}

	public float waitTime = 1.5f;

	public float Xcoefficient = 1f;
	//背景颜色
	public Color BgColor=Color.clear;
	//得到rootPos的位置
	Vector3 getRootPos ()
	{
		
		// Example: an orthographic size of 5, an aspect of 1.78 and an Xcoefficient of 1 give a
		// height of 10 and a width of 17.8, so the root is targetRootTransform plus (8.9, 5), half
		// a view to the right and half a view up.
		float height = Camera.main.orthographicSize * 2.0f;
		float width = height * Camera.main.aspect * Xcoefficient;

		if (targetRootTransform == null) {
			return Vector3.zero;
		}
		return new Vector3 (targetRootTransform.position.x + width * 0.5f, targetRootTransform.position.y + height * 0.5f, 0f);
	}
}
