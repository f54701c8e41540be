/*
 * Slides this background sideways in step with the main camera, so that while the camera travels
 * from startTransform to overTransform the background travels the gap between bgOverTransform and
 * overTransform. Awake measures both spans and finds the camera by tag; Start records the
 * background's starting X; Update maps the camera's progress linearly onto the background. With
 * isVerticalAdapt set, the background's Y is also pinned to the bottom edge of the camera view
 * each frame.
 */
using CreativeSpore.RpgMapEditor;
using UnityEngine;
using UnityEngine.UI;

public class BackGroundManager : MonoBehaviour {

    //背景
    public Transform startTransform;
    public Transform overTransform;
    public Transform bgOverTransform;
    public bool isVerticalAdapt;
    private Transform thisBgOverTransform;
    private float BgActiveDistance;//结束点与运动结束物体的距离
    private float CameraActiveDistance;//结束点与相机起始点的距离
    private Vector3 startPoint = Vector3.zero;
    private Vector3 overPoint = Vector3.zero;
    private float targetDistance;//与targeTransform的距离
    private GameObject m_Camera;
    private float defaultY;//背景的初始Y轴
    private float defaultCameraY;//相机初始Y轴
    private float defaultX;//初始X值
    [HideInInspector]
    public Vector3 velocity = Vector3.zero;
	// Use this for initialization
	void Awake ()
    {
        thisBgOverTransform=bgOverTransform;
        // Span the background must cover, measured along X only.
        BgActiveDistance = overTransform.position.x - thisBgOverTransform.position.x;
        CameraActiveDistance = overTransform.position.x - startTransform.position.x;
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera");
	}
    void Start()
    {
        defaultX = transform.position.x;
        // Visible world width of an orthographic camera is aspect times twice orthographicSize,
        // e.g. aspect 1.6 and size 5 give 16.
        float m_width = Camera.main.aspect*(Camera.main.orthographicSize)*2;
        startPoint=new Vector3(startTransform.position.x+(m_width*0.5f),startTransform.position.y, startTransform.position.z);
        overPoint = new Vector3(overTransform.position.x-(m_width*0.5f),overTransform.position.y,overTransform.position.z);
        CameraActiveDistance = overTransform.position.x - startTransform.position.x;
    }
	// Update is called once per frame
	void Update ()
    {
        if (m_Camera.transform.position.x-startTransform.position.x<= 0)//相机边界值未到达起始点时，背景模块不动
        { 
            return ;
        }
        // Linear mapping from camera offset to background offset, e.g. BgActiveDistance 5,
        // CameraActiveDistance 20 and camera 8 past start give 2, so the background sits at
        // defaultX + 2.
        targetDistance = BgActiveDistance * (m_Camera.transform.position.x-startTransform.position.x) / CameraActiveDistance;
        transform.position = new Vector3(targetDistance+defaultX, transform.position.y, transform.position.z);
        if (isVerticalAdapt)                                                        //垂直从上往下运动
        {
            // With a smooth time of 0 the result is the target itself: camera centre Y minus
            // orthographicSize, the lower edge of the view.
            transform. position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, m_Camera.transform.position.y - Camera.main.orthographicSize, transform.position.z), ref velocity, 0f);//定义跟随时间为0，即无延迟，
            
        }
	}
    void LateUpdate()
    {
    }
}
