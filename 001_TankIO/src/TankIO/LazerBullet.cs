/*
 * Drives a pooled laser beam that stays attached to the tank that fired it. Every frame it casts a
 * 10-unit ray from the owner's muzzle, draws a LineRenderer to the hit point or 7 units out, and
 * moves one of two impact effects there. The owner is either a Player (owner_Player) or a SmartBot
 * (owner_Player2), and OnCreate sets exactly one of them, sets damage from skill entry 8 and
 * schedules the despawn. Damage comes in timed ticks while the beam stays on one target: the
 * owning client applies it for player beams, the master client for bot beams. Mirror shields
 * bounce the beam once.
 */
using UnityEngine;

namespace TankIO
{
    public class LazerBullet : MonoBehaviour
    {
        /// <summary>
        /// Cached in Start. Point 0 is the muzzle, point 1 is the first hit or the point 7 units
        /// out, and point 2 is used only while the beam is bounced off a mirror shield and the line
        /// has three positions.
        /// </summary>
        private LineRenderer line;
        /// <summary>
        /// Exactly one of owner_Player and owner_Player2 is non-null after either OnCreate overload
        /// runs. Update and every damage branch test which one is set to decide who follows the
        /// muzzle and who has authority to apply damage.
        /// </summary>
        public Player owner_Player;
        public SmartBot owner_Player2;
        /// <summary>
        /// Impact effect prefabs. Index 0 is spawned where the beam ends in empty space (no hit, or
        /// a bounce that hits nothing). Index 1 is spawned at a surface the beam actually hits.
        /// </summary>
        public GameObject[] explosionTouch_obj;
        public int playerId;
        /// <summary>
        /// Live instances of the two explosionTouch_obj prefabs, at the same indexes. Each is
        /// instantiated lazily the first time it is needed and then reused by toggling SetActive,
        /// so at most one is visible at a time. The array must hold at least two slots.
        /// </summary>
        public GameObject[] effTemp;
        /// <summary>
        /// Selects which owner Update follows: false follows owner_Player, true follows
        /// owner_Player2.
        /// </summary>
        public bool isBot;
        public Vector3 start;
        /// <summary>
        /// Seconds the primary beam has spent on its locked target. When it passes timeActivedame
        /// one damage tick is applied and it is reset to 0. Switching to another target also resets
        /// it.
        /// </summary>
        private float timeGetkameDame = 0;
        /// <summary>
        /// Tick accumulator for targets hit by the reflected beam after a mirror-shield bounce,
        /// checked against the same timeActivedame interval.
        /// </summary>
        private float timeGetkameDame2 = 0;
        /// <summary>
        /// Layer mask used by both the primary and the reflected raycast. Colliders outside it are
        /// passed through, as if there were no hit.
        /// </summary>
        public LayerMask activeLayer;
        /// <summary>
        /// Companion beam that is despawned 0.01 s after this one, but only when the owner is a
        /// Player whose photonView is local.
        /// </summary>
        public LazerBullet childTemplazer;
        /// <summary>
        /// Damage per tick. OnCreate overwrites it with skillDamage[lv] cast to short, so 50 only
        /// applies if OnCreate has not run yet.
        /// </summary>
        public short damage = 50;
        private byte lvtemp = 1;
        /// <summary>
        /// Tick interval in seconds. At a steady 60 fps the accumulator passes 0.2 on about the
        /// 13th frame (13 × 0.0167 ≈ 0.217 s), so a beam doing 50 per tick deals roughly 230 damage
        /// a second.
        /// </summary>
        private float timeActivedame = 0.2f;
        /// <summary>
        /// Arms the beam for a human player. lv indexes the skill 8 arrays, so it must be a valid
        /// index into both skillActivationtime and skillDamage. The pool despawn is scheduled
        /// immediately, which sets the beam's lifetime to skillActivationtime[lv] seconds.
        /// </summary>
        public void OnCreate(byte lv, Player player)
        {
            isBot = false;
            owner_Player = player;
            owner_Player2 = null;
            lvtemp = lv;
            PoolManager.Despawn(gameObject, GameSparksManager.Instance.configGame.skillInfomations[8].skillActivationtime[lv]);
            damage = (short)GameSparksManager.Instance.configGame.skillInfomations[8].skillDamage[lv];
        }
        /// <summary>
        /// Arms the beam for a SmartBot. isBot is only ever set to true here, never cleared.
        /// Because Update follows owner_Player2 only while isBot is true, bot beams must pass true
        /// or Update will find owner_Player null and despawn the beam.
        /// </summary>
        public void OnCreate(byte lv, SmartBot player,bool isBot = false)
        {
            if (isBot)
            {
                this.isBot = true;
            }
            owner_Player = null;
            owner_Player2 = player;
            PoolManager.Despawn(gameObject, GameSparksManager.Instance.configGame.skillInfomations[8].skillActivationtime[lv]);
            damage = (short)GameSparksManager.Instance.configGame.skillInfomations[8].skillDamage[lv];
        }
        /// <summary>
        /// Asks GameController to run the laser skill UI for skillActivationtime[lv] seconds with
        /// skill index 8, matching the lifetime OnCreate schedules.
        /// </summary>
        public void StartSkillUI(byte lv)
        {
            GameController.GetInstance().CallLazeFireUI(GameSparksManager.Instance.configGame.skillInfomations[8].skillActivationtime[lv], 8);
        }
        /// <summary>
        /// Clears the owner's isUsingLazer flag and removes both impact effects. For a Player
        /// owner, the local player's flag and the child beam are touched only when the owner's
        /// photonView is local, so remote copies of the beam leave the local player alone.
        /// </summary>
        private void OnDespawn()
        {
            if (owner_Player != null)
            {
                if (owner_Player.photonView.isMine)
                {
                    if (childTemplazer != null)
                    {
                        PoolManager.Despawn(childTemplazer.gameObject, 0.01f);
                    }
                    GameController.GetInstance().localPlayer.isUsingLazer = false;
                }
            }
            else if(owner_Player2 != null)
            {
                owner_Player2.isUsingLazer = false;
            }
            // The effects are destroyed, not returned to the pool. Their slots stay null
            // afterward, so DrawLine instantiates fresh ones the next time this pooled beam is
            // used.
            if(effTemp[0] != null)
            {
                Destroy(effTemp[0]);
            }
            if (effTemp[1] != null)
            {
                Destroy(effTemp[1]);
            }
        }
        void Start()
        {
            line = GetComponent<LineRenderer>();
        }
        /// <summary>
        /// Scratch state reused across frames. ray2 and hit2 hold the bounced ray and its hit, and
        /// inDirection holds the second reflection.
        /// </summary>
        int nPoints;
        Vector3 inDirection;
        Ray ray2;
        RaycastHit hit2;
        /// <summary>
        /// Player id the primary beam is locked onto; -1 means no lock yet. Damage only accumulates
        /// while each frame's hit has this id. tempKameTouchid2 plays the same role for the
        /// reflected beam.
        /// </summary>
        int tempKameTouchid = -1;
        int tempKameTouchid2 = -1;
        /// <summary>
        /// Re-aims the beam every frame from child 1 of the owner's shotPos, so it tracks the
        /// turret as it moves. If the owner object is inactive the beam despawns at once; if the
        /// owner reference is null it despawns after 0.01 s.
        /// </summary>
        private void Update()
        {
            if (!isBot)
            {
                if (owner_Player != null)
                {
                    DrawLine(owner_Player.shotPos.GetChild(1).transform.position, owner_Player.shotPos.GetChild(1).transform.forward);
                    if (!owner_Player.gameObject.activeSelf)
                    {
                        PoolManager.Despawn(gameObject, 0.0f);
                    }
                }
                else
                {
                    PoolManager.Despawn(gameObject, 0.01f);
                }
            }
            else
            {
                if(owner_Player2 != null)
                {
                    DrawLine(owner_Player2.shotPos.GetChild(1).transform.position, owner_Player2.shotPos.GetChild(1).transform.forward);
                    if (!owner_Player2.gameObject.activeSelf)
                    {
                        PoolManager.Despawn(gameObject, 0.0f);
                    }
                }
                else
                {
                    PoolManager.Despawn(gameObject, 0.01f);
                }
            }
        }
        /// <summary>
        /// The second argument is used as the ray's direction, not as an end point. The line's far
        /// end comes from the raycast result, or from 7 units along the ray when nothing within 10
        /// units on activeLayer is hit.
        /// </summary>
        void DrawLine(Vector3 start, Vector3 end)
        {
            Ray r = new Ray(start, end);
            line.SetPosition(0, r.origin);
            RaycastHit hit;
            if (Physics.Raycast(r, out hit, 10f, activeLayer))
            {
                line.SetPosition(1, hit.point);
                // On the frame the hit effect is first created it stays where Instantiate put it.
                // From the next frame on it is repositioned to the hit point, and the miss effect
                // is hidden.
                if (effTemp[1] == null)
                {
                    effTemp[1] = Instantiate(explosionTouch_obj[1]);
                }
                else
                {
                    if (effTemp[0] != null && effTemp[0].activeSelf)
                    {
                        effTemp[0].SetActive(false);
                    }
                    if (!effTemp[1].activeSelf)
                    {
                        effTemp[1].SetActive(true);
                    }
                    effTemp[1].transform.position = hit.point;
                }
                GameObject hitObject = hit.collider.gameObject;
                // Dispatches on the hit collider's tag. Player and AIPlayer targets get the target
                // lock, mirror-shield bounce and networked damage. frog and fish targets get local
                // TakeDamage ticks with no lock. Any other tag only draws the line.
                if (hitObject.tag == "Player")
                {
                    Player playerPlayer = hitObject.transform.GetComponent<Player>();
                    // A beam touching its own tank does nothing this frame: no damage and no timer
                    // advance. The line is still drawn to that point.
                    if (owner_Player != null)
                    {
                        if (owner_Player.playerId == playerPlayer.playerId)
                        {
                            return;
                        }
                    }
                    else if(owner_Player2 != null)
                    {
                        if (owner_Player2.playerId == playerPlayer.playerId)
                        {
                            return;
                        }
                    }
                    // Target lock. Suppose the beam first touches id 3: the lock becomes 3 and
                    // time accumulates. If it then sweeps onto id 5, the else branch resets the
                    // timer and locks 5, so damage on 5 starts counting from zero on the following
                    // frame.
                    if (tempKameTouchid == -1)
                    {
                        tempKameTouchid = playerPlayer.playerId;
                    }
                    if (tempKameTouchid == playerPlayer.playerId)
                    {
                        // A Player with isCallMirShield takes no damage. Instead the beam is
                        // reflected about the surface normal and cast again for 10 units, and the
                        // line grows to three points to show the bounce.
                        if (playerPlayer.isCallMirShield)
                        {
                            if (line.numPositions == 2)
                            {
                                line.numPositions = 3;
                            }
                            ray2 = new Ray(hit.point, Vector3.Reflect(r.direction, hit.normal));
                            if (Physics.Raycast(ray2.origin, ray2.direction, out hit2, 10f, activeLayer))
                            {
                                inDirection = Vector3.Reflect(ray2.direction, hit2.normal);
                                ray2 = new Ray(hit2.point, inDirection);
                                if (hit2.transform.tag == "Player")
                                {
                                    Player playerPlayer2 = hit2.transform.GetComponent<Player>();
                                    // The bounced beam skips its owner only when the owner is a
                                    // Player. It returns before point 2 is updated, so the line
                                    // keeps last frame's bounce end.
                                    if (owner_Player != null && owner_Player.playerId == playerPlayer2.playerId)
                                    {
                                        return;
                                    }
                                    if (tempKameTouchid2 == -1)
                                    {
                                        tempKameTouchid2 = playerPlayer2.playerId;
                                    }
                                    if (tempKameTouchid2 == playerPlayer2.playerId)
                                    {
                                        // Bounced-beam targets that are themselves shielded or
                                        // showing spawnEff take no damage. The early return leaves
                                        // line point 2 and the effects where they were on the
                                        // previous frame.
                                        if (playerPlayer2.isCallMirShield)
                                        {
                                            return;
                                        }
                                        if (playerPlayer2.tankeff_cs.spawnEff.activeSelf)
                                        {
                                            return;
                                        }
                                        // Damage authority for a Player-owned beam. Only the
                                        // client whose photonView is local lowers the target's
                                        // health, then broadcasts the new value with ReduceHealth.
                                        // When health reaches 0 or below it also sends
                                        // PunChangePlayerKilled carrying the owner's id as a
                                        // short.
                                        timeGetkameDame += Time.deltaTime;
                                        if (timeGetkameDame > timeActivedame)
                                        {
                                            timeGetkameDame = 0;
                                            if (owner_Player != null)
                                            {
                                                if (owner_Player.photonView.isMine)
                                                {
                                                    {
                                                        playerPlayer2.currentHealth -= damage;
                                                        playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.currentHealth);
                                                        if (playerPlayer2.currentHealth <= 0)
                                                        {
                                                            playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player.playerId);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (owner_Player2 != null)
                                            {
                                                timeGetkameDame = 0;
                                                // Damage authority for a bot-owned beam: only the
                                                // master client applies the hit and sends the RPCs,
                                                // so each tick is counted once across the room.
                                                if (PhotonNetwork.isMasterClient)
                                                {
                                                    playerPlayer2.currentHealth -= damage;
                                                    playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.currentHealth);
                                                    if (playerPlayer2.currentHealth <= 0)
                                                    {
                                                        playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player2.playerId);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        timeGetkameDame2 = 0;
                                        tempKameTouchid2 = hit2.transform.GetComponent<Player>().playerId;
                                    }
                                }
                                else if (hit2.transform.tag == "AIPlayer")
                                {
                                    SmartBot playerPlayer2 = hit2.transform.GetComponent<SmartBot>();
                                    if (tempKameTouchid2 == -1)
                                    {
                                        tempKameTouchid2 = playerPlayer2.playerId;
                                    }
                                    if (tempKameTouchid2 == playerPlayer2.playerId)
                                    {
                                        // SmartBot targets signal a mirror shield through an
                                        // active tankeff_cs.mirrorShieldObj, while Player targets
                                        // use isCallMirShield. SmartBot health is read from health
                                        // instead of currentHealth.
                                        if (playerPlayer2.tankeff_cs.mirrorShieldObj.activeSelf)
                                        {
                                            return;
                                        }
                                        if (playerPlayer2.tankeff_cs.spawnEff.activeSelf)
                                        {
                                            return;
                                        }
                                        timeGetkameDame2 += Time.deltaTime;
                                        if (timeGetkameDame2 > timeActivedame)
                                        {
                                            timeGetkameDame2 = 0;
                                            if (owner_Player != null)
                                            {
                                                if (owner_Player.photonView.isMine)
                                                {
                                                    {
                                                        playerPlayer2.health -= damage;
                                                        playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.health);
                                                        if (playerPlayer2.health <= 0)
                                                        {
                                                            playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player.playerId);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (owner_Player2 != null)
                                            {
                                                timeGetkameDame = 0;
                                                if (PhotonNetwork.isMasterClient)
                                                {
                                                    playerPlayer2.health -= damage;
                                                    playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.health);
                                                    if (playerPlayer2.health <= 0)
                                                    {
                                                        playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player2.playerId);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        timeGetkameDame2 = 0;
                                        tempKameTouchid2 = hit2.transform.GetComponent<SmartBot>().playerId;
                                    }
                                }
                                // The bounce hit something within 10 units, so point 2 ends there
                                // and the hit effect moves to it.
                                line.SetPosition(2, hit2.point);
                                if (effTemp[1] == null)
                                {
                                    effTemp[1] = Instantiate(explosionTouch_obj[1]);
                                }
                                else
                                {
                                    if (effTemp[0] != null && effTemp[0].activeSelf)
                                    {
                                        effTemp[0].SetActive(false);
                                    }
                                    if (!effTemp[1].activeSelf)
                                    {
                                        effTemp[1].SetActive(true);
                                    }
                                    effTemp[1].transform.position = hit2.point;
                                }
                            }
                            else
                            {
                                // The bounce hit nothing, so point 2 and the miss effect are
                                // placed 7 units along the first reflected ray. ray2 was not
                                // reassigned on this path.
                                if (effTemp[0] == null)
                                {
                                    effTemp[0] = Instantiate(explosionTouch_obj[0]);
                                }
                                else
                                {
                                    if (effTemp[1] != null && effTemp[1].activeSelf)
                                    {
                                        effTemp[1].SetActive(false);
                                    }
                                    if (!effTemp[0].activeSelf)
                                    {
                                        effTemp[0].SetActive(true);
                                    }
                                    effTemp[0].transform.position = ray2.GetPoint(7);
                                }
                                line.SetPosition(2, ray2.GetPoint(7));
                            }
                            // Ends the frame for a shielded target so the direct-damage block
                            // below is skipped.
                            return;
                        }

                        //Nếu player hit là player
                        {
                            // No damage while the target's spawnEff object is active. The return
                            // also leaves the timer unchanged, so ticking resumes from the same
                            // value once spawnEff turns off.
                            if (playerPlayer.tankeff_cs.spawnEff.activeSelf)
                            {
                                return;
                            }
                            timeGetkameDame += Time.deltaTime;
                            if (timeGetkameDame > timeActivedame)
                            {
                                if (owner_Player != null)
                                {
                                    timeGetkameDame = 0;
                                    if (owner_Player.photonView.isMine)
                                    {
                                        // Logs the target's name and health before the hit is
                                        // applied.
                                        Debug.Log(playerPlayer.myName + playerPlayer.currentHealth);
                                        playerPlayer.currentHealth -= damage;
                                        playerPlayer.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer.currentHealth);
                                        if (playerPlayer.currentHealth <= 0)
                                        {
                                            playerPlayer.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player.playerId);
                                        }
                                    }
                                }
                                else if(owner_Player2 != null)
                                {
                                    timeGetkameDame = 0;
                                    if (PhotonNetwork.isMasterClient)
                                    {
                                        playerPlayer.currentHealth -= damage;
                                        playerPlayer.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer.currentHealth);
                                        if (playerPlayer.currentHealth <= 0)
                                        {
                                            playerPlayer.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player2.playerId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The beam moved onto a different Player. The timer is reset and the lock
                        // switches to the new id, so no partial time carries over between targets.
                        timeGetkameDame = 0;
                        tempKameTouchid = hitObject.transform.GetComponent<Player>().playerId;
                    }
                }
                else if(hitObject.tag == "AIPlayer")
                {
                    // Same flow as the Player branch, but for a SmartBot target: it uses the same
                    // lock and timers, and reads health instead of currentHealth.
                    SmartBot playerPlayer = hitObject.transform.GetComponent<SmartBot>();
                    if (tempKameTouchid == -1)
                    {
                        tempKameTouchid = playerPlayer.playerId;
                    }
                    if (tempKameTouchid == playerPlayer.playerId)
                    {
                        // Shielded bot: the beam bounces and the bot itself takes no damage. The
                        // bounce handling matches the Player-shield case above.
                        if (playerPlayer.tankeff_cs.mirrorShieldObj.activeSelf)
                        {
                            if (line.numPositions == 2)
                            {
                                line.numPositions = 3;
                            }
                            ray2 = new Ray(hit.point, Vector3.Reflect(r.direction, hit.normal));
                            if (Physics.Raycast(ray2.origin, ray2.direction, out hit2, 10f, activeLayer))
                            {
                                inDirection = Vector3.Reflect(ray2.direction, hit2.normal);
                                ray2 = new Ray(hit2.point, inDirection);
                                if (hit2.transform.tag == "Player")
                                {
                                    Player playerPlayer2 = hit2.transform.GetComponent<Player>();
                                    if (owner_Player != null && owner_Player.playerId == playerPlayer2.playerId)
                                    {
                                        return;
                                    }
                                    if (tempKameTouchid2 == -1)
                                    {
                                        tempKameTouchid2 = playerPlayer2.playerId;
                                    }
                                    if (tempKameTouchid2 == playerPlayer2.playerId)
                                    {
                                        if (playerPlayer2.isCallMirShield)
                                        {
                                            return;
                                        }
                                        if (playerPlayer2.tankeff_cs.spawnEff.activeSelf)
                                        {
                                            return;
                                        }
                                        timeGetkameDame += Time.deltaTime;
                                        if (timeGetkameDame > timeActivedame)
                                        {
                                            timeGetkameDame = 0;
                                            if (owner_Player != null)
                                            {
                                                if (owner_Player.photonView.isMine)
                                                {
                                                    playerPlayer2.currentHealth -= damage;
                                                    playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.currentHealth);
                                                    if (playerPlayer2.currentHealth <= 0)
                                                    {
                                                        playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player.playerId);
                                                    }
                                                }
                                            }
                                            else if (owner_Player2 != null)
                                            {
                                                if (PhotonNetwork.isMasterClient)
                                                {
                                                    playerPlayer2.currentHealth -= damage;
                                                    playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.currentHealth);
                                                    if (playerPlayer2.currentHealth <= 0)
                                                    {
                                                        playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player2.playerId);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        timeGetkameDame2 = 0;
                                        tempKameTouchid2 = hit2.transform.GetComponent<Player>().playerId;
                                    }
                                }
                                else if (hit2.transform.tag == "AIPlayer")
                                {
                                    SmartBot playerPlayer2 = hit2.transform.GetComponent<SmartBot>();
                                    if (tempKameTouchid2 == -1)
                                    {
                                        tempKameTouchid2 = playerPlayer2.playerId;
                                    }
                                    if (tempKameTouchid2 == playerPlayer2.playerId)
                                    {
                                        if (playerPlayer2.tankeff_cs.mirrorShieldObj.activeSelf)
                                        {
                                            return;
                                        }
                                        if (playerPlayer2.tankeff_cs.spawnEff.activeSelf)
                                        {
                                            return;
                                        }
                                        timeGetkameDame2 += Time.deltaTime;
                                        if (timeGetkameDame2 > timeActivedame)
                                        {
                                            timeGetkameDame2 = 0;
                                            if (owner_Player != null)
                                            {
                                                if (owner_Player.photonView.isMine)
                                                {
                                                    {
                                                        playerPlayer2.health -= damage;
                                                        playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.health);
                                                        if (playerPlayer2.health <= 0)
                                                        {
                                                            playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player.playerId);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (owner_Player2 != null)
                                            {
                                                timeGetkameDame = 0;
                                                if (PhotonNetwork.isMasterClient)
                                                {
                                                    playerPlayer2.health -= damage;
                                                    playerPlayer2.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer2.health);
                                                    if (playerPlayer2.health <= 0)
                                                    {
                                                        playerPlayer2.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player2.playerId);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        timeGetkameDame2 = 0;
                                        tempKameTouchid2 = hit2.transform.GetComponent<SmartBot>().playerId;
                                    }
                                }
                                line.SetPosition(2, hit2.point);
                                if (effTemp[1] == null)
                                {
                                    effTemp[1] = Instantiate(explosionTouch_obj[1]);
                                }
                                else
                                {
                                    if (effTemp[0] != null && effTemp[0].activeSelf)
                                    {
                                        effTemp[0].SetActive(false);
                                    }
                                    if (!effTemp[1].activeSelf)
                                    {
                                        effTemp[1].SetActive(true);
                                    }
                                    effTemp[1].transform.position = hit2.point;
                                }
                            }
                            else
                            {
                                if (effTemp[0] == null)
                                {
                                    effTemp[0] = Instantiate(explosionTouch_obj[0]);
                                }
                                else
                                {
                                    if (effTemp[1] != null && effTemp[1].activeSelf)
                                    {
                                        effTemp[1].SetActive(false);
                                    }
                                    if (!effTemp[0].activeSelf)
                                    {
                                        effTemp[0].SetActive(true);
                                    }
                                    effTemp[0].transform.position = ray2.GetPoint(7);
                                }
                                line.SetPosition(2, ray2.GetPoint(7));
                            }
                            // Stops here so the shielded bot is not also hit by the direct-damage
                            // block.
                            return;
                        }
                        {
                            // Direct hit on an unshielded bot that is not showing spawnEff: one
                            // tick per timeActivedame, applied by the owning client or the master
                            // client as above.
                            if (playerPlayer.tankeff_cs.spawnEff.activeSelf)
                            {
                                return;
                            }
                            timeGetkameDame += Time.deltaTime;
                            if (timeGetkameDame > timeActivedame)
                            {
                                timeGetkameDame = 0;
                                if (owner_Player != null)
                                {
                                    if (owner_Player.photonView.isMine)
                                    {
                                        playerPlayer.health -= damage;
                                        playerPlayer.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer.health);
                                        if (playerPlayer.health <= 0)
                                        {
                                            playerPlayer.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player.playerId);
                                        }
                                    }
                                }
                                else if(owner_Player2 != null)
                                {
                                    timeGetkameDame = 0;
                                    if (PhotonNetwork.isMasterClient)
                                    {
                                        playerPlayer.health -= damage;
                                        playerPlayer.photonView.RPC("ReduceHealth", PhotonTargets.All, playerPlayer.health);
                                        if (playerPlayer.health <= 0)
                                        {
                                            playerPlayer.photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)owner_Player2.playerId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The beam moved onto a different bot, so the timer resets and the lock
                        // follows the new id.
                        timeGetkameDame = 0;
                        tempKameTouchid = hitObject.transform.GetComponent<SmartBot>().playerId;
                    }
                }
                else if(hitObject.tag == "frog")
                {
                    // Frogs are damaged locally through TakeDamage with this beam passed in, with
                    // no network RPC and no target lock. The timer advances before the component
                    // check, so it keeps running even when neither frog component is found.
                    FrogControl frog = hitObject.GetComponent<FrogControl>();
                    timeGetkameDame += Time.deltaTime;

                    if (frog)
                    {
                        if (timeGetkameDame > timeActivedame)
                        {
                            timeGetkameDame = 0;
                            frog.TakeDamage(this);

                        }
                    }
                    else
                    {
                        FrogChildControl childFrog = hitObject.GetComponent<FrogChildControl>();
                        // Falls back to FrogChildControl when the hit object has no FrogControl,
                        // using the same tick timer.
                        if (childFrog && timeGetkameDame > timeActivedame)
                        {
                            timeGetkameDame = 0;
                            childFrog.TakeDamage(this);
                        }
                    }
                }
                else if (hitObject.tag == "fish")
                {
                    FishController fish = hitObject.GetComponent<FishController>();
                    // The timer advances before the isAttack check. So time spent on a fish that
                    // is not attacking still builds up, and the first tick can land on the first
                    // frame the fish turns to attack.
                    timeGetkameDame += Time.deltaTime;

                    if (fish)
                    {
                        if (!fish.isAttack)
                        {
                            return;
                        }
                        if (timeGetkameDame > timeActivedame)
                        {
                            timeGetkameDame = 0;
                            fish.TakeDamage(this);
                        }
                    }
                }
            }
            //Nếu không chạm Player
            else
            {
                // Nothing was hit within 10 units. The line drops back to two points, the hit
                // effect is hidden, and the miss effect and the line end are placed 7 units along
                // the beam.
                if (line.numPositions == 3)
                {
                    line.numPositions = 2;
                }
                if (effTemp[0] == null)
                {
                    effTemp[0] = Instantiate(explosionTouch_obj[0]);
                }
                else
                {
                    if (effTemp[1] != null && effTemp[1].activeSelf)
                    {
                        effTemp[1].SetActive(false);
                    }
                    if (!effTemp[0].activeSelf)
                    {
                        effTemp[0].SetActive(true);
                    }
                    effTemp[0].transform.position = r.GetPoint(7);
                }
                line.SetPosition(1, r.GetPoint(7));
            }
        }
    }
}
