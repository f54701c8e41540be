using UnityEngine;

/// <summary>
/// Worm boss with four lives; TailCollider passes each stomp on to Danger. The last life kills it
/// and passes the level.
/// </summary>
public class Worm_Boss : MonoBehaviour {

	[HideInInspector]
	public int HP = 4;

	public GameObject smokeEffect;
	private bool isDying;

	public void Danger()
	{
		if(isDying){
			return;
		}
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio,SoundManager.instance.Enemy_BeAttacked);
		HP -= 1;
		if(HP <= 0){
			Kill();
		}
	}

	private void Kill()
	{
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio,SoundManager.instance.Enemy_BeAttacked);
		isDying = true;
		GetComponent<Animator>().SetTrigger("Die");

		Collider2D[] AllCollider2ds = GetComponentsInChildren<Collider2D>();
		for(int i = 0; i < AllCollider2ds.Length; i++){
			AllCollider2ds[i].enabled = false;
		}

		Invoke("playDieEffect",.6f);
		BossLevelPassTrigger.instance.PassBossLevel ();

		Destroy(gameObject,1f);
	}

	private void playDieEffect()
	{
		GameObject mBossDieEffect = Instantiate(smokeEffect,transform.position,Quaternion.identity);
		Destroy(mBossDieEffect,2f);
	}
}
