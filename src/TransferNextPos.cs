/*
 * Moves the player to another spot as soon as it enters this trigger, with no walk-in animation.
 * OnTriggerEnter2D freezes the player (collisions, physics, movement, Idle state) and adds a
 * CurtainManager. One second later, SetPos teleports it to PlayerTransform and reconfigures the
 * parallax backdrop. After waitTime, ResetSth restores collisions, physics and movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;
using Com.LuisPedroFonseca.ProCamera2D;

public class TransferNextPos : MonoBehaviour {

    /// <summary>
    /// Destination the player is teleported to.
    /// </summary>
    public Transform PlayerTransform;               //设定玩家的下一个位置
    public Transform targetRootTransform;
    private GameObject m_Player;
    public float Bg0_Speed;
    public float Bg2_Speed;
    public float Bg3_Speed;
    public float Bg4_Speed;
    public LayerMask BackGround_SkyLayer;
    public LayerMask BackGround_0Layer;
    public LayerMask BackGround_2Layer;
    public LayerMask BackGround_3Layer;
    public LayerMask BackGround_4Layer;
    public float waitTime = 1.5f;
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

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            m_Player = coll.gameObject;
            m_Player.GetComponent<SmartPlatformCollider>().EnableCollision2D = false;
            m_Player.GetComponent<Rigidbody2D>().simulated = false;
            m_Player.GetComponent<SmartPlatformController>().isMove = false;
            m_Player.GetComponent<SmartPlatformController>().SetNextState(SmartPlatformController.eState.Idle);
            gameObject.AddComponent<CurtainManager>();
            // With the default waitTime of 1.5, control returns about 2.5 s after entry. Both
            // delays use scaled time.
            Invoke("SetPos", 1.0f);
        }
    }

    void SetPos()
    {
        m_Player.GetComponent<SmartPlatformCollider>().TeleportTo(PlayerTransform.position);
        // Here the coroutine only waits 0.1 s and logs; unlike SendNextPos, it does not touch the
        // player's scale.
        StartCoroutine(SetSmartCollider());
        SetProCamera2dParallaxRootPosition();
        Invoke("ResetSth", waitTime);

    }

    void ResetSth()
    {
        m_Player.GetComponent<SmartPlatformCollider>().EnableCollision2D = true;
        m_Player.GetComponent<Rigidbody2D>().simulated = true;
        m_Player.GetComponent<SmartPlatformController>().isMove = true;
    }

    IEnumerator SetSmartCollider()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("><><><><><><><><><><><><><><><><><><><");
    }

    /// <summary>
    /// Skips everything if the main camera has no parallax component. Otherwise it matches child
    /// camera sizes, then updates only layers whose mask equals a configured one, checking sky, 2,
    /// 3, 4 and 0 in that order.
    /// </summary>
    void SetProCamera2dParallaxRootPosition()
    {

        var parallax = Camera.main.GetComponent<ProCamera2DParallax>();

        if (parallax == null)
        {
            return;
        }

        Camera[] cameras = Camera.main.GetComponentsInChildren<Camera>();
        for (int i = 0; i < cameras.Length;i++)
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
    /// Example: orthographic size 4, aspect 1.5 and Xcoefficient 2 give height 8 and width 24, so
    /// the root is targetRootTransform plus (12, 4). A null target returns the origin.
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
