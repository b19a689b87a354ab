/*
 * A pooled flamethrower effect that follows its owner's turret and deals damage over time through
 * particle collisions. It is owned by either a Player or a SmartBot. OnCreate sets the owner,
 * reads the level's damage and lifetime from the fireThrower skill config, and queues its own
 * despawn after that lifetime. Each frame, Update lines it up with the owner's second shot-point
 * child and despawns it at once if the owner is gone or inactive; OnDespawn then clears the
 * owner's isUsingFire flag. OnParticleCollision adds up contact time per target and, past a
 * threshold, applies damage on the owning client (or the master client for bot owners) and
 * broadcasts it by RPC.
 */
using UnityEngine;

namespace TankIO
{
    public class FireBullet : MonoBehaviour {

        /// <summary>
        /// Id of the shooter; a Player with this id is ignored by the flame. Only the bot branch of
        /// OnParticleCollision assigns it.
        /// </summary>
        public int playerId;
        public short damage = 40;
        public GameObject effExposion;
        public GameObject rangeExplo_obj;
        /// <summary>
        /// Seconds of contact needed between damage ticks against Players, frogs and fish; bots use
        /// a fixed 0.3 instead.
        /// </summary>
        private float timeActivedame = 0.2f;
        public Player owner_Player;
        public SmartBot owner_Player2;
        /// <summary>
        /// Id of the tank currently being burned, or -1 before any contact. Touching a different
        /// tank resets the timer and switches to it, so only one tank takes damage at a time.
        /// </summary>
        private int tempKameTouchid = -1;
        public bool isBot;
        /// <summary>
        /// Contact time built from Time.deltaTime on each collision callback; it is reset when a
        /// tick fires or the target changes, and frogs and fish share it.
        /// </summary>
        private float timeGetkameDame;

        /// <summary>
        /// Player-owned setup. lv indexes the per-level activation time and damage arrays of the
        /// fireThrower skill, so it must be within their length. The despawn is queued right away
        /// with the activation time as its delay.
        /// </summary>
        public void OnCreate (byte lv, Player player) {
            // Cleared so that Update follows the Player branch.
            isBot = false;
            this.owner_Player = player;
            PoolManager.Despawn (this.gameObject, GameSparksManager.Instance.configGame.skillInfomations[allSkill.fireThrower].skillActivationtime[lv]);
            this.damage = (short) GameSparksManager.Instance.configGame.skillInfomations[allSkill.fireThrower].skillDamage[lv];
        }
        /// <summary>
        /// Bot-owned setup. owner_Player is set to null so that OnDespawn and the damage code take
        /// the SmartBot branch; isBot is set only when the flag is passed.
        /// </summary>
        public void OnCreate (byte lv, SmartBot player, bool isBot = false) {
            Debug.Log ("active:" + GameSparksManager.Instance.configGame.skillInfomations[5].skillActivationtime[lv]);
            if (isBot) {
                this.isBot = true;
            }
            this.owner_Player = null;
            this.owner_Player2 = player;
            PoolManager.Despawn (this.gameObject, GameSparksManager.Instance.configGame.skillInfomations[allSkill.fireThrower].skillActivationtime[lv]);
            this.damage = (short) GameSparksManager.Instance.configGame.skillInfomations[allSkill.fireThrower].skillDamage[lv];
        }
        /// <summary>
        /// Starts the skill's UI timer with the same per-level activation time used as the despawn
        /// delay.
        /// </summary>
        public void StartSkillUI (byte lv) {
            GameController.GetInstance ().CallLazeFireUI (GameSparksManager.Instance.configGame.skillInfomations[allSkill.fireThrower].skillActivationtime[lv], allSkill.fireThrower);
        }
        /// <summary>
        /// For a Player owner, only the local player's flag is cleared, and it is taken from
        /// GameController rather than from the owner.
        /// </summary>
        void OnDespawn () {
            if (this.owner_Player != null) {
                if (owner_Player.photonView.isMine) {
                    GameController.GetInstance ().localPlayer.isUsingFire = false;
                }
            } else if (this.owner_Player2 != null) {
                this.owner_Player2.isUsingFire = false;
            }

        }

