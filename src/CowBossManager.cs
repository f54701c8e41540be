using UnityEngine;
using System.Linq;
using CreativeSpore.SmartColliders;

public class CowBossManager : MonoBehaviour {

	//~~cow_boss的实例
	public GameObject cow_Boss;

	public static CowBossManager instance = null;

	private bool isPassLevel;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// This waits until the last cow is destroyed, then clears the flag so the pass fires only
		// once.
		if(isPassLevel && transform.childCount == 0){
			BossLevelPassTrigger.instance.PassBossLevel ();
			isPassLevel = false;
		}
	}

	/// <summary>
	/// Each stomp takes 0.2 off the absolute scale, and two copies spawn while the result is at
	/// least 0.35. From 1.0 this gives 0.8, 0.6 and 0.4; stomping a 0.4 cow gives 0.2, so nothing
	/// spawns.
	/// </summary>
	public void CreatCowBoss(float cow_Scale, Vector3 targetPos){
		cow_Scale = Mathf.Abs (cow_Scale) - 0.2f;
		if (cow_Scale >= 0.35f) {
			GameObject a = Instantiate (cow_Boss, new Vector3 (targetPos.x, targetPos.y + 0.2f, targetPos.z), Quaternion.identity);
			// The negative x makes the pair hop off in opposite directions.
			a.transform.localScale = new Vector3 (-cow_Scale, cow_Scale, cow_Scale);
			a.transform.parent = transform;
			GameObject b = Instantiate (cow_Boss, new Vector3 (targetPos.x, targetPos.y + 0.2f, targetPos.z), Quaternion.identity);
			b.transform.localScale = new Vector3 (cow_Scale, cow_Scale, cow_Scale);
			b.transform.parent = transform;
		} else {
			// Stomped cows stay children until their delayed Destroy, with their colliders off, so
			// the last cow is stomped when no child has its collider on.
			if (GetComponentsInChildren<SmartRectCollider2D> ().All (c => !c.enabled)) {
				isPassLevel = true;
			}
		}
	}
}
