/*
 * Finishes a boss level. PassBossLevel schedules PassLevel 1.5 seconds later. PassLevel saves
 * star, level-state and coin data, shows the boss victory panel, gives control back to the player,
 * records the player's form in GameManager and sends the star total through UnityToJava.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CreativeSpore.SmartColliders;

public class BossLevelPassTrigger : MonoBehaviour {

	//单例
	public static BossLevelPassTrigger instance = null;
	private GameObject m_Player;

	void Awake(){
		// Each Awake overwrites the static instance, so the last trigger to wake is the one that
		// PassBossLevel calls through instance reach.
		instance = this;
		m_Player = GameObject.FindGameObjectWithTag ("Player");
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void PassBossLevel(){
		// Invoke finds the method by its string name, so renaming PassLevel stops the pass from
		// ever running.
		Invoke ("PassLevel", 1.5f);
	}

	private void PassLevel(){
		//过关音效
		SoundManager.instance.PlayOtherSound (SoundManager.instance.otherAudio, SoundManager.instance.Player_PassLevelFlag);

		Init ();

        m_Player.GetComponent<SmartPlatformController>().isUpdate = true;
        m_Player.GetComponent<SmartPlatformController> ().m_animator.SetTrigger (SmartPlatformController.eState.Idle.ToString());

		// The first child's name is the key here, not the active scene. That level moves from
		// state 0 to 1, and any other state is left as it is.
		if(XmlManager.Instance.levelInfoDict.ContainsKey(transform.GetChild(0).gameObject.name)){
			XmlManager.Instance.LoadXml ();
			LevelInfo level = XmlManager.Instance.levelInfoDict [transform.GetChild (0).gameObject.name];
			if (level.state == 0) {
				XmlManager.Instance.UpdateXml (transform.GetChild (0).gameObject.name, "State", 1);
			}
		}
		//记录马里奥的形态
		saveMamioState(m_Player);
        UnityToJava.Instance.UnityToJavaMethod("SubmitScore", "YOUR_LEADERBOARD_ID", XmlManager.Instance.GetStarNum());
        Debug.Log("Pass Game!!!");

    }

	//改变奖励倍增关卡数据、分金币、显示过关页面
	private void Init(){
		GameManager.Instance.isGoCheckPoint = false;

		UnlockLevelStarManager.Instance.SaveStarData ();

		//关卡解锁5星全能奖励
		if(GameManager.Instance.unlockLevelStarList.Count > 0){
			foreach(string star in GameManager.Instance.unlockLevelStarList){
				XmlManager.Instance.UpdateXml (SceneManager.GetActiveScene ().name, star, 1);
				// The Star count in PlayerPrefs rises by one for each entry in the list.
				int star_Num = PlayerPrefs.GetInt ("Star", 0);
				star_Num++;
				PlayerPrefs.SetInt ("Star", star_Num);
			}
		}
		XmlManager.Instance.UpdateXml (SceneManager.GetActiveScene ().name, "State", 3);

		CoinsManager.instance.save ();
		//~~金币奖励翻倍时设为1
		CoinsManager.instance.coins_Multiple = 1;

		//清除临时数据
		UnlockLevelStarManager.Instance.RemoveStarData ();

		//show GameOverPanel
		GameUImanager.instance.setBossLevelVectoryPanelActiveTrue();

	}
	//记录马里奥的形态
	private void saveMamioState(GameObject player){

		foreach(Transform child in player.transform){
			if(child.gameObject.activeInHierarchy){
				if(child.gameObject.tag == "Player_Small"){
					GameManager.Instance.mamioState = 1;
				}else if(child.gameObject.tag == "Player_Big"){
					// Big form becomes 2 with no stored bullets and 3 with a positive count. If no
					// active child carries either tag, mamioState keeps its old value, and if
					// several do, the last one checked wins.
					if(PlayerPrefs.GetInt("NowBulletNum", 0) == 0){
						GameManager.Instance.mamioState = 2;
					}else if(PlayerPrefs.GetInt("NowBulletNum", 0) > 0){
						GameManager.Instance.mamioState = 3;
					}
				}
			}
		}
	}
}