        // Update is called once per frame
        void Update () {
            // The bot flame sits one full forward unit ahead of the muzzle child; the Player flame
            // sits 0.2 units ahead.
            if (isBot) {
                if (this.owner_Player2 != null) {
                    this.transform.rotation = owner_Player2.turret.rotation;
                    this.transform.position = owner_Player2.shotPos.GetChild (1).transform.position + owner_Player2.shotPos.GetChild (1).transform.forward;
                    // An inactive owner makes the flame despawn within 0.001 seconds.
                    if (!owner_Player2.gameObject.activeSelf) {
                        PoolManager.Despawn (this.gameObject, 0.001f);
                    }
                } else {
                    PoolManager.Despawn (this.gameObject, 0.001f);
                }
            } else {
                if (this.owner_Player != null) {
                    this.transform.rotation = owner_Player.turret.rotation;
                    this.transform.position = owner_Player.shotPos.GetChild (1).transform.position + owner_Player.shotPos.GetChild (1).transform.forward * 0.2f;
                    if (!owner_Player.gameObject.activeSelf) {
                        PoolManager.Despawn (this.gameObject, 0.001f);
                    }
                } else {
                    PoolManager.Despawn (this.gameObject, 0.001f);
                }
            }

        }

        /// <summary>
        /// Damage for each target type waits on contact time. Each particle collision callback adds
        /// Time.deltaTime, and when the total passes the threshold the timer resets and one tick of
        /// damage is applied.
        /// </summary>
        void OnParticleCollision (GameObject other) {
            if (other.tag == "Player") {
                Player hitPlayer = other.transform.GetComponent<Player> ();
                if (this.playerId == hitPlayer.playerId) {
                    return;
                }
                // The first tank touched becomes the locked target.
                if (tempKameTouchid == -1) {
                    tempKameTouchid = hitPlayer.playerId;
                }
                if (tempKameTouchid == hitPlayer.playerId) {
                    // An active mirror shield or spawn protection blocks the hit, and the timer
                    // does not advance.
                    if (hitPlayer.tankeff_cs.mirrorShieldObj.activeSelf) {
                        return;
                    }
                    if (hitPlayer.tankeff_cs.spawnEff.activeSelf) {
                        return;
                    }

                    // For example, at 0.016 s per callback the total passes 0.2 on the 13th
                    // contact (13 × 0.016 = 0.208).
                    timeGetkameDame += Time.deltaTime;
                    if (timeGetkameDame > timeActivedame) {
                        if (this.owner_Player != null) {
                            // Player-owned flame: only the owner's client subtracts the damage
                            // from the hit tank's health and sends the new value to all clients
                            // with ReduceHealth. Health at zero or below also sends
                            // PunChangePlayerKilled with the shooter's id.
                            if (this.owner_Player.photonView.isMine) {
                                timeGetkameDame = 0;
                                if (this.owner_Player.photonView.isMine) {
                                    hitPlayer.currentHealth -= damage;
                                    hitPlayer.photonView.RPC ("ReduceHealth", PhotonTargets.All, hitPlayer.currentHealth);
                                    if (hitPlayer.currentHealth <= 0) {
                                        hitPlayer.photonView.RPC ("PunChangePlayerKilled", PhotonTargets.All, (short) this.owner_Player.playerId);
                                    }
                                }
                            }
                        } else if (this.owner_Player2 != null) {
                            timeGetkameDame = 0;
                            // Bot-owned flame: the timer resets on every client, but only the
                            // master client applies the damage.
                            if (PhotonNetwork.isMasterClient) {
                                hitPlayer.currentHealth -= damage;
                                hitPlayer.photonView.RPC ("ReduceHealth", PhotonTargets.All, hitPlayer.currentHealth);
                                if (hitPlayer.currentHealth <= 0) {
                                    hitPlayer.photonView.RPC ("PunChangePlayerKilled", PhotonTargets.All, (short) this.owner_Player2.playerId);
                                }
                            }
                        }
                    }
                } else {
                    // A different tank made contact, so the timer restarts and the flame locks
                    // onto that tank; no damage is dealt on this callback.
                    timeGetkameDame = 0;
                    tempKameTouchid = other.transform.GetComponent<Player> ().playerId;
                }

            } else if (other.tag == "AIPlayer") {
                SmartBot hitBot = other.transform.GetComponent<SmartBot> ();
                if (tempKameTouchid == -1) {
                    tempKameTouchid = hitBot.playerId;
                }
                if (tempKameTouchid == hitBot.playerId) {
                    // While the bot's mirror shield is up, no damage is dealt. If the particle
                    // collision module already has interior collisions enabled, this flame's
                    // playerId becomes the bot's id.
                    if (hitBot.tankeff_cs.mirrorShieldObj.activeSelf) {
                        var collision = this.GetComponent<ParticleSystem> ().collision;
                        if (collision.enableInteriorCollisions) {
                            var collisionToSet = this.GetComponent<ParticleSystem> ().collision;
                            collisionToSet.enableInteriorCollisions = true;
                            this.playerId = hitBot.playerId;
                        }
                        return;
                    }
                    if (hitBot.tankeff_cs.spawnEff.activeSelf) {
                        return;
                    }
                    timeGetkameDame += Time.deltaTime;
                    // Bots use a fixed 0.3-second threshold rather than timeActivedame.
                    if (timeGetkameDame > 0.3) {
                        timeGetkameDame = 0;
                        if (this.owner_Player != null) {
                            if (this.owner_Player.photonView.isMine) {
                                hitBot.health -= damage;
                                hitBot.photonView.RPC ("ReduceHealth", PhotonTargets.All, hitBot.health);
                                if (hitBot.health <= 0) {
                                    hitBot.photonView.RPC ("PunChangePlayerKilled", PhotonTargets.All, (short) this.owner_Player.playerId);
                                }
                            }
                        } else if (this.owner_Player2 != null) {
                            timeGetkameDame = 0;
                            if (PhotonNetwork.isMasterClient) {
                                hitBot.health -= damage;
                                hitBot.photonView.RPC ("ReduceHealth", PhotonTargets.All, hitBot.health);
                                if (hitBot.health <= 0) {
                                    hitBot.photonView.RPC ("PunChangePlayerKilled", PhotonTargets.All, (short) this.owner_Player2.playerId);
                                }
                            }
                        }
                    }
                } else {
                    // Switching to a new bot first sets playerId back to the owner's id, then
                    // locks onto that bot.
                    if (this.owner_Player != null) {
                        this.playerId = owner_Player.playerId;
                    } else {
                        this.playerId = owner_Player2.playerId;
                    }
                    timeGetkameDame = 0;
                    tempKameTouchid = other.transform.GetComponent<SmartBot> ().playerId;
                }

            } else if (other.tag == "frog") {
                // A frog hit is either a FrogControl itself or a part whose parent holds
                // FrogChildControl; either way the FireBullet itself is passed to TakeDamage.
                if (other.GetComponent<FrogControl> () != null) {
                    FrogControl frog = other.GetComponent<FrogControl> ();
                    // Frogs and fish skip the target lock and share the same contact timer.
                    timeGetkameDame += Time.deltaTime;
                    if (frog && timeGetkameDame > timeActivedame) {
                        timeGetkameDame = 0;
                        frog.TakeDamage (this);
                    }
                } else {
                    FrogChildControl frogChild = other.transform.parent.GetComponent<FrogChildControl> ();
                    timeGetkameDame += Time.deltaTime;
                    if (frogChild && timeGetkameDame > timeActivedame) {
                        timeGetkameDame = 0;
                        frogChild.TakeDamage (this);
                    }

                }

            } else if (other.tag == "fish") {

                FishController fish = other.GetComponent<FishController> ();
                timeGetkameDame += Time.deltaTime;
                if (fish) {
                    // A fish only takes flame damage while its isAttack flag is set, yet the timer
                    // above has already advanced.
                    if (!fish.isAttack)
                        return;
                    if (timeGetkameDame > timeActivedame) {
                        timeGetkameDame = 0;
                        fish.TakeDamage (this);
                    }

                }
            }
        }
    }
}
