/*
 * Drives one enemy tank in the tutorial. Start registers it in the manager's listBot and OnDestroy
 * removes it. Update moves it with a NavMeshAgent: the first tutorial bot heads to a fixed point,
 * while the others wander between respawn points, aim at the player and fire bullets at random
 * intervals. TakeDamage gives the player EXP for the damage dealt. On death it either triggers the
 * tutorial skip or spawns one replacement bot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace TankIO
{
	public class TutorialBotController : MonoBehaviour
	{
		public Rigidbody rb;
		public Transform[] turret;
		public GameObject[] bullets;
		public Transform[] shotPos;
		public bool isMove;
		public bool isShoot;
		public int health = 100;
		int maxHealth = 100;
		public GameObject explosionFX;
		public Slider sliderHealth;
		public Text textHealth;
		public bool isFirstBotTutorial;

		public static Vector3 firstBotTarget = new Vector3 (-4, 0.3f, 2.7f);
		public UnityEngine.AI.NavMeshAgent nav;
		public Transform shootPosBody;

		private Transform transMove;
		private int my_LV;

		bool isRespawn = true;
		void Start () 
		{
			health = maxHealth;
			TutorialGameManager.Instance.listBot.Add (this);
		}

		void Update () 
		{						
			// The return skips the aim and shoot steps below, so the first tutorial bot only moves
			// and never fires.
			if (isFirstBotTutorial) {
				nav.SetDestination (firstBotTarget);
				return;
			} else {
				if (transMove == null) {
					transMove = TutorialGameManager.Instance.respawnPlayer [Random.Range (0, TutorialGameManager.Instance.respawnPlayer.Length)];
				} else {
					nav.SetDestination (transMove.position);
					// Within 1 unit of the current point a new random respawn point is picked,
					// which may be the same one again.
					if (Vector3.Distance (transform.position, transMove.position) < 1) {
						transMove = TutorialGameManager.Instance.respawnPlayer [Random.Range (0, TutorialGameManager.Instance.respawnPlayer.Length)];
					}
				}
			}				
			if (TutorialGameManager.Instance.localPlayer.gameObject.activeSelf) {
				shootPosBody.LookAt (TutorialGameManager.Instance.localPlayer.transform);
			}
			// IEAutoShoot moves timerToShoot forward right away, so only one shot coroutine starts
			// per interval.
			if (Time.time > timerToShoot) {
				StartCoroutine (IEAutoShoot ());
			}
		}
		private float timerToShoot;
		IEnumerator IEAutoShoot(){
			float timerRandom = Random.Range (0.75f, 3);
			timerToShoot = Time.time + timerRandom;
			yield return new WaitForSeconds (timerRandom);
			if (!TutorialGameManager.Instance.bossNotify.activeSelf) {
				// Snaps x and z down to 0.1 steps by truncation: 1.27 becomes 12 and then 1.2. The
				// muzzle child is then moved 60% of the way toward that point.
				short vx = (short)(shotPos [my_LV].position.x * 10f);
				short vz = (short)(shotPos [my_LV].position.z * 10f);
				Vector3 snapPos = Vector3.Lerp (shotPos [my_LV].GetChild (1).transform.position, new Vector3 (vx / 10f, shotPos [my_LV].position.y, vz / 10f), 0.6f);
				// Yaw follows the aiming body, with up to 3 degrees of random spread either way.
				TutorialBulletController bulletController = Instantiate (bullets [0], snapPos, Quaternion.Euler (0, shootPosBody.rotation.eulerAngles.y + Random.Range (-3f, 3f), 0)).GetComponent<TutorialBulletController> ();
				bulletController.damage = 20;
				bulletController.owner = gameObject;
			}
		}

		public void TakeDamage(TutorialBulletController bullet)
		{
			int giveEXPBot = 0;
			// EXP is capped at the health that remained. For example, health 15 hit for 20 gives
			// 15 EXP and leaves health at -5.
			if (bullet.damage > health)
				giveEXPBot = health;
			else
				giveEXPBot = bullet.damage;
			health -= bullet.damage;
			OnHealthChange (health);
			TutorialGameManager.Instance.localPlayer.EXP += giveEXPBot;
			if (health < 1) {
				if (isFirstBotTutorial) {
					TutorialGameManager.Instance.PressSkipppppp ();
				} else {
					// The Destroy below removes this bot, so each regular bot spawns at most one
					// replacement.
					if (isRespawn) {
						TutorialGameManager.Instance.CreateBot ();
						isRespawn = false;
					}
				}
				Destroy (gameObject);
			}
		}

		void OnHealthChange(int value){
			textHealth.text = value +"";
			sliderHealth.maxValue = maxHealth;
			sliderHealth.value = value;
		}

		void OnDestroy()
		{
			TutorialGameManager.Instance.listBot.Remove (this);
			if (explosionFX)
			{
				GameObject explosion = Instantiate(explosionFX, transform.position, Quaternion.identity);
				Destroy(explosion, 2f);
			}
		}
	}
}
