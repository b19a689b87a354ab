/*
 * Networked mother frog that wanders, chases nearby players and splits into minions when killed.
 * The master client runs the movement state machine in Update and writes position, yaw and stateID
 * to the stream. Other clients blend toward the received pose and fire the animator trigger when
 * stateID changes. Each hit is applied by one client and broadcast through ReduceHealth, or
 * through PunDespawn at zero health. On the master, PunDespawn spawns a gift, one FrogChild for
 * the local player and one per bot; then every client plays the explosion, hands the frog to
 * resPawnMonster and hides it.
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
    public class FrogControl : Photon.MonoBehaviour
    {
        /// <summary>
        /// Animation state shared over the network: 0 idle, 1 move, 2 attack, as the switch cases
        /// below treat them. Any other value plays idle.
        /// </summary>
        public byte stateID;
        public Animator anim;
        public short maxHealth = 5000;
        public short health = 5000;
        private int realRotation;
        private Vector3 realPosition;

        public NavMeshAgent nav;
        public Vector3 transMove;
        public Transform transAttack;
        public Slider healthSlider;
        public Text healthNum_txt;
        public GameObject explosionFX;

        /// <summary>
        /// Number of short forward hops left before the frog looks for a player to chase.
        /// </summary>
        private float countMove = 3;
        private float normalSpeed = 1.5f;

        private int lastStateID = -1;
        public float timeStateAttack;
        public float timeStateIdle;
        private float timerFrozen;
        /// <summary>
        /// Multiplies normalSpeed: 1 normally, 0 while frozen.
        /// </summary>
        private float speedFrozen = 1f;

        #region Pun
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
                stream.SendNext(this.transform.position);
                stream.SendNext((int)transform.rotation.eulerAngles.y);
                // stateID is sent as a byte, after position and yaw, and read back with the same
                // cast.
                stream.SendNext(this.stateID);
                return;
            }
            else
            {
                this.realPosition = (Vector3)stream.ReceiveNext();
                realRotation = (int)stream.ReceiveNext();
                this.stateID = (byte)stream.ReceiveNext();
            }
        }
        #endregion

        void Start()
        {
            // Registers as the mother frog that minions reactivate, and picks a random spawn point
            // as the first walk target.
            GameController.GetInstance().frogMother = this;
            transMove = GameController.GetInstance().spawnManager[UnityEngine.Random.Range(0, GameController.GetInstance().spawnManager.Count)].position;
        }

        void OnEnable()
        {
            // The slider max follows maxHealth, so the bar is full on each activation.
            healthSlider.maxValue = maxHealth;
            healthSlider.value = maxHealth;
        }

        void Update()
        {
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
                // Triggers only when the state changes, and only if the animator isn't already in
                // that state, so the same trigger isn't queued every frame.
                if (lastStateID != stateID)
                {
                    lastStateID = stateID;
                    switch (stateID)
                    {
                        default: //idle
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle") == false)
                            {
                                anim.SetTrigger("idle");
                            }
                            break;
                        case 1: //Move
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName("jump") == false)
                            {
                                anim.SetTrigger("jump");
                            }
                            break;
                        case 2: //attack
                            if (anim.GetCurrentAnimatorStateInfo(0).IsName("fight") == false)
                            {
                                anim.SetTrigger("fight");
                            }
                            break;
                    }
                }
                return;
            }
            // Vector3.zero means no walk target. While a target is set the frog walks to it;
            // within 0.7 units it clears the target and any chase, then idles for 3 s.
            if (transMove != Vector3.zero)
            {
                nav.SetDestination(transMove);
                stateID = 1;
                if (Vector3.Distance(transMove, transform.position) < 0.7f)
                {
                    timeStateIdle = Time.time + 3f;
                    transAttack = null;
                    transMove = Vector3.zero;
                }
            }
            else if (timeStateIdle < Time.time)
            {
                // After the idle pause, with countMove at 3, the frog takes three hops of 3 units
                // forward along its facing, idling 3 s between them, before it searches for a
                // player.
                if (countMove > 0f)
                {
                    countMove--;
                    transMove = transform.position + transform.TransformDirection(Vector3.forward) * 3f;
                }
                else 
                {
                    if (transAttack == null)
                    {
                        // Takes the first player in the room found within 8 units and chases it
                        // for up to 8 s.
                        foreach (Player item in GameController.GetInstance().usersInRoom.Values)
                        {
                            if ((item.transform.position - transform.position).magnitude < 8f)
                            {
                                timeStateAttack = Time.time + 8f;
                                transAttack = item.transform;

                                break;
                            }
                        }

                        if (transAttack == null)
                        {
                            // With no player near, it resets to three hops and returns early,
                            // skipping the speed and animation update this frame.
                            countMove = 3f;
                            return;
                        }
                    }
                    // When the chase time is over, the hop count is reset, so the next frame
                    // starts wandering again. transAttack is cleared on reaching the next hop
                    // target.
                    if (timeStateAttack < Time.time)
                    {
                        countMove = 3f;
                    }
                    else
                    {
                        stateID = 1;
                        nav.SetDestination(transAttack.position);
                    }
                }
            }
            else
            {
                // Still inside the 3 s pause after a hop, so the frog shows idle.
                stateID = 0;
            }
            // Applied every frame, so a freeze takes effect at once and ends when speedFrozen
            // returns to 1.
            nav.speed = normalSpeed * speedFrozen;
            if (lastStateID != stateID)
            {
                lastStateID = stateID;
                switch (stateID)
                {
                    default:
                        anim.SetTrigger("idle");
                        break;
                    case 1:
                        anim.SetTrigger("jump");
                        break;
                    case 2:
                        anim.SetTrigger("fight");
                        break;
                }
            }
        }
        [PunRPC]
        void PunDespawnBullet(int idBullet)
        {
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
            if (this.gameObject.activeSelf == false)
            {
                return;
            }
            // Only the master creates network objects, so each kill spawns one set of gift and
            // minions.
            if (PhotonNetwork.isMasterClient)
            {
                if(GameController.GetInstance().isHostRoom == false)
                    PhotonNetwork.InstantiateSceneObject("GiftScene", transform.position + new Vector3(0f, 0.2f, 0f), Quaternion.identity, 0, null);
                // Restores the mother's health to max on all clients before she is hidden.
                GameController.GetInstance().frogMother.photonView.RPC("ReduceHealth", PhotonTargets.All, GameController.GetInstance().frogMother.maxHealth);
                // Index 0 is the target's playerId and index 1 the kind, 0 for a player and 1 for
                // a bot, as FrogChildControl.OnPhotonInstantiate reads them. One minion chases the
                // master's local player and one chases each bot.
                object[] datas = new object[2];
                datas[0] = GameController.GetInstance().localPlayer.playerId;
                datas[1] = (byte)0;
                PhotonNetwork.InstantiateSceneObject("FrogChild", transform.position, Quaternion.identity, 0, datas);
                foreach (SmartBot item in GameController.GetInstance().listSmartBot)
                {
                    datas[0] = item.playerId;
                    datas[1] = (byte)1;
                    PhotonNetwork.InstantiateSceneObject("FrogChild", transform.position, Quaternion.identity, 0, datas);
                }
            }
            
            if (explosionFX)
            {
                PoolManager.Spawn(explosionFX, transform.position, transform.rotation);
            }
            GameController.GetInstance().resPawnMonster(this.gameObject);
            this.gameObject.SetActive(false);
            photonView.RPC("ReduceHealth", PhotonTargets.All, this.maxHealth);
        }
        public void TakeDamage(Bullet bullet)
        {
            // A player's bullet is applied by the shooter's own client and a bot's bullet by the
            // master, so each hit counts once.
            if (bullet.owner.tag == "Player")
            {
                Player player = bullet.owner.GetComponent<Player>();
                if (player && player.photonView.isMine)
                {
                    // Bomb-type bullets are not removed on hit; other bullets are despawned on
                    // every client.
                    if (bullet.bomtype == false)
                    {
                        photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id); //xoa dan
                    }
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
            else if (bullet.owner.tag == "AIPlayer")
            {
                if (PhotonNetwork.isMasterClient)
                {
                    if (bullet.bomtype == false)
                    {
                        photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id); //xoa dan
                    }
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
            
            // Fire and laser hits are applied by the shooter's client, and the new health is
            // broadcast before the death check.
            if (fireBullet.owner_Player && fireBullet.owner_Player.photonView.isMine)
            {
                health -= fireBullet.damage;
                photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                if (this.health <= 0)
                {

                    photonView.RPC("PunDespawn", PhotonTargets.All);

                }
            }
        }
        public void TakeDamage(LazerBullet lazeBullet)
        {
            if (lazeBullet.owner_Player && lazeBullet.owner_Player.photonView.isMine)
            {
                health -= lazeBullet.damage;
                photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                if (this.health <= 0)
                {
                    photonView.RPC("PunDespawn", PhotonTargets.All);
                }
            }
        }

        public void TakeFrozenBomb()
        {
        }

        /// <summary>
        /// Stops the frog for 5 s by zeroing speedFrozen, which Update multiplies into nav.speed.
        /// It ends early if the frog is deactivated, and afterwards it always restores speed 1.
        /// </summary>
        IEnumerator IETakeFrozenBomb()
        {
            timerFrozen = Time.time + 5f;
            speedFrozen = 0f;
            while (timerFrozen > Time.time)
            {
                if (this.gameObject.activeSelf == false)
                    break;

                yield return null;
            }
            speedFrozen = 1f;
        }
    }
}
