/*
 * Networked frog minion that chases a tank and bursts on contact. The master client steers it with
 * the NavMeshAgent toward transAttack, while other clients blend toward the position and yaw
 * received in OnPhotonSerializeView. Each hit from a bullet, fire or laser is counted by one
 * client, which broadcasts the new health through ReduceHealth or the death through PunDespawn, so
 * every copy updates its bar or disappears. OnPhotonInstantiate reads which player or bot to chase
 * from the instantiation data. PunDespawn brings the mother frog back once every minion is
 * inactive and respawns remain.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace TankIO
{
    public class FrogChildControl : Photon.MonoBehaviour
    {
        public Animator anim;
        public short maxHealth = 500;
        public short health = 500;
        public short damage = 500;
        private int realRotation;
        private Vector3 realPosition;

        public NavMeshAgent nav;
        public Transform transAttack;
        public Slider healthSlider;
        public Text healthNum_txt;

        private bool canTakeDame;

        #region Pun
        /// <summary>
        /// Sends the position and the y rotation as whole degrees; the read side must take them in
        /// the same order and with the same types.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
                stream.SendNext(this.transform.position);
                stream.SendNext((int)transform.rotation.eulerAngles.y);
                return;
            }
            else
            {
                this.realPosition = (Vector3)stream.ReceiveNext();
                realRotation = (int)stream.ReceiveNext();
            }
        }
        #endregion

        void Start()
        {
            anim.SetTrigger("jump");
        }
        public void OnEnable()
        {
            // Each activation sets the cap to 200, whatever the field default of 500, and refills
            // health, so pooled frogs come back at full health.
            maxHealth = 200;
            health = maxHealth;
            OnHealthChange(health);

            // Damage is ignored for the first half second. The flag is cleared here and set again
            // by the coroutine 0.5 s later, so the clearing always happens first.
            StartCoroutine(IEcanTakeDame());
            canTakeDame = false;
        }
        IEnumerator IEcanTakeDame()
        {
            yield return new WaitForSeconds(0.5f);
            canTakeDame = true;
        }
        void Update()
        {
            // Non-master clients only interpolate. Within 2.5 units they close a fraction of the
            // gap each frame; farther away they snap, to avoid a long slide.
            if (PhotonNetwork.isMasterClient == false)
            {
                if (Vector3.Distance(transform.position, realPosition) < 2.5f)
                {
                    transform.position = Vector3.Lerp(transform.position, realPosition, Time.deltaTime * 5f);
                }
                else
                {
                    transform.position = realPosition;
                }
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, realRotation, 0), Time.deltaTime * 5f);
                return;
            }
            // A target that exists but is inactive is left alone, and the frog receives no new
            // destination.
            if (transAttack != null)
            {
                if (transAttack.gameObject.activeSelf == true)
                {
                    nav.SetDestination(transAttack.position);
                }
            }
            else
            {
                // With no target the frog picks a random player in the room. Random.Range with
                // ints excludes the upper bound, so the index stays within the list.
                transAttack = GameController.GetInstance().usersInRoom.Values.ToList()[UnityEngine.Random.Range(0, GameController.GetInstance().usersInRoom.Count)].transform;
            }
        }

        [PunRPC]
        void PunDespawnBullet(int idBullet)
        {
            // Despawns the first bullet whose Equals2 matches the id, after a tiny delay.
            foreach (Bullet item in GameController.GetInstance().listBullet)
            {
                if (item.Equals2(idBullet) == true)
                {
                    PoolManager.Despawn(item.gameObject, 0.01f);
                    break;
                }
            }
        }
        [PunRPC]
        void ReduceHealth(short currentHP)
        {
            OnHealthChange(currentHP);

        }

        void OnHealthChange(short value)
        {
            this.health = value;
            healthSlider.value = this.health;
            healthNum_txt.text = this.health.ToString();
        }

        [PunRPC]
        void PunDespawn()
        {
            // Ignores the RPC when it arrives again for a frog that is already gone.
            if (this.gameObject.activeSelf == false)
            {
                return;
            }
            this.gameObject.SetActive(false);
            PoolManager.Spawn(GameController.GetInstance().localPlayer.explosionFX.gameObject, transform.position, Quaternion.identity);
            bool anyFrogActive = false;
            foreach (FrogChildControl item in GameController.GetInstance().frogChildArr)
            {
                if (item.gameObject.activeSelf == true)
                {
                    anyFrogActive = true;
                    break;
                }
            }
            if (anyFrogActive == false)
            {
                // The mother returns only while countRespawnFrog is above 1, and the count drops
                // each time; starting from 3, she comes back twice.
                if (GameController.GetInstance().countRespawnFrog > 1)
                {
                    GameController.GetInstance().frogMother.gameObject.SetActive(true);
                    GameController.GetInstance().countRespawnFrog--;
                }
            }
        }
        public void TakeDamage(Bullet bullet)
        {
            // Bullet hits are ignored during the post-spawn grace period.
            if (canTakeDame == false)
            {
                return;
            }
            // A player's bullet is counted by the shooter's own client and a bot's bullet by the
            // master client, so each hit is applied once.
            if (bullet.owner.tag == "Player")
            {
                Player player = bullet.owner.GetComponent<Player>();
                if (player && player.photonView.isMine)
                {
                    photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id); //xoa dan
                    this.health -= bullet.damage;
                    if (this.health <= 0)
                    {
                        photonView.RPC("PunDespawn", PhotonTargets.All);
                    }
                    else
                    {
                        // A surviving hit broadcasts the new value, and every client, this one
                        // included, sets its bar from it in OnHealthChange.
                        photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                    }
                }
            }
            else if (bullet.owner.tag == "AIPlayer")
            {
                if (PhotonNetwork.isMasterClient)
                {
                    photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id); //xoa dan
                    this.health -= bullet.damage;
                    if (this.health <= 0)
                    {

                        photonView.RPC("PunDespawn", PhotonTargets.All);
                    }
                    else
                    {
                        photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                    }
                }
            }
        }
        public void TakeDamage(FireBullet fireBullet)
        {
            // The shooter's own client applies fire damage. It broadcasts the new health before
            // checking for death, so the bar also shows the final value.
            if (fireBullet.owner_Player && fireBullet.owner_Player.photonView.isMine)
            {
                this.health -= fireBullet.damage;
                photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                if (this.health <= 0)
                {

                    photonView.RPC("PunDespawn", PhotonTargets.All);

                }
            }
        }
        public void TakeDamage(LazerBullet lazerBullet)
        {
            // Laser hits follow the same pattern as fire damage.
            if (lazerBullet.owner_Player && lazerBullet.owner_Player.photonView.isMine)
            {
                this.health -= lazerBullet.damage;
                photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                if (this.health <= 0)
                {
                    photonView.RPC("PunDespawn", PhotonTargets.All);
                }
            }
        }
        void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            // Instantiation data holds the target's playerId at index 0 and a kind flag at index
            // 1: 1 searches the bot list, 0 the players in the room.
            object[] datas = photonView.instantiationData;
            // Each minion is added once, so the check over frogChildArr in PunDespawn sees it a
            // single time.
            if (GameController.GetInstance().frogChildArr.Contains(this) == false)
            {
                GameController.GetInstance().frogChildArr.Add(this);
            }
            if ((byte)datas[1] == 1)
            {
                foreach (SmartBot item in GameController.GetInstance().listSmartBot)
                {
                    if (item.playerId == (byte)datas[0])
                    {
                        transAttack = item.transform;
                        break;
                    }
                }
            }
            if ((byte)datas[1] == 0)
            {
                foreach (Player item in GameController.GetInstance().usersInRoom.Values)
                {
                    if (item.playerId == (byte)datas[0])
                    {
                        transAttack = item.transform;
                        break;
                    }
                }
            }

        }
        public void OnTriggerEnter(Collider coll)
        {
            if (coll.gameObject.tag == "Player")
            {
                Player p = coll.gameObject.GetComponent<Player>();
                // Only the client that owns the touched tank reacts, so the contact is handled
                // once.
                if (p && p.photonView.isMine)
                {
                    // A tank showing its spawn effect or mirror shield takes no damage, but the
                    // frog still bursts below.
                    if (p.tankeff_cs.spawnEff.activeSelf || p.tankeff_cs.mirrorShieldObj.activeSelf)
                    {
                    }
                    else
                    {
                        p.currentHealth -= this.damage;
                        p.photonView.RPC("ReduceHealth", PhotonTargets.All, p.currentHealth);
                        if (p.currentHealth <= 0)
                        {
                            p.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)-1);
                            if (p.photonView.isMine)
                            {
                                // After the tank dies, the local player's camera follows the frog.
                                p.camFollow.target = transform;
                            }
                        }
                    }
                    // The frog despawns on every client after any contact with a locally owned
                    // tank, shielded or not.
                    photonView.RPC("PunDespawn", PhotonTargets.All);
                }
            }
            else if (coll.gameObject.tag == "AIPlayer")
            {
                SmartBot p = coll.gameObject.GetComponent<SmartBot>();
                if (p && p.photonView.isMine)
                {
                    if (p.tankeff_cs.spawnEff.activeSelf || p.tankeff_cs.mirrorShieldObj.activeSelf)
                    {
                    }
                    else
                    {
                        p.health -= this.damage;
                        p.photonView.RPC("ReduceHealth", PhotonTargets.All, p.health);
                        if (p.health <= 0)
                        {
                            p.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)-1);
                        }
                    }
                    photonView.RPC("PunDespawn", PhotonTargets.All);
                }
            }
        }
    }
}
