/*
 * Makes a brick react to the player striking it from below, using the same normal test as the
 * reward boxes. A breakable brick is destroyed by the big player form and only shakes for any
 * other form. Destroying it triggers OnDestroy, which spawns the break effect. An unbreakable
 * brick gives a single coin on its first hit, then turns into hardBoxSprite and ignores further
 * hits.
 */
using UnityEngine;
using System.Collections;
using CreativeSpore.SmartColliders;
using System.Collections.Generic;
public class Brick : MonoBehaviour {
	public BrickType brickType;
	public GameObject coin;
	public Sprite hardBoxSprite;
	public GameObject BrickBreakEffect;
	private int rewardNum;
	private bool isReward=true;
	/// <summary>
	/// Set only just before a big-form hit destroys the brick; OnDestroy reads it to decide whether
	/// to spawn the effect.
	/// </summary>
	private bool isBroken;
	void Awake () {
		rewardNum=1;
		gameObject.tag=Tags.Brick;
	}
	void Start () {

	}
	void Update () {
	
	}
	void OnSmartCollisionStay2D(SmartCollision2D collision){
		if(collision.collider.gameObject.tag==Tags.player){
			float dotAngle = Vector2.Dot(-transform.up, collision.contacts[0].normal); //用点积计算出夹角
			if (dotAngle > SmartRectCollider2D.k_OneSideSlopeNormThreshold){
				canDestroyEvent(collision.collider.gameObject);
				NotDestroyEvent();
			} 
		}	
	}
	//可打烂的砖块
	private void canDestroyEvent(GameObject obj){
		if(brickType==BrickType.CanDestroy && obj!=null){
			// The player's active form child decides whether the brick breaks or shakes.
			foreach (Transform trans in obj.transform){
				if(trans.gameObject.activeInHierarchy){
					if(trans.gameObject.tag==Tags.Player_Big){
						SoundManager.instance.PlayOtherSound(SoundManager.instance.boxAudio,SoundManager.instance.BoxFracture);
						isBroken=true;
						Destroy(gameObject);
					}else if(isReward){
						// isReward is false while the shake runs, so a long contact does not start a
						// new shake from a raised position.
						Shake(gameObject);
					}
				}
			}
		}
	}
	//不可打烂的金币砖块
	private void NotDestroyEvent(){
		// rewardNum starts at 1, so only the first hit pays a coin, and the StopItween below runs
		// once.
		if(brickType==BrickType.NotDestroy && rewardNum>0 ){
			GameObject newCoin=Instantiate(coin,new Vector3(transform.position.x,transform.position.y+GetComponent<SpriteRenderer>().sprite.bounds.size.y/1.2f,transform.position.z),Quaternion.identity);
			CoinsManager.instance.AddOneCoins();
			MoveUp(newCoin);
			Shake(gameObject);
			
			rewardNum--;
			Destroy(newCoin,0.4f);
			StartCoroutine(StopItween());
		}
	}
	
	private void stopItween(){

		iTween.Stop(gameObject);
	}
	//停止itween插件
	IEnumerator StopItween(){

		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().sprite=hardBoxSprite;
		iTween.Stop(gameObject);
	}
	//往上升
	private void MoveUp(GameObject obj){
		Hashtable hash1 = new Hashtable();
		hash1.Add("y", 3f);
		hash1.Add("time", 0.4f);
		hash1.Add("easetype", iTween.EaseType.easeOutQuad);
		iTween.MoveAdd(obj, hash1);
		
	}
	//抖动
	private void Shake(GameObject obj){
		Vector3 begin = obj.transform.position;
		
		Hashtable hash = new Hashtable();
		hash.Add("y", 0.2f);
		hash.Add("time", 0.1f);
		hash.Add("onstart", "SetIsRewardFalse");
		hash.Add("onstarttarget", gameObject);
		iTween.MoveAdd(obj, hash);
		
		Hashtable hash1 = new Hashtable();
		hash1.Add("position", begin);
		hash1.Add("time", 0.1f);
		hash1.Add("delay", 0.1f);
		hash1.Add("oncomplete", "SetIsRewardTrue");
		hash1.Add("oncompletetarget", gameObject);
		hash1.Add("oncompleteparams", new ArrayList {obj,begin});
		iTween.MoveTo(obj, hash1);
	}
	private void SetIsRewardFalse(){
		isReward=false;
	}
	private void SetIsRewardTrue(){
		isReward=true;
	}

	void OnDestroy(){
		// Only a brick the player broke spawns the effect, not one removed with its scene.
		if(brickType==BrickType.CanDestroy && isBroken){
			Instantiate(BrickBreakEffect,transform.position,Quaternion.identity);
		}
	}
}
