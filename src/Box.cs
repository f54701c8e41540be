/*
 * Turns a block into a reward box that pays out when the player stays in contact with its
 * underside. Each qualifying contact calls all five reward handlers, and only the one whose
 * BoxType matches does anything. That handler spawns its item, shakes the box with iTween and
 * decrements rewardNum. When rewardNum reaches zero, the box either swaps to hardBoxSprite and
 * stops its tweens, or, for a big box, destroys itself. isReward is false from the start of a
 * shake until its return tween completes, so a contact that lasts through the shake cannot pay out
 * again.
 */
using UnityEngine;
using System.Collections;
using CreativeSpore.SmartColliders;
using System.Collections.Generic;
public class Box : MonoBehaviour {
	public BoxType boxType;
	public GameObject coin;
	public GameObject mushroom;
	public GameObject flower;
	public GameObject invincibleStar;
	public GameObject reviveMushroom;
	public GameObject[] Enemys;
	public Sprite hardBoxSprite;
	/// <summary>
	/// Hits left before the box is spent: 1, or 8 for BigBox, set in Awake before any collision can
	/// arrive.
	/// </summary>
	private int rewardNum;
	private bool isReward=true;
	void Awake () {
		rewardNum=1;
		if(boxType==BoxType.BigBox){
			rewardNum=8;
		}
	}
	void Start () {
		if(boxType==BoxType.GrowUpBox){
			gameObject.tag=Tags.growUpBox;
		}else if(boxType==BoxType.InvincibleBox){
			gameObject.tag=Tags.invincibleBox;
		}else if(boxType==BoxType.BigBox){
			gameObject.tag=Tags.BigBox;
		}else if(boxType==BoxType.ReviveBox){
			gameObject.tag=Tags.ReviveBox;
		}
	}
	void Update () {
	}
	void OnSmartCollisionStay2D(SmartCollision2D collision){
		if(collision.collider.tag==Tags.player){
			// The test passes only when the contact normal lies close to the box's downward axis,
			// so touches on the top or sides give nothing.
			float dotAngle = Vector2.Dot(-transform.up, collision.contacts[0].normal); //用点积计算出夹角
			if (dotAngle > SmartRectCollider2D.k_OneSideSlopeNormThreshold){
				OneCoinsBoxEvent();
				GrowUpBoxEvent(collision.gameObject);
				InvincibleBoxEvent();
				BigBoxEvent();
				ReviveMushroomEvent();
			} 
		}	
	}


