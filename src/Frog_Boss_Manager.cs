/*
 * Keeps a static handle to itself and, half a second after each request, spawns a frog minion as
 * its own child, with at most three children at a time. It can also kill every child and then
 * report the boss level passed.
 */
using UnityEngine;
using System.Collections;

public class Frog_Boss_Manager : MonoBehaviour {

	public static Frog_Boss_Manager instance = null;

	public GameObject frog_Mini_BossPrefab;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void MiniBossSpawn(Vector3 targetPos)
	{
		StartCoroutine(waitCreat(targetPos));
	}

	IEnumerator waitCreat(Vector3 targetPos)
	{
		yield return new WaitForSeconds(.5f);
		creatFrogMiniBoss(targetPos);
	}

	void creatFrogMiniBoss(Vector3 targetPos)
	{
		// The cap is checked after the delay, not when the request is made, and children that are
		// still dying count until they are destroyed.
		if(transform.childCount < 3){
			GameObject miniBoss = Instantiate(frog_Mini_BossPrefab,new Vector3(targetPos.x,targetPos.y+0.1f,targetPos.z),Quaternion.identity);
			miniBoss.transform.parent = transform;
		}
	}

	public void KillAllFrog_Boss()
	{
		if(transform.childCount > 0){
			foreach(Transform mMiniBoss in transform){
				mMiniBoss.GetComponent<Frog_MiniBoss>().Kill();
			}
		}
		BossLevelPassTrigger.instance.PassBossLevel ();
	}
}
