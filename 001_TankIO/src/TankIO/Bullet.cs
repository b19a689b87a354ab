using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// A pooled projectile: a tank's normal bullet or a skill bullet (grape shot, bomb, fast
    /// bullet). It flies forward at its speed and hands every tank or monster it touches to that
    /// target's TakeDamage, which applies the damage and despawns the bullet through the
    /// PunDespawnBullet RPC. A bullet that hits nothing goes back to the pool after lifeTime.
    /// </summary>
    public class Bullet : MonoBehaviour
    {
        // The tank that fired it (or that last reflected it with a mirror shield).
        public GameObject owner;
        // playerId * 1000 + the shooter's count: the same on every client.
        public int id;
        public short damage;
        // Units per second.
        public float speed;
        public SphereCollider sphereCol;
        // A bomb: it stays where it is put, hurts every tank in its radius, and is not
        // despawned by a hit.
        public bool bomtype;
        // A skill bullet (the prefabs in configGame.Supperbullets): its damage, speed and radius
        // come from the skill's level where the skill has them.
        public bool isSkillBullet;
        public float lifeTime = 1f;

        // The pool sends OnSpawn; the shooters call it again once owner is set, and a mirror
        // shield calls it after turning the bullet round.
        public void OnSpawn()
        {
            if (!GameController.GetInstance().listBullet.Contains(this))
            {
                GameController.GetInstance().listBullet.Add(this);
            }
            PoolManager.Despawn(gameObject, lifeTime);
        }

        void OnDespawn()
        {
            GameController.GetInstance().listBullet.Remove(this);
        }

        // type and bulletLevel are the skill and its level for a skill bullet (1 grape shot,
        // 2 bomb, 3 fast bullet); a normal bullet takes the tank's damage and speed.
        public void OnCreated(byte type, byte bulletLevel, Player player, SmartBot bot)
        {
            short tankDamage = player != null ? player.bulletDamage : bot.bulletDamage;
            float tankSpeed = player != null ? player.bulletSpeed : bot.bulletSpeed;
            damage = tankDamage;
            speed = tankSpeed;
            if (isSkillBullet)
            {
                SkillInfomation skill = GameSparksManager.Instance.configGame.skillInfomations[type];
                if (skill.skillDamage[bulletLevel] >= 0)
                {
                    damage = (short)skill.skillDamage[bulletLevel];
                }
                if (skill.skillSpeed[bulletLevel] >= 0)
                {
                    speed = skill.skillSpeed[bulletLevel];
                }
                if (skill.skillRadius[bulletLevel] >= 0)
                {
                    sphereCol.radius = skill.skillRadius[bulletLevel];
                }
            }
            if (bomtype)
            {
                speed = 0;
            }
        }

        public bool Equals2(int id)
        {
            return this.id == id;
        }

        void Update()
        {
            transform.position += transform.forward * speed * Time.deltaTime;
        }

        void OnTriggerEnter(Collider other)
        {
            GameObject target = other.gameObject;
            if (owner == null || target == owner)
            {
                return;
            }
            if (target.tag == "Player")
            {
                target.GetComponent<Player>().TakeDamage(this);
            }
            else if (target.tag == "AIPlayer")
            {
                target.GetComponent<SmartBot>().TakeDamage(this);
            }
            else if (target.tag == "frog")
            {
                FrogControl frog = target.GetComponent<FrogControl>();
                if (frog != null)
                {
                    frog.TakeDamage(this);
                }
                else
                {
                    target.transform.parent.GetComponent<FrogChildControl>().TakeDamage(this);
                }
            }
            else if (target.tag == "fish")
            {
                // The fish can be hit only while it is up attacking; its TakeDamage applies the
                // hit as it is, so only the shooter's side (the owner, or the master for a bot)
                // calls it.
                FishController fish = target.GetComponent<FishController>();
                if (fish.isAttack && IsShooterSide())
                {
                    fish.TakeDamage(this);
                }
            }
        }

        bool IsShooterSide()
        {
            if (owner.tag == "Player")
            {
                return owner.GetComponent<Player>().photonView.isMine;
            }
            return PhotonNetwork.isMasterClient;
        }
    }
}
