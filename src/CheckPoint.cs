/*
 * Marks a respawn point and sets up the parallax backdrop for its section. When a Player-tagged
 * collider enters, it becomes the controller's checkpoint, GameManager records its position, and
 * star data (and key data when a KeysManager exists) is saved. SetCameraRect gives every child
 * camera of the main camera the main camera's orthographic size, places the ProCamera2D parallax
 * root from targetRootTransform, and assigns each parallax layer a speed or sky colour according
 * to which configured LayerMask it matches.
 */
using CreativeSpore.SmartColliders;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
public class CheckPoint : MonoBehaviour
{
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
    public float Xcoefficient=1;
    public Color BgColor = Color.clear;//创建Color并初始化为全透明
    void Awake()
    {
        // The tag is set from code, so placed prefabs need not carry it.
        this.gameObject.tag = "CheckPoint";
    }
    void Start()
    {

    }
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            SoundManager.instance.PlayOtherSound(SoundManager.instance.propAudio, SoundManager.instance.Player_CheckPoint);
            other.GetComponent<SmartPlatformController>().CheckPoint = transform;
            GameManager.Instance.isGoCheckPoint = true;
            GameManager.Instance.CheckTransform=transform.position;
            UnlockLevelStarManager.Instance.SaveStarData();
            // KeysManager may not exist in every scene, so key saving is skipped when it is
            // absent.
            if(KeysManager.instance!=null)
            {
                KeysManager.instance.SaveKeyData();
            }
        }
    }
    public void SetCameraRect()
    {
        SetProCamera2dParallaxRootPosition();
    }
    private void SetProCamera2dParallaxRootPosition()
    {

        ProCamera2DParallax MyParallaxCamera = Camera.main.GetComponent<ProCamera2DParallax>();
        // Without a ProCamera2DParallax on the main camera nothing is changed, not even the child
        // camera sizes.
        if (MyParallaxCamera == null) { return; }
        Camera[] CamList = Camera.main.GetComponentsInChildren<Camera>();
        for (int i = 0; i < CamList.Length; i++)
        {

            // Child cameras are given the same zoom so every layer frames the same area as the
            // main view.
            CamList[i].orthographicSize = Camera.main.orthographicSize;
        }
        MyParallaxCamera.RootPosition = getRootPos();
        // Masks must be equal as a whole; the first matching branch wins, the sky layer only gets
        // a colour and no speed, and layers matching none keep their current settings.
        for (int i = 0; i < MyParallaxCamera.ParallaxLayers.Count; i++)//根据图层设置速度
        {
            if (MyParallaxCamera.ParallaxLayers[i].LayerMask.Equals(BackGround_SkyLayer))
            {
                MyParallaxCamera.ParallaxLayers[i].ParallaxCamera.backgroundColor = BgColor;//设置摄像机背景颜色
            }
            else if (MyParallaxCamera.ParallaxLayers[i].LayerMask.Equals(BackGround_2Layer))
            {
                MyParallaxCamera.ParallaxLayers[i].Speed = Bg2_Speed;
            }
            else if (MyParallaxCamera.ParallaxLayers[i].LayerMask.Equals(BackGround_3Layer))
            {
                MyParallaxCamera.ParallaxLayers[i].Speed = Bg3_Speed;
            }
            else if (MyParallaxCamera.ParallaxLayers[i].LayerMask.Equals(BackGround_4Layer))
            {
                MyParallaxCamera.ParallaxLayers[i].Speed = Bg4_Speed;
            }
            else if (MyParallaxCamera.ParallaxLayers[i].LayerMask.Equals(BackGround_0Layer))
            {
                MyParallaxCamera.ParallaxLayers[i].Speed = Bg0_Speed;
            }
        }
    }
    private Vector3 getRootPos()
    {
        //摄像机垂直高度
        float m_height = Camera.main.orthographicSize * 2;
        //摄像机水平宽度
        float m_width = m_height * Camera.main.aspect * Xcoefficient;
        // With no target the root falls back to the world origin.
        if (targetRootTransform == null) return Vector3.zero;
        // The target becomes the bottom-left corner of the view, e.g. size 5, aspect 1.6,
        // Xcoefficient 1 give an offset of (8, 5).
        return new Vector3(targetRootTransform.position.x + m_width * 0.5f, targetRootTransform.position.y + m_height * 0.50f, 0);
    }
}
