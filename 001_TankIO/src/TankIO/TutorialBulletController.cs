/*
 * Moves a tutorial bullet straight ahead and resolves its hits by tag. Bullets from different
 * owners cancel each other. A bullet damages a bot or the player only when it came from the other
 * side, and it is destroyed on any other contact. On destruction it plays an explosion effect and
 * sound.
 */
using UnityEngine;
namespace TankIO
{
	public class TutorialBulletController : MonoBehaviour 
	{
		public AudioClip hitClip;
		public AudioClip explosionClip;
		public GameObject hitFX;
		public GameObject explosionFX;

		public Rigidbody myRigidbody;

		public float speed = 10f;
		public int damage = 3;
		public float despawnDelay = 1.0f;
		[HideInInspector]
		public GameObject owner;
		void Start ()
		{
			// Unity already calls OnEnable before Start, so the velocity is set twice on the first
			// spawn with the same result.
			OnEnable ();
		}

		void OnEnable ()
		{			
			myRigidbody.velocity = speed * transform.forward;
		}

		void OnTriggerEnter(Collider col)
		{			
			GameObject hitObject = col.gameObject;
			if (hitObject.tag == "bullet") {				
				// Bullets from the same owner pass through each other. On a clash, each bullet
				// removes only itself in its own trigger.
				if (hitObject.gameObject.GetComponent<TutorialBulletController>().owner == owner)
					return;
				Destroy(this.gameObject);
				return;
			}

			if (hitObject.tag == "ene") {
				if (owner != null) {
					// Bot bullets pass through bots without being destroyed; bullets with a null
					// owner damage bots.
					if (owner.tag == "ene")
						return;
				}
				
				TutorialBotController bot = hitObject.GetComponent<TutorialBotController>();
				bot.TakeDamage(this);
				Destroy(this.gameObject);
			} 
			else if (hitObject.tag == "Player" && owner != null) {

				if (owner.tag == "Player")
					return;
				TutorialPlayerController player = hitObject.GetComponent<TutorialPlayerController>();
				player.TakeDamage(this);
				Destroy (this.gameObject);
				return;
			}
			else{
				Destroy(this.gameObject);
			}
		}

		void OnDestroy()
		{
			if (explosionFX) 
			{
				GameObject explosion = Instantiate (explosionFX, transform.position, transform.rotation);
				// The explosion effect is removed after 1 second, and the sound plays at the
				// bullet's last position.
				Destroy (explosion, 1.0f);
			}
			if (explosionClip)
				AudioManager.Play3D (explosionClip, transform.position, 0);			
			myRigidbody.velocity = Vector3.zero;
			myRigidbody.angularVelocity = Vector3.zero;
		}
	}
}