	//一个金币盒子,点击显示一个金币奖励
	private void OneCoinsBoxEvent(){
		if(boxType==BoxType.OneCoinBox && rewardNum>0 && isReward){
			// The coin appears above the box at sprite height divided by 1.2; a sprite 1 unit tall
			// puts it about 0.83 above the pivot. It is destroyed after 0.4 s, the length of the
			// MoveUp rise.
			GameObject newCoin=Instantiate(coin,new Vector3(transform.position.x,transform.position.y+GetComponent<SpriteRenderer>().sprite.bounds.size.y/1.2f,transform.position.z),Quaternion.identity);
			CoinsManager.instance.AddOneCoins();
			MoveUp(newCoin);
			Shake(gameObject);
			rewardNum--;
			Destroy(newCoin,0.4f);
			if(rewardNum==0){
				StartCoroutine(StopItween());
			}
		}
	}
	//长大箱子，点击显示一个长大蘑菇
	private void GrowUpBoxEvent(GameObject player){
		if(boxType==BoxType.GrowUpBox && rewardNum>0 && isReward  ){
			GameObject mush=GameObject.FindGameObjectWithTag(Tags.Mushroom);
			foreach(Transform trans in player.transform){
				// Player_Small and Player_Big both contain "Player", so only the active form child
				// counts. A small form gets a mushroom above the box; any other form gets a flower
				// at the box's position.
				if(trans.gameObject.activeInHierarchy && trans.gameObject.tag.Contains(Tags.player)){//遍历玩家的孩子，判断哪个孩子是激活的
					if(trans.gameObject.tag==Tags.Player_Small){
						Instantiate(mushroom,new Vector3(transform.position.x,transform.position.y+GetComponent<SpriteRenderer>().size.y,transform.position.z),Quaternion.identity);
					}else{
						Instantiate(flower,transform.position,Quaternion.identity);
					}
				}
			}
			
			Shake(gameObject);
			rewardNum--;
			if(rewardNum==0){
				StartCoroutine(StopItween());
			}
		}
	}
	//无敌盒子，点击显示出一个无敌星星
	private void InvincibleBoxEvent(){
		if(boxType==BoxType.InvincibleBox && rewardNum>0 && isReward ){
			Instantiate(invincibleStar,transform.position,Quaternion.identity);

			Shake(gameObject);
			rewardNum--;
			if(rewardNum==0){
				StartCoroutine(StopItween());
			}
			
		}
	}
	//大型砖块
	private void BigBoxEvent(){	
		if(boxType==BoxType.BigBox && rewardNum>0 && isReward){
			SoundManager.instance.PlaySound(SoundManager.instance.BigBrick);
			int ran=Random.Range(0,10);
			// The integer overload excludes its upper bound, so each hit spawns 3 to 8
			// physics-driven coins.
			int ranNum=Random.Range(3,9);
			for(int i=0;i<ranNum;i++){
				float height=coin.GetComponent<SpriteRenderer>().size.y;
				GameObject newCoin=Instantiate(coin,new Vector3(transform.position.x,transform.position.y+GetComponent<SpriteRenderer>().size.y/2+height/2.5f,transform.position.z),Quaternion.identity);
				newCoin.GetComponent<Coins>().coinsType=CoinsType.UseRigidbody;
			}

			Shake(gameObject);
			rewardNum--;
			if(rewardNum==0){
				// A big box is removed 0.5 s after its eighth hit instead of being turned into a
				// hard block.
				Destroy(gameObject,0.5f);
			}
			
		}
	}
	//复活蘑菇，点击出显示一个复活蘑菇
	private void ReviveMushroomEvent(){
		if(boxType==BoxType.ReviveBox && rewardNum>0 && isReward ){
			Instantiate(reviveMushroom,transform.position,Quaternion.identity);
			
			Shake(gameObject);
			rewardNum--;
			if(rewardNum==0){
				StartCoroutine(StopItween());
			}
		}
	}
	//停止itween插件
	IEnumerator StopItween(){
		// The 0.2 s wait covers the 0.1 s rise and 0.1 s return of Shake, so the box is back in
		// place before its tweens are stopped.
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().sprite=hardBoxSprite;
		iTween.Stop(gameObject);
	}

	/******itween插件******/
	//往上升
	private void MoveUp(GameObject obj){
		Hashtable hash1 = new Hashtable();
		// Raises the object 3 units over 0.4 s, slowing toward the top.
		hash1.Add("y", 3f);
		hash1.Add("time", 0.4f);
		hash1.Add("easetype", iTween.EaseType.easeOutQuad);
		iTween.MoveAdd(obj, hash1);

	}
	//抖动
	private void Shake(GameObject obj){
		// The start position is captured before any tween runs, so the return tween lands on the
		// resting spot.
		Vector3 begin = obj.transform.position;

		Hashtable hash = new Hashtable();
		hash.Add("y", 0.2f);
		hash.Add("time", 0.1f);
		// iTween calls these methods by name on this object, which brackets the shake with the
		// isReward lock.
		hash.Add("onstart", "SetIsRewardFalse");
		hash.Add("onstarttarget", gameObject);
		iTween.MoveAdd(obj, hash);

		Hashtable hash1 = new Hashtable();
		hash1.Add("position", begin);
		hash1.Add("time", 0.1f);
		hash1.Add("delay", 0.1f);
		hash1.Add("oncomplete", "SetIsRewardTrue");
		hash1.Add("oncompletetarget", gameObject);
		iTween.MoveTo(obj, hash1);
	}
	private void SetIsRewardFalse(){
		isReward=false;
	}
	private void SetIsRewardTrue(){
		isReward=true;
	}
}
