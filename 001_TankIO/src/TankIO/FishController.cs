/*
 * A networked fish enemy whose behaviour runs only on the Photon master client and is copied on
 * the others. On the master, an idle phase roams between GameController spawn points until
 * IdleTime passes, then picks a random child of playerManager and chases it. Within 8 units it
 * surfaces for 10 seconds, chasing and attacking through the Attack coroutine, and Hide sends it
 * back to idle. The master streams position, yaw and a numeric stateID; other clients ease toward
 * the streamed pose and replay animation triggers and effects when stateID changes. TakeDamage
 * lowers health and broadcasts it with ReduceHealth, and PunDespawn removes the fish and, outside
 * host rooms, drops a gift object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections.Generic;

namespace TankIO
{
    public class FishController : Photon.MonoBehaviour
    {
        /// <summary>
        /// Beyond the values listed below, 3 is a second surfaced state set while retargeting, and
        /// 5 and 6 are the other two attacks (Attack stores 3 plus the attack number).
        /// </summary>
        public byte stateID;
        //0 idle 1 swimfast 2 swimsurface 4 attack 7falldown 8 takedame1 9takedame2
        public Animator anim;
        public int damage;
        /// <summary>
        /// Master-side phase: idle roams and hunts, and swimsurface chases and attacks until
        /// SwimSurFateTime runs out. Remote clients set it from stateID, but only the master branch
        /// reads it.
        /// </summary>
        public enum FishThink
        {
            idle,
            swimsurface
        }
        /// <summary>
        /// Latest yaw (whole degrees) and position received from the master; remote clients ease
        /// toward them in Update.
        /// </summary>
        private int realRotation;
        private Vector3 realPosition;
        public NavMeshAgent nav;
        public Transform transMove;
        public Transform transAttack;
        public GameObject explosion_eff;
        /// <summary>
        /// True while an attack is in progress. It blocks a second Attack coroutine, turns on
        /// contact damage in OnTriggerEnter, and is the only time flame damage lands.
        /// </summary>
        public bool isAttack;
        public FishController.FishThink fishthink;

        /// <summary>
        /// OnEnable sets healthSlider's range from maxHealth, while health is the value that damage
        /// actually lowers.
        /// </summary>
        public short maxHealth = 150;
        public short health = 500;
        public Slider healthSlider;
        public Text healthNum_txt;

        //idle
        public float IdleTime;
        public Transform tarGet_tran;
        public GameObject AttackEff_obj;
        public GameObject[] swim_Eff_obj;


        /// <summary>
        /// Seconds left in the surfaced phase, counted down in Update. A value of zero or below
        /// ends it; Hide and a failed target search set it to -1.
        /// </summary>
        public float SwimSurFateTime;
        /// <summary>
        /// Last stateID applied on a remote client, so each trigger fires once per change rather
        /// than every frame; it starts at 0, so an initial 0 triggers nothing.
        /// </summary>
        private byte lastStateID;
        // Use this for initialization
        void Start()
        {
            // Only the master drives the NavMeshAgent: the first idle lasts 15 seconds and heads
            // for the first spawn point. Other clients disable it and move only by streamed
            // position.
            if (PhotonNetwork.isMasterClient)
            {
                IdleTime = Time.time + 15;
                stateID = 0;
                transMove = GameController.GetInstance().spawPos[0];
                nav.SetDestination(transMove.position);
                anim.SetTrigger("swimslow");
            }
            else
            {
                nav.enabled = false;
            }
        }
        /// <summary>
        /// The writer sends position, yaw cut to an int, and stateID; readers must take the same
        /// three values in the same order and types.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
                stream.SendNext(transform.position);
                stream.SendNext((int)transform.rotation.eulerAngles.y);
                stream.SendNext(stateID);
            }
            else
            {
                realPosition = (Vector3)stream.ReceiveNext();
                realRotation = (int)stream.ReceiveNext();
                stateID = (byte)stream.ReceiveNext();
            }
        }
        /// <summary>
        /// Refills the bar to maxHealth each time the object is enabled; health itself is not reset
        /// here.
        /// </summary>
        void OnEnable()
        {
            healthSlider.maxValue = maxHealth;
            healthSlider.value = maxHealth;
        }
        // Update is called once per frame
        void Update()
        {
            if (!PhotonNetwork.isMasterClient)
            {
                // A gap under 2.5 units closes gradually at 5 × deltaTime per frame; a larger gap
                // snaps straight to the received position.
                if (Vector3.Distance(transform.position, realPosition) < 2.5f)
                {
                    transform.position = Vector3.Lerp(transform.position, realPosition, Time.deltaTime * 5);
                }
                else
                {
                    transform.position = realPosition;
                }
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, realRotation, 0), Time.deltaTime * 5);


                if (lastStateID != stateID)
                {
                    Debug.Log("Load state:" + stateID);
                    lastStateID = stateID;

                    // States 0, 1 and 7 show the slow-swim effect, and every other state shows the
                    // surface effect. The attack effect is cleared here and turned back on only
                    // for attack states 4 to 6.
                    if (stateID == 0 || stateID == 1 || stateID == 7)
                    {
                        AttackEff_obj.SetActive(false);
                        swim_Eff_obj[0].SetActive(true);
                        swim_Eff_obj[1].SetActive(false);
                        fishthink = FishController.FishThink.idle;
                    }
                    else
                    {
                        AttackEff_obj.SetActive(false);
                        swim_Eff_obj[0].SetActive(false);
                        swim_Eff_obj[1].SetActive(true);
                        fishthink = FishController.FishThink.swimsurface;
                    }

                    // Values without their own case, including 0, fall to the default slow-swim
                    // trigger.
                    switch (stateID)
                    {
                        default:
                            anim.SetTrigger("swimslow");
                            break;
                        case 1:
                            anim.SetTrigger("swimfast");
                            break;
                        case 2:
                            anim.SetTrigger("swimsurface");
                            fishthink = FishController.FishThink.swimsurface;
                            break;
                        case 3:
                            anim.SetTrigger("swimsurface");
                            break;
                        case 4:
                            anim.SetTrigger("attack1");
                            AttackEff_obj.SetActive(true);
                            break;
                        case 5:
                            anim.SetTrigger("attack2");
                            AttackEff_obj.SetActive(true);
                            break;
                        case 6:
                            anim.SetTrigger("attack3");
                            AttackEff_obj.SetActive(true);
                            break;
                        case 7:
                            anim.SetTrigger("falldown");
                            break;
                        case 8:
                            anim.SetTrigger("takedame1");
                            break;
                        case 9:
                            anim.SetTrigger("takedame2");
                            break;

                    }
                }
            }
            else
            {
                if (fishthink == FishController.FishThink.idle)
                {
                    // Before IdleTime the fish wanders: each time it comes within 1 unit of its
                    // current spawn point, a random new one is chosen.
                    if (Time.time > IdleTime)
                    {
                        // After IdleTime, a target is picked at random from playerManager's
                        // children.
                        if (tarGet_tran == null)
                        {
                            tarGet_tran = GameController.GetInstance().playerManager.GetChild(Random.Range(0, GameController.GetInstance().playerManager.childCount));
                            nav.SetDestination(tarGet_tran.position);
                        }
                        else
                        {
                            float distanceSwim = Vector3.Distance(transform.position, tarGet_tran.position);
                            // Within 8 units the fish stops, surfaces and gets 10 seconds in the
                            // surfaced phase. Farther away, the destination is refreshed each
                            // frame to follow the moving target.
                            if (distanceSwim < 8)
                            {
                                stateID = 2;
                                fishthink = FishController.FishThink.swimsurface;
                                nav.Stop();
                                anim.SetTrigger("swimsurface");
                                SwimSurFateTime = 10;

                                swim_Eff_obj[0].SetActive(false);
                                swim_Eff_obj[1].SetActive(true);
                            }
                            else
                            {
                                nav.SetDestination(tarGet_tran.position);
                            }
                        }
                    }
                    else
                    {
                        if (Vector3.Distance(transMove.position, transform.position) < 1)
                        {
                            transMove = GameController.GetInstance().spawPos[Random.Range(0, GameController.GetInstance().spawPos.Length)];
                            nav.SetDestination(transMove.position);
                        }
                    }
                }
                else if (fishthink == FishController.FishThink.swimsurface)
                {
                    if (SwimSurFateTime > 0)
                    {
                        if (tarGet_tran != null)
                        {
                            float distanceSwim = Vector3.Distance(transform.position, tarGet_tran.position);
                            // The agent was stopped on surfacing, so it is resumed on every
                            // surfaced frame that has a target.
                            nav.Resume();
                            // Within 1.5 units an attack starts, one at a time and only against an
                            // active target; otherwise the chase continues.
                            if (distanceSwim < 1.5f)
                            {
                                if (!isAttack && tarGet_tran.gameObject.activeSelf)
                                {
                                    Debug.Log("Attack!");
                                    isAttack = true;
                                    if (tarGet_tran != null)
                                    {
                                        StartCoroutine(Attack());
                                    }
                                }
                            }
                            else
                            {
                                nav.SetDestination(tarGet_tran.position);
                            }
                        }
                        else
                        {
                            // With a null target, ChangeTarget searches again and the agent heads
                            // for transMove meanwhile. stateID 3 marks this retargeting swim and
                            // fires the surface trigger only once.
                            Debug.Log("target being destroy find new!");
                            ChangeTarget();
                            nav.SetDestination(transMove.position);
                            if (stateID != 3)
                            {
                                stateID = 3;
                                anim.SetTrigger("swimsurface");
                            }
                        }

                        // The countdown runs on every surfaced frame. Once it reaches zero or
                        // below, or a search sets -1, the next frame calls Hide(15).
                        SwimSurFateTime -= Time.deltaTime;
                    }
                    else
                    {
                        Hide(15);
                    }

                }

            }


        }

        IEnumerator Attack()
        {
            // Random.Range(1, 4) yields 1, 2 or 3, naming the triggers attack1 to attack3. Adding
            // 3 maps them to stateID 4 to 6 for remote clients (2 → attack2, stateID 5).
            byte type = (byte)Random.Range(1, 4);
            anim.SetTrigger("attack" + type);
            type += 3;
            stateID = type;
            AttackEff_obj.SetActive(false);
            yield return new WaitForSeconds(0.5f);

            // The target may be cleared during the 0.5 s wind-up, for example by Hide; the attack
            // is then dropped so a new one can start.
            if (tarGet_tran == null)
            {
                isAttack = false;
                yield break;
            }
            AttackEff_obj.SetActive(true);
            if (tarGet_tran.tag == "Player")
            {
                tarGet_tran.GetComponent<Player>().TakeFish(this);
            }
            else if (tarGet_tran.tag == "AIPlayer")
            {
                tarGet_tran.GetComponent<SmartBot>().TakeFish(this);
            }

            // isAttack stays set for 0.8 s after the hit, which keeps contact damage and flame
            // vulnerability open.
            yield return new WaitForSeconds(0.8f);
            isAttack = false;

        }
        /// <summary>
        /// Picks a random playerManager child; if it is inactive, the children are scanned in order
        /// and the first active one is taken. With tryagain set and bots present, it falls back to
        /// FindBot when no child is active; otherwise SwimSurFateTime -1 ends the surfaced phase.
        /// </summary>
        void FindPlayer(bool tryagain = false)
        {
            tarGet_tran = GameController.GetInstance().playerManager.GetChild(Random.Range(0, GameController.GetInstance().playerManager.childCount));
            if (!tarGet_tran.gameObject.activeSelf)
            {
                tarGet_tran = null;
                Debug.Log("Target is Dead find next...");
                int checkedCount = 0;
                foreach (Transform plyer in GameController.GetInstance().playerManager)
                {
                    checkedCount++;
                    if (plyer.gameObject.activeSelf)
                    {
                        tarGet_tran = plyer;
                        break;
                    }
                    else
                    {
                        // checkedCount equals childCount only on the last child, so the fallback
                        // runs once, after the whole list proved inactive.
                        if (checkedCount == GameController.GetInstance().playerManager.childCount && tarGet_tran == null)
                        {
                            if (tryagain && GameController.GetInstance().listSmartBot.Count > 0)
                            {
                                Debug.Log("Nothing Found try find bot...");
                                FindBot();
                            }
                            else
                            {
                                Debug.Log("Nothing Found hide now...");
                                SwimSurFateTime = -1;
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Same search over listSmartBot. Its fallback calls FindPlayer without tryagain, so the
        /// two searches hand off to each other at most once before giving up with -1.
        /// </summary>
        void FindBot(bool tryagain = false)
        {
            tarGet_tran = GameController.GetInstance().listSmartBot[Random.Range(0, GameController.GetInstance().listSmartBot.Count)].transform;
            if (!tarGet_tran.gameObject.activeSelf)
            {
                tarGet_tran = null;
                Debug.Log("Target is Dead find next...");
                int checkedCount = 0;
                foreach (SmartBot bot in GameController.GetInstance().listSmartBot)
                {
                    checkedCount++;
                    if (bot.gameObject.activeSelf)
                    {
                        tarGet_tran = bot.transform;
                        break;
                    }
                    else
                    {
                        if (checkedCount == GameController.GetInstance().listSmartBot.Count && tarGet_tran == null)
                        {
                            if (tryagain)
                            {
                                Debug.Log("Nothing Found try find player...");
                                FindPlayer();
                            }
                            else
                            {
                                Debug.Log("Nothing Found hide now...");
                                SwimSurFateTime = -1;
                            }
                        }
                    }
                }

            }

        }
        public void ChangeTarget()
        {
            // Random.Range(0, 3) gives 0, 1 or 2, so players are tried first one time in three and
            // bots two times in three. Players are also used when the bot list is empty.
            if (Random.Range(0, 3) == 1)
            {
                FindPlayer(true);
            }
            else
            {//bot
                if (GameController.GetInstance().listSmartBot.Count > 0)
                {
                    FindBot(true);
                }
                else
                {
                    FindPlayer(true);
                }
            }
        }
        /// <summary>
        /// Ends a surfaced phase: clears the target and attack, plays falldown (stateID 7),
        /// schedules the next hunt idletime seconds from now, and sends the fish to a random spawn
        /// point.
        /// </summary>
        public void Hide(int idletime)
        {
            tarGet_tran = null;
            isAttack = false;
            fishthink = FishController.FishThink.idle;
            SwimSurFateTime = -1;
            stateID = 7;
            anim.SetTrigger("falldown");
            IdleTime = Time.time + idletime;
            transMove = GameController.GetInstance().spawPos[Random.Range(0, GameController.GetInstance().spawPos.Length)];
            nav.SetDestination(transMove.position);
            // The swim effects are swapped only if slow-swim is not already showing.
            if (!swim_Eff_obj[0].activeSelf)
            {
                swim_Eff_obj[0].SetActive(true);
                swim_Eff_obj[1].SetActive(false);
            }
        }
        /// <summary>
        /// Lets the client that was hit clear isAttack on all clients, so one lunge damages only
        /// once.
        /// </summary>
        [PunRPC]
        void PunChangeState(bool isAttack)
        {
            this.isAttack = isAttack;
        }
        [PunRPC]
        void ReduceHealth(short currentHP)
        {
            OnHealthChange(currentHP);
        }
        /// <summary>
        /// The activeSelf guard means a repeated PunDespawn plays the explosion at most once per
        /// client. Only the master spawns the gift, and only when not in a host room, 0.2 units
        /// above the fish.
        /// </summary>
        [PunRPC]
        void PunDespawn()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            if (PhotonNetwork.isMasterClient && !GameController.GetInstance().isHostRoom)
            {
                PhotonNetwork.InstantiateSceneObject("GiftScene", transform.position + new Vector3(0, 0.2f, 0), Quaternion.identity, 0, null);
            }
            if (explosion_eff)
            {
                PoolManager.Spawn(explosion_eff, transform.position, transform.rotation);
            }
            gameObject.SetActive(false);
        }
        [PunRPC]
        void PunDespawnBullet(int idBullet)
        {
            // Despawns only the first bullet in GameController's list that Equals2 matches with
            // the id.
            foreach (Bullet item in GameController.GetInstance().listBullet)
            {
                if (item.Equals2(idBullet))
                {
                    PoolManager.Despawn(item.gameObject, 0.01f);
                    break;
                }
            }
        }
        /// <summary>
        /// Applies a synced health value. On the owning client, a hit during the surfaced animation
        /// picks hit state 8 or 9 (Random.Range(8, 10) excludes 10) and its trigger, so remote
        /// clients replay it through stateID.
        /// </summary>
        void OnHealthChange(short value)
        {
            if (photonView.isMine)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("swimsurface"))
                {
                    stateID = (byte)Random.Range(8, 10);
                    if (stateID == 8)
                    {
                        anim.SetTrigger("takedame1");
                    }
                    else
                    {
                        anim.SetTrigger("takedame2");
                    }
                }
            }
            health = value;
            healthSlider.value = health;
            healthNum_txt.text = health + "";
        }

        /// <summary>
        /// Bullet hits subtract locally, then broadcast either the despawn (health below 1) or the
        /// new value. Either way, all clients are told to remove the bullet by id.
        /// </summary>
        public void TakeDamage(Bullet bullet)
        {

            health -= bullet.damage;
            if (health < 1)
            {
                photonView.RPC("PunDespawn", PhotonTargets.All);
            }
            else
            {
                photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
            }
            photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);


        }
        /// <summary>
        /// Flame and laser damage count only on the client that owns the shooting Player, so flames
        /// without a Player owner do not hurt the fish. Health is broadcast first, then the despawn
        /// if it reached zero or below.
        /// </summary>
        public void TakeDamage(FireBullet fireBullet)
        {
            if (fireBullet.owner_Player && fireBullet.owner_Player.photonView.isMine)
            {
                health -= fireBullet.damage;
                photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                if (health <= 0)
                {
                    photonView.RPC("PunDespawn", PhotonTargets.All);
                }
            }
        }
        public void TakeDamage(LazerBullet lazerBullet)
        {
            if (lazerBullet.owner_Player && lazerBullet.owner_Player.photonView.isMine)
            {
                health -= lazerBullet.damage;
                photonView.RPC("ReduceHealth", PhotonTargets.All, this.health);
                if (health <= 0)
                {
                    photonView.RPC("PunDespawn", PhotonTargets.All);
                }
            }
        }
        /// <summary>
        /// Contact damage applies only during an attack, and only on the client that owns the
        /// touched tank. For a player, isAttack is cleared everywhere before TakeFish is called.
        /// </summary>
        void OnTriggerEnter(Collider coll)
        {
            if (isAttack)
            {
                if (coll.tag == "Player")
                {
                    Player player = coll.gameObject.GetComponent<Player>();
                    if (player && player.photonView.isMine)
                    {
                        photonView.RPC("PunChangeState", PhotonTargets.All, false);
                        player.TakeFish(this);
                    }
                }
                else if (coll.tag == "AIPlayer")
                {
                    SmartBot bot = coll.gameObject.GetComponent<SmartBot>();
                    if (bot && bot.photonView.isMine)
                    {
                        bot.TakeFish(this);
                    }
                }
            }
        }
    }
}
