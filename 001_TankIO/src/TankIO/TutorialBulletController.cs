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
			OnEnable ();
		}

		void OnEnable ()
		{			
			myRigidbody.velocity = speed * transform.forward;
		}

		void OnTriggerEnter(Collider col)
		{			
			GameObject gameObject = col.gameObject;
			if (gameObject.tag == "bullet") {				
				if (gameObject.gameObject.GetComponent<TutorialBulletController>().owner == owner)
					return;
				Destroy(this.gameObject);
				return;
			}

			if (gameObject.tag == "ene") {
				if (owner != null) {
					if (owner.tag == "ene")
						return;
				}
				
				TutorialBotController tankHealth = gameObject.GetComponent<TutorialBotController>();
				tankHealth.TakeDamage(this);
				Destroy(this.gameObject);
			} 
			else if (gameObject.tag == "Player" && owner != null) {

				if (owner.tag == "Player")
					return;
				TutorialPlayerController tankHealth2 = gameObject.GetComponent<TutorialPlayerController>();
				tankHealth2.TakeDamage(this);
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
				Destroy (explosion, 1.0f);
			}
			if (explosionClip)
				AudioManager.Play3D (explosionClip, transform.position, 0);			
			myRigidbody.velocity = Vector3.zero;
			myRigidbody.angularVelocity = Vector3.zero;
		}
	}
}
