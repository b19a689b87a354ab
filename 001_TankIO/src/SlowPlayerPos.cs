/*
 * Spawned area for the slow skill, entry 5 of the skill config. OnCreate sizes the area from the
 * level's radius, schedules its despawn after the activation time, and starts a coroutine that
 * hides the visual shortly before that. Trigger callbacks apply the slow to players and bots whose
 * id differs from owerID; on entry, a player is slowed only when its photon view is the local one.
 */
using UnityEngine;
using System.Collections;
using TankIO;

public class SlowPlayerPos : MonoBehaviour {

	public static Vector3 basicScale = new Vector3(1, 1, 1);
	public int owerID;
	private Vector3 targetScare ;

	// Use this for initialization
	public void OnCreate (byte lv) {
		// Level 0 is treated as level 1, so the config arrays are never read at index 0.
		if (lv == 0) 
		{
			lv = 1;
		}
		PoolManager.Despawn(this.gameObject, GameSparksManager.Instance.configGame.skillInfomations[5].skillActivationtime[lv]);
		Vector3 scale = basicScale;
		// Growth is relative to the level-1 radius: radius 2 at level 1 and 3 at this level gives
		// 0.5, so x and z become 1.5 while y stays 1.
		float radiusGrowth = (GameSparksManager.Instance.configGame.skillInfomations[5].skillRadius [lv] - GameSparksManager.Instance.configGame.skillInfomations[5].skillRadius [1]) / (GameSparksManager.Instance.configGame.skillInfomations[5].skillRadius [1]);
		scale.x = basicScale.x + basicScale.x * radiusGrowth;
		scale.z = basicScale.z + basicScale.z * radiusGrowth;
		scale.y = 1;
		transform.localScale = scale; 
		StartCoroutine(alplaEff(GameSparksManager.Instance.configGame.skillInfomations[5].skillActivationtime[lv] - 2));
	}
	private IEnumerator alplaEff(float time)
	{
		// Called with activation time minus 2, so the hide trigger fires 1.7 seconds before the
		// scheduled despawn.
		yield return new WaitForSeconds(time + 0.3f);
		transform.GetChild(0).GetComponent<Animator>().SetTrigger("hide");
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") 
		{
			Player tempPlayer = col.gameObject.GetComponent<Player>();
			if (owerID == tempPlayer.playerId)
				return;
			if (tempPlayer.photonView.isMine) 
			{
				tempPlayer.TakeSlow(this);
			}
		}
		if (col.tag == "AIPlayer") 
		{
			SmartBot tempPlayer = col.gameObject.GetComponent<SmartBot>();
			if (owerID == tempPlayer.playerId)
				return;
			GameController.GetInstance().SlowPlayer(tempPlayer);
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player") 
		{
			Player tempPlayer = col.gameObject.GetComponent<Player>();
			if (owerID == tempPlayer.playerId)
				return;
				GameController.GetInstance().SlowPlayer(tempPlayer);
		
		}
		if (col.tag == "AIPlayer") 
		{
			SmartBot tempPlayer = col.gameObject.GetComponent<SmartBot>();
			if (owerID == tempPlayer.playerId)
				return;
				GameController.GetInstance().SlowPlayer(tempPlayer);
		}
	}
}
