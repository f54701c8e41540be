using UnityEngine;
using CreativeSpore.SmartColliders;
public class Stealth : MonoBehaviour
{

	//隐身时间
	private float stealthTime = 2f;

	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// After 2 seconds the stealth flag is cleared; the component is removed 0.2 s later.
		stealthTime -= Time.deltaTime;
		if (stealthTime <= 0) {
			GetComponent<SmartPlatformController> ().isStealth = false;
			Destroy (this, 0.2f);
		}
	}

	void OnDestroy ()
	{
	}
}
