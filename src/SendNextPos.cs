/*
 * Walks the player through a passage and places it at another spot in the level. While the player
 * stays in contact, OnSmartCollisionStay2D disables its collisions, physics and movement, points
 * the camera at it, and calls Walk, which tweens the player forward over 1.5 s and shrinks a big
 * form. When the tween finishes, GoNewPos adds a CurtainManager and schedules SetPos one second
 * later. SetPos teleports the player to playerTrans, restores its scale after 0.1 s, and
 * reconfigures the parallax backdrop. After waitTime, ResetSth gives control back. With the
 * defaults, control returns about 4 s after contact (1.5 + 1 + 1.5).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;
using Com.LuisPedroFonseca.ProCamera2D;


public class SendNextPos : MonoBehaviour
{

    public Transform playerTrans;                                                           //玩家移动到的位置点
    [HideInInspector]
    public GameObject player;                                                               //玩家
    public Transform targetRootTransform;
    public float Bg0_Speed;
    public float Bg2_Speed;
    public float Bg3_Speed;
    public float Bg4_Speed;
    public LayerMask BackGround_SkyLayer;
    public LayerMask BackGround_0Layer;
    public LayerMask BackGround_2Layer;
    public LayerMask BackGround_3Layer;
    public LayerMask BackGround_4Layer;
    private bool isGoNewPos;
    private bool isAddScript = true;
    public float waitTime = 1.5f;
    /// <summary>
    /// Shrink target used by Walk. Only its x value is read, and it is used for both axes.
    /// </summary>
    private Vector3 halfScale = new Vector3(0.5f, 0.5f, 1);
    private Vector3 targetScale = Vector3.one;
    /// <summary>
    /// When false, any player contact starts the transfer and the walk goes upward instead of
    /// forward.
    /// </summary>
    public bool isHorizontal = true;
    /// <summary>
    /// Multiplies the screen width used by getRootPos.
    /// </summary>
    public float Xcoefficient = 1;
    public Color BgColor = Color.clear;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnSmartCollisionStay2D(SmartCollision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            player = collision.gameObject;
            // In the horizontal case, the transfer starts only if the player is grounded, touches
            // a purely side-facing surface (normal y exactly 0, absolute normal x above 0.5), and
            // has a horizontalCoefficient above 0.5 in either direction. Landing on top or
            // brushing from below does not start it.
            if (!isHorizontal || (player.GetComponent<SmartPlatformController>().IsGrounded && Mathf.Abs(collision.contacts[0].normal.y) == 0f && Mathf.Abs(collision.contacts[0].normal.x) > 0.5f && Mathf.Abs(player.GetComponent<SmartPlatformController>().horizontalCoefficient) > 0.5f))
            {

                // isAddScript latches the transfer so the repeated Stay callbacks start it once.
                // It is set back to true only in SetSmartCollider, after the teleport.
                if (isAddScript)
                {
                    player.GetComponent<SmartPlatformCollider>().EnableCollision2D = false;
                    player.GetComponent<Rigidbody2D>().simulated = false;
                    player.GetComponent<SmartPlatformController>().isMove = false;
                    Walk(player);
                    player.GetComponent<SmartPlatformController>().isUpdate = true;
                    player.GetComponent<SmartPlatformController>().SetNextState(SmartPlatformController.eState.Walking);
                    isAddScript = false;
                    Camera.main.GetComponent<ProCamera2D>().RemoveAllCameraTargets(0);
                    Camera.main.GetComponent<ProCamera2D>().AddCameraTarget(GameObject.FindGameObjectWithTag("Player").transform, 1f, 1f);
                    GameManager.Instance.isOutCameraDie = false;
                }
            }
        }
    }

    void GoNewPos()
    {
        gameObject.AddComponent<CurtainManager>();
        // Undoes the isUpdate set when the walk began.
        player.GetComponent<SmartPlatformController>().isUpdate = false;
        Invoke("SetPos", 1f);

    }

    void SetPos()
    {
        player.GetComponent<SmartPlatformCollider>().TeleportTo(playerTrans.position);
        StartCoroutine(SetSmartCollider());
        SetProCamera2dParallaxRootPosition();
        // Invoke uses scaled time, so a timeScale of 0 would hold the player frozen.
        Invoke("ResetSth", waitTime);
    }

    void ResetSth()
    {
        player.GetComponent<SmartPlatformCollider>().EnableCollision2D = true;
        player.GetComponent<Rigidbody2D>().simulated = true;
        player.GetComponent<SmartPlatformController>().isMove = true;
        // Also marks the jump as released, which TransferNextPos.ResetSth does not do.
        player.GetComponent<SmartPlatformController>().m_jumpReleased = true;
    }

    IEnumerator SetSmartCollider()
    {
        yield return new WaitForSeconds(0.1f);
        // Restores full scale, keeping the facing sign, after the shrink tween from Walk; it waits
        // 0.1 s so it lands after the teleport.
        player.transform.localScale = new Vector3(targetScale.x * Mathf.Sign(player.transform.localScale.x), targetScale.y, targetScale.z);
        isAddScript = true;
    }

    void Walk(GameObject obj)
    {
        if (obj.transform.GetChild(0) != null)
        {
            foreach (Transform child in obj.transform)
            {
                // Only an active child tagged "Player_Big" triggers the shrink to half size, and
                // the facing sign is kept. For example, a localScale.x of -1 tweens to -0.5.
                if (child.gameObject.activeInHierarchy && child.gameObject.tag == "Player_Big")
                {
                    Hashtable ha = new Hashtable();
                    ha.Add("x", halfScale.x * Mathf.Sign(obj.transform.localScale.x));
                    ha.Add("y", halfScale.x);
                    ha.Add("time", 1.0f);
                    iTween.ScaleTo(obj, ha);

                }
            }
        }

        Hashtable ht = new Hashtable();


        if (isHorizontal)
        {
            // Moves forward 2.5 collider widths in the facing direction and lifts 0.2. For
            // example, a width of 0.8 while facing left moves x by -2.0.
            ht.Add("x", Mathf.Sign(obj.transform.localScale.x) * obj.GetComponent<BoxCollider2D>().bounds.size.x * 2.5f);
            ht.Add("y", 0.2f);

        }
        else
        {
            // Moves upward by 3.5 times the collider's width, so a width of 0.8 moves it up 2.8.
            ht.Add("y", obj.GetComponent<BoxCollider2D>().bounds.size.x * 3.5f);
        }
        ht.Add("time", 1.5f);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("oncomplete", "GoNewPos");
        // oncompletetarget makes iTween call GoNewPos on this object, not on the player being
        // moved.
        ht.Add("oncompletetarget", this.gameObject);

        iTween.MoveAdd(obj, ht);

    }

    /// <summary>
    /// Returns without doing anything if the main camera has no ProCamera2DParallax. Otherwise it
    /// gives every child camera the main camera's orthographic size, moves the parallax root, and
    /// then reconfigures each layer whose LayerMask exactly equals one of the configured masks. The
    /// sky layer gets BgColor as its background, and layers 2, 3, 4 and 0 get their speeds. The
    /// checks run in that order and the first match wins. Layers that match none of the masks are
    /// left unchanged.
    /// </summary>
    void SetProCamera2dParallaxRootPosition()
    {

        var parallax = Camera.main.GetComponent<ProCamera2DParallax>();

        if (parallax == null)
        {
            return;
        }

        Camera[] cameras = Camera.main.GetComponentsInChildren<Camera>();
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].orthographicSize = Camera.main.orthographicSize;
        }

        parallax.RootPosition = getRootPos();

        for (int i = 0; i < parallax.ParallaxLayers.Count; i++)
        {
            if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_SkyLayer))
            {
                parallax.ParallaxLayers[i].ParallaxCamera.backgroundColor = BgColor;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_2Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg2_Speed;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_3Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg3_Speed;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_4Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg4_Speed;
            }
            else if (parallax.ParallaxLayers[i].LayerMask.Equals(BackGround_0Layer))
            {
                parallax.ParallaxLayers[i].Speed = Bg0_Speed;
            }
        }
    }

    /// <summary>
    /// Places the root half a screen right of and above targetRootTransform. For example,
    /// orthographic size 5, aspect 1.6 and Xcoefficient 1 give height 10 and width 16, so the
    /// offset is (8, 5). A null target gives the origin.
    /// </summary>
    Vector3 getRootPos()
    {
        float height = Camera.main.orthographicSize * 2;

        float width = height * Camera.main.aspect * Xcoefficient;

        if (targetRootTransform == null)
        {
            return Vector3.zero;
        }

        return new Vector3(targetRootTransform.position.x + width * 0.5f, targetRootTransform.position.y + height * 0.5f, 0);
    }
}
