/*
 * A pooled pickup dropped in the arena. Spawning registers it in the GameController's cadaver list
 * and schedules a despawn after 15 seconds. A player or bot touching it is told to take it, and
 * taking it pulls the object toward the taker for 0.2 seconds before despawning, which removes it
 * from the list.
 */
namespace TankIO
{
    using UnityEngine;
    using System.Collections;

    public class Cadaver : MonoBehaviour
    {
        public int ID;
        public GameObject owner;
        public GameObject bonusHPEff;
        public byte EXP = 20;
        public Rigidbody rb;
        private bool isFly = false;

        private static Vector3 deltaBonus = new Vector3(0, 0.3f, 0);
        private static Vector3 deltaPos = new Vector3(0, 1, 0);

        void OnSpawn()
        {
            isFly = false;
            // The Contains check keeps a reused pool instance from being listed twice.
            if (!GameController.GetInstance().listCadaver.Contains(this))
            {
                GameController.GetInstance().listCadaver.Add(this);
            }
            // Physics is re-enabled on every spawn because Update may have frozen the body during
            // its previous use.
            rb.isKinematic = false;
            PoolManager.Despawn(this.gameObject, 15f);
        }

        void OnTriggerEnter(Collider col)
        {
            GameObject target = col.gameObject;
            if (target.tag == "Player")
            {
                Player other = target.GetComponent<Player>();
                if (other)
                {
                    other.TakeCadaver(this);
                }
            }
            else if (target.tag == "AIPlayer")
            {
                SmartBot other = target.GetComponent<SmartBot>();
                if (other)
                {
                    other.TakeCadaver(this);
                }
            }
        }

        void OnDespawn()
        {
            if (GameController.GetInstance().listCadaver.Contains(this))
            {
                GameController.GetInstance().listCadaver.Remove(this);
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Once the body falls below 0.3 units above the first spawn point's height it becomes
            // kinematic, so gravity no longer moves it.
            if (this.transform.position.y < (GameController.GetInstance().spawPos[0].position + deltaBonus).y)
            {
                rb.isKinematic = true;
            }
        }

        public void TakeCadaver(Player player)
        {
            // isFly sends the pickup toward the first taker only; later calls are ignored until
            // OnSpawn resets the flag.
            if (!isFly)
            {
                StartCoroutine(IETakeCadaver(player));
                isFly = true;
            }
        }

        IEnumerator IETakeCadaver(Player player)
        {
            float timer = Time.time + 0.2f;
            while (timer > Time.time)
            {
                // Each frame covers deltaTime*6 of the remaining distance; at 60 fps that is about
                // 10 percent per frame, for roughly 12 frames.
                transform.position = Vector3.Lerp(transform.position, player.transform.position, Time.deltaTime * 6);
                yield return null;
            }
            PoolManager.Despawn(this.gameObject, 0.001f);
        }

        public void TakeCadaver(SmartBot smartbot)
        {
            if (!isFly)
            {
                StartCoroutine(IETakeCadaver(smartbot));
                isFly = true;
            }
        }

        IEnumerator IETakeCadaver(SmartBot smartbot)
        {
            float timer = Time.time + 0.2f;
            while (timer > Time.time)
            {
                transform.position = Vector3.Lerp(transform.position, smartbot.transform.position, Time.deltaTime * 6);
                yield return null;
            }
            PoolManager.Despawn(this.gameObject, 0.001f);
        }
    }
}
