/*
 * Runs one tank in a Photon multiplayer match. On the owning client (photonView.isMine) it reads
 * the touch sticks, moves the Rigidbody, fires through RPCs and tracks XP and levels. On other
 * clients it smooths the tank toward the position and rotations received in OnPhotonSerializeView.
 * Setup runs in three steps: Awake builds the HUD and effect prefabs, OnPhotonInstantiate reads
 * level, avatar, skin ID and promotions, and Start derives stats from that skin ID and hooks the
 * controls. Health, shots, deaths, respawns and shields change through RPCs sent to
 * PhotonTargets.All, usually after the owner has worked out the new value. Level changes go
 * through the owner's "lv" custom property, and assigning TankLV recomputes stats.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace TankIO
{
    /// <summary>
    /// Inherits photonView from Photon.MonoBehaviour; almost every method branches on
    /// photonView.isMine to split owner-only work from what every copy of the tank does.
    /// </summary>
    public class Player : Photon.MonoBehaviour
    {
        #region PublicVar
        public MainTankType.ChildTankType childTankTypeForThisPlayer;
        public MainTankType.ChildTankType.TankSkin tankSkinForThisPlayer;
        [HideInInspector]
        public List<MeshRenderer> meshRenderer = new List<MeshRenderer>();
        /// <summary>
        /// Start overwrites this from startHp plus the account-level HP bonus. It is a short
        /// because ReduceHealth and the other health RPCs carry shorts.
        /// </summary>
        public short currentHealth = 10;
        /// <summary>
        /// StartTouchSkill1/2/3 set exactly one of these three flags. OnEndTouchSkill and Shoot2
        /// read them to pick the Selected_Skill_eff slot to clear: skill 1 uses slot 0, skill 2
        /// uses slot 1 and skill 3 uses slot 2.
        /// </summary>
        public bool isPressSkill2 = false;
        public bool isPressSkill3 = false;
        public bool isPressSkill1 = false;
        private bool isPressSkillv5 = false;
        /// <summary>
        /// While true, Shoot2 fires the selected skill instead of a normal bullet, and ReLoadBullet
        /// leaves the bullet counter text alone.
        /// </summary>
        public bool isActiveSkill;
        /// <summary>
        /// Move multiplies this by speedGift and slowSpeed each frame, so the effective speed is
        /// the product of all three.
        /// </summary>
        public float currentMoveSpeed = 2.5f;
        /// <summary>
        /// Move uses this as a multiplier. A value of exactly 0 makes Shoot2 return at once, so no
        /// shot or skill can fire. ResetPosition puts it back to 1.
        /// </summary>
        public float slowSpeed = 1;
        [HideInInspector]
        public float turretRotation;

        /// <summary>
        /// Shoot decrements this, and reaching 0 starts ReLoadBullet. Shoot2 treats any value above
        /// 50 as tampering.
        /// </summary>
        public int bulletNum = 3;
        /// <summary>
        /// Gap that skill fires must respect; each skill press and each delayed skill fire push
        /// nextskillfire this far into the future.
        /// </summary>
        public float delaySkillTime = 0.5f;
        /// <summary>
        /// Start overwrites this from the tank type. ReLoadBullet halves the copy it uses while
        /// isActiveSuperInterVal is set, so 1 s becomes 0.5 s.
        /// </summary>
        public float reloadBulletTime = 1;

        /// <summary>
        /// Picks the shot RPC by name ("CmdShoot" + countOfTurret). Only the values 1, 2 and 3 have
        /// handlers here.
        /// </summary>
        public byte countOfTurret;
        /// <summary>
        /// Filled in OnPhotonInstantiate by splitting the fourth instantiation value on '|'.
        /// ShowIcon indexes it by the received id.
        /// </summary>
        public string[] promotionStringArr;
        [HideInInspector]
        public int skillType = 1;
        [HideInInspector]
        public byte lvtoSend = 1;
        /// <summary>
        /// Body yaw in whole degrees. Move writes it on the owner, and OnPhotonSerializeView
        /// carries it to the other clients.
        /// </summary>
        private int realRotation;
        /// <summary>
        /// XP gathered toward the next level. OnChangeEXP subtracts pointRequireNext from it on
        /// each level-up, and level changes reset it to 0.
        /// </summary>
        public int myUpdatePoint = 0;
        public GameObject bullet;
        /// <summary>
        /// Replaced in OnPhotonInstantiate by an instance built from the owner's ID, name and
        /// level.
        /// </summary>
        public ScoreItem scoreItem = new ScoreItem();
        public Transform turret;
        public Transform shotPos;
        [HideInInspector]
        public GameObject killedBy;
        [HideInInspector]
        public FollowTarget camFollow;
        public GameObject explosionFX;
        public GameObject shootFX;
        public GameObject boostSpeed_obj;
        public MapMarker mapMarker;
        public GameObject tankObj;
        public GameObject canvas_Exp_obj;
        public Image icon_img;
        public GameObject chat_iCon_obj;
        /// <summary>
        /// Combo window. When this tank's client gets a kill, PunChangePlayerKilled raises
        /// tempStrike and sets this to timerCombo2. Update counts it down, and once it reaches 0
        /// the streak is compared with scoreItem.Strike and cleared.
        /// </summary>
        public float timerCombo;
        public float timerCombo2 = 6f;
        /// <summary>
        /// Seconds alive, counted only on the owner in Update. OnEnable turns it into whole minutes
        /// for GameController.aliveMin and then zeroes it.
        /// </summary>
        public float aliveTime;
        /// <summary>
        /// Read from the owner's "IDUser" property. It serves as the team colour index and the
        /// marker colour, it indexes GameController's per-player arrays, and it sets the base for
        /// bullet and cadaver IDs.
        /// </summary>
        public byte playerId;
        /// <summary>
        /// Lets Update skip one frame after throw targeting starts, so the touch that opened
        /// targeting is not also read as the target.
        /// </summary>
        public bool skipFirstTouch;
        public static bool skipOnEndDrag;
        public static int frozenSkillIndex;
        /// <summary>
        /// Set by gift type 5. It halves reload time in ReLoadBullet, and ResetPosition clears it.
        /// </summary>
        public bool isActiveSuperInterVal;
        /// <summary>
        /// Movement multiplier. SetSpeed sets it to 1.2 and ResetPosition sets it back to 1.
        /// </summary>
        public float speedGift = 1f;

        private Transform targetLook;

        #region attribute and skill
        public short maxHealth;
        public float bulletInterval;
        public short bulletDamage;
        public float bulletSpeed;
        #endregion
        #endregion
        #region PrivateVar
        private Rigidbody rb;
        /// <summary>
        /// Account level from instantiation data slot 0. It indexes
        /// ApplicationUser.BonusHPForOneLevel whenever base health is rebuilt.
        /// </summary>
        private int myLV;
        /// <summary>
        /// Guards score changes so one death is counted once per client copy of this tank.
        /// ResetPosition clears it on respawn.
        /// </summary>
        private bool isAddScore;
        private GameObject shownChatIcon;
        /// <summary>
        /// Earliest Time.time at which a skill may fire. nextFire is the same gate for normal
        /// shots, driven by bulletInterval.
        /// </summary>
        private float nextskillfire;
        private float nextFire;
        /// <summary>
        /// Running bullet ID. Start sets it to playerId * 1000 on the owner, so player 3 numbers
        /// its bullets from 3000. RPC handlers find bullets on every client by these IDs.
        /// </summary>
        private int idBullet;
        private byte vipID;
        /// <summary>
        /// Level-0 stats set once in Start. Level 0 in OnChangeTankLV and the respawn in
        /// ResetPosition go back to these values.
        /// </summary>
        private float startBulletReload;
        private int startBulletdamage;
        private int startHp;
        private float startMoveSpeed;
        private float startBulletSpeed;
        /// <summary>
        /// Last position received from the owner. Update on remote copies lerps toward it, or snaps
        /// to it when it is 2.5 units or more away.
        /// </summary>
        private Vector3 realPos = Vector3.zero;
        private Vector2 turnDir = Vector2.zero;
        /// <summary>
        /// Mask passed to the raycast in CheckTurretLook.
        /// </summary>
        private int layerMask = 106496;
        private int tempKameTouchid = -1;
        /// <summary>
        /// XP needed for the next level. It is reset to the shared XPRequired after each level-up
        /// and each respawn.
        /// </summary>
        private int pointRequireNext = 150;
        /// <summary>
        /// Indexed by TankLV in PunLostCadaver to decide how many cadavers a dying tank drops. It
        /// is shared by all tanks.
        /// </summary>
        public static byte[] countCadaverLost = new byte[] { 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
        #endregion

        /// <summary>
        /// Every assignment, even of the same value, runs OnChangeTankLV. That means assigning the
        /// level both stores it and applies its stats.
        /// </summary>
        public byte TankLV
        {
            get { return tankLV; }
            set
            {
                tankLV = value;
                OnChangeTankLV();
            }
        }

        /// <summary>
        /// Level 0 puts stats back to their start values, but only once the tank type has a
        /// positive HP. Any higher level plays the level-up effect, resets XP and then takes one of
        /// three paths: the first super-robo level-up, later super-robo level-ups, or a normal
        /// level-up. Each path broadcasts the new health through ReduceHealth when it runs on the
        /// owner, and the owner's UI is then refreshed.
        /// </summary>
        void OnChangeTankLV()
        {
            if (TankLV == 0)
            {
                if (childTankTypeForThisPlayer.HP > 0)
                {
                    bulletInterval = childTankTypeForThisPlayer.bulletInterval;
                    bulletDamage = (short)startBulletdamage;
                    bulletSpeed = startBulletSpeed;
                    currentMoveSpeed = startMoveSpeed;
                    // Base health plus ten per account-level bonus point. With startHp 100 and a
                    // bonus of 2, health and maximum both become 120.
                    currentHealth = (short)(startHp + ApplicationUser.BonusHPForOneLevel[myLV] * 10);
                    maxHealth = currentHealth;
                    if (photonView.isMine)
                    {
                        // Broadcast so every client's HUD shows the reset maximum, not just the
                        // owner's.
                        photonView.RPC("ReduceHealth", PhotonTargets.All, maxHealth);
                    }
                }
            }
            else
            {
                GameController.GetInstance().LevelUp(this, 1.5f);
                myUpdatePoint = 0;
                pointRequireNext = XPRequired;
                // maxHealthWhenIsRobot is 0 only before the robo bonus has been applied. The first
                // level-up in robo mode multiplies health and damage, and later ones add smaller
                // increments.
                if (isSuperRobo)
                {
                    if (maxHealthWhenIsRobot == 0)
                    {
                        GameController.GetInstance().onPlayerGetlv5(gameObject);
                        GameController.GetInstance().LV5Target = gameObject;
                        // Maximum health and damage are scaled by the configured roboBonusDamage
                        // and truncated by the short cast. For example, maxHealth 200 with a
                        // factor of 1.5 gives 300.
                        maxHealthWhenIsRobot = (short)(maxHealth * GameSparksManager.Instance.configGame.roboBonusDamage);
                        maxHealth = maxHealthWhenIsRobot;
                        maxBulletDamageWhenIsRobot = (short)(bulletDamage * GameSparksManager.Instance.configGame.roboBonusDamage);
                        bulletDamage = maxBulletDamageWhenIsRobot;
                        // Turns on the third child of tankObj for robo mode. RpcRespawn turns it
                        // off again when the tank dies.
                        tankObj.transform.GetChild(2).gameObject.SetActive(true);
                        scoreItem.GalaxyStone++;

                        // Each bot forgets the object it was heading for and goes back to its MOVE
                        // state.
                        foreach (SmartBot Sbot in GameController.GetInstance().listSmartBot)
                        {
                            Sbot.transPick = null;
                            Sbot.state = SmartBot.State.MOVE;
                        }

                        if (photonView.isMine)
                        {
                            photonView.RPC("ReduceHealth", PhotonTargets.All, maxHealth);

                            float bulletDame = ((bulletDamage - startBulletdamage) * 100) / startBulletdamage;
                            float healthDame = ((maxHealth - startHp) * 100) / startHp;
                        }
                    }
                    else
                    {
                        short currentHpTemp = currentHealth;
                        // Maximum health grows by ten percent of base HP, rounded up. Current
                        // health grows by that plus thirty percent of the current maximum and is
                        // then capped. With startHp 100, maxHealth 300 and current health 150, the
                        // new values are 150+10+90=250 with a maximum of 310.
                        double hpUpgrade = System.Math.Ceiling(startHp * 0.1f);
                        double hpUpgradePower = System.Math.Ceiling(maxHealth * 0.3f);

                        currentHpTemp += (short)hpUpgrade;
                        currentHpTemp += (short)hpUpgradePower;
                        maxHealth += (short)hpUpgrade;
                        if (currentHpTemp > maxHealth)
                        {
                            currentHpTemp = maxHealth;
                        }
                        // The damage increment is scaled from the current damage, so robo levels
                        // compound. With damage 30 and an index of 10, damage rises by ceil(3.0)=3
                        // to 33.
                        double damageUpgradePower = ((bulletDamage * childTankTypeForThisPlayer.bulletDamageIndex) / 100f);
                        damageUpgradePower = System.Math.Ceiling(damageUpgradePower);
                        bulletDamage += (short)damageUpgradePower;
                        Debug.Log("Robo change damage:" + bulletDamage);
                        if (photonView.isMine)
                        {
                            photonView.RPC("ReduceHealth", PhotonTargets.All, currentHpTemp);
                            float bulletDame = ((bulletDamage - childTankTypeForThisPlayer.bulletDamage) * 100) / childTankTypeForThisPlayer.bulletDamage;
                            Debug.Log(bulletDamage + "|" + childTankTypeForThisPlayer.bulletDamage);
                            float healthDame = ((maxHealth - childTankTypeForThisPlayer.HP) * 100) / childTankTypeForThisPlayer.HP;
                        }
                    }
                    if (!photonView.isMine)
                    {
                        mapMarker.setColor(10); //10 KingStone color
                    }
                }
                else
                {
                    maxHealthWhenIsRobot = 0;//reset when shield
                    // Normal level-up: the maximum rises by ceil(10% of startHp) while current
                    // health heals that plus 30% of the old maximum, truncated, then is capped.
                    // Example: startHp 100, maxHealth 100, health 40 gives 40+10+30=80 of 110.
                    short currentHpTemp = currentHealth;
                    float hpUpgradePower = (maxHealth * 0.3f);
                    double hpUpgrade = System.Math.Ceiling(startHp * 0.1f);
                    Debug.Log("add next:" + hpUpgrade);
                    currentHpTemp += (short)hpUpgrade;
                    currentHpTemp += (short)hpUpgradePower;
                    maxHealth += (short)hpUpgrade;

                    // Bullet speed grows by a fixed share of the tank type's base speed, so the
                    // rise is linear per level. A base of 10 with an index of 5 adds 0.5 each
                    // level.
                    bulletSpeed += (childTankTypeForThisPlayer.bulletSpeed * childTankTypeForThisPlayer.bulletSpeedIndex) / 100f;

                    // The interval shrinks by a fixed share of the base interval each level. A
                    // base of 0.5 with an index of 10 takes 0.05 off per level, so shots come
                    // faster.
                    bulletInterval -= ((childTankTypeForThisPlayer.bulletInterval * childTankTypeForThisPlayer.bulletIntervalIndex) / 100f);
                    // Damage rises by ceil(base damage * index / 100). A base of 12 with an index
                    // of 10 adds ceil(1.2)=2 each level.
                    double damageUpgradePower = ((childTankTypeForThisPlayer.bulletDamage * childTankTypeForThisPlayer.bulletDamageIndex) / 100f);
                    damageUpgradePower = System.Math.Ceiling(damageUpgradePower);
                    bulletDamage += (short)damageUpgradePower;
                    Debug.Log("max:" + maxHealth + "|" + currentHpTemp);
                    if (currentHpTemp > maxHealth)
                    {
                        currentHpTemp = maxHealth;
                    }
                    if (photonView.isMine)
                    {
                        photonView.RPC("ReduceHealth", PhotonTargets.All, currentHpTemp);

                        float bulletDame = ((bulletDamage - childTankTypeForThisPlayer.bulletDamage) * 100) / childTankTypeForThisPlayer.bulletDamage;
                        Debug.Log(bulletDamage +"|"+ childTankTypeForThisPlayer.bulletDamage);
                        float healthDame = ((maxHealth - childTankTypeForThisPlayer.HP) * 100) / childTankTypeForThisPlayer.HP;
                    }
                }
                // Records the level that has just been applied.
                tempTankLV = TankLV;
                if (photonView.isMine)
                {
                    GameController.GetInstance().RLbullet_txt.text = GetFireRate();
                    GameController.GetInstance().cur_dame.text = bulletDamage + " x " + countOfTurret;
                    // The stored level counts from 0, but the label shows it from 1.
                    GameController.GetInstance().ui.tanklv_txt.text = ((tankLV + 1).ToString());
                    NotifyManager.instant.ActiveNotify(2, -1);
                }
            }
        }

        /// <summary>
        /// ShopManager.fireRate turns magazine size, shot interval and reload time into a rate,
        /// which is printed with no decimals and the " RPM" suffix.
        /// </summary>
        public string GetFireRate()
        {
          return ShopManager.fireRate(childTankTypeForThisPlayer.maxBulletNum, bulletInterval, reloadBulletTime).ToString("F0")+" RPM";
        }

        /// <summary>
        /// Waits one frame and then hides the tank's minimap marker (on remote copies only), its
        /// collider and its first child before deactivating the whole object.
        /// </summary>
        IEnumerator DisableRender()
        {
            yield return null;
            if (!photonView.isMine)
            {
                this.GetComponent<MapMarker>().hide();
            }
            this.GetComponent<BoxCollider>().enabled = false;
            this.transform.GetChild(0).gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }
        void ShootBegin()
        {
        }
        /// <summary>
        /// Drag-end handler for the movement stick. It sets GameController.isPressBtn for the next
        /// Shoot2 to consume, clears skipFirstTouch and zeroes both velocities so the body does not
        /// keep sliding.
        /// </summary>
        void MoveEnd()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            GameController.isPressBtn = true;
            skipFirstTouch = false;

            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }

        public void EndTouchRightBTN()
        {
        }

        /// <summary>
        /// Reads the shield's level from the local user's first skill entry and starts it on every
        /// client through cmdActiveShiedmsg. Dead tanks ignore the press.
        /// </summary>
        public void StartTouchRightBTN()
        {

            if (currentHealth <= 0)
            {
                return;
            }
            int shieldlv = GameSparksManager.Instance.applicationUser.SkillUser[0].LevelSkill;
            photonView.RPC("cmdActiveShiedmsg", PhotonTargets.All, (byte)shieldlv);
        }

        public void EndTouchRightBTNshoot()
        {
        }

        /// <summary>
        /// The shoot button behaves exactly like skill button 2.
        /// </summary>
        public void StartTouchRightBTNshoot()
        {
            isActiveSkill = true;
            StartTouchSkill2();
        }

        public void EndTouchRightBTNshootMid()
        {
        }

        /// <summary>
        /// Sets nextskillfire before calling Shoot2, so for skill types other than 2, 5, 8 and 9
        /// the Shoot2 in this same call fails its cooldown check. Those skills fire on a later
        /// Shoot2 after delaySkillTime.
        /// </summary>
        public void StartTouchSkill2()
        {
            nextskillfire = Time.time + delaySkillTime;
            isActiveSkill = true;
            isPressSkill1 = false;
            isPressSkill2 = true;
            isPressSkill3 = false;
            Shoot2();
        }

        public void StartTouchSkill3()
        {
            nextskillfire = Time.time + delaySkillTime;
            isActiveSkill = true;
            isPressSkill1 = false;
            isPressSkill2 = false;
            isPressSkill3 = true;
            Shoot2();
        }

        public void StartTouchSkill1()
        {
            nextskillfire = Time.time + delaySkillTime;
            isActiveSkill = true;
            isPressSkill1 = true;
            isPressSkill2 = false;
            isPressSkill3 = false;
            Shoot2();
        }

        /// <summary>
        /// Type 1 fires three pellets, and the ID is raised before sending because Grapshoot uses
        /// id, id+1 and id+2. Other skill types send the current ID. Both paths raise it
        /// afterwards.
        /// </summary>
        void Shoottype3()
        {
            if (skillType == 1)
            {//Graperball
                idBullet++;
                photonView.RPC("Grapshoot", PhotonTargets.All, (short)turret.rotation.eulerAngles.y, idBullet, lvtoSend);
            }
            else
            {
                photonView.RPC("CallSkill", PhotonTargets.All, (short)turret.rotation.eulerAngles.y, (byte)skillType, lvtoSend,idBullet);
            }
            idBullet++;
        }

        /// <summary>
        /// Runs on first activation and again each time ResetPosition reactivates the tank. It
        /// shows the marker, starts the level-0 shield as spawn protection and, on the owner, folds
        /// the last life's time into aliveMin.
        /// </summary>
        void OnEnable()
        {
            if (mapMarker.MarkerImage != null)
            {
                mapMarker.show();
            }

            // tankeff_cs is created in Awake, so this check only matters if that instantiation
            // failed.
            if (tankeff_cs != null)
            {
                StartCoroutine(activeShield(0));//IF TROLL SHIELDDON
            }

            if (photonView.isMine)
            {
                GameController.GetInstance().RLbullet_txt.text = GetFireRate();
                GameController.isPressBtn = false;
                isCallShield = false;
                // For example, 150 s alive gives 2.5 minutes. If aliveMin was 1 it becomes 2,
                // because the cast drops the fraction.
                float timeToMinute = aliveTime / 60;
                if (GameController.aliveMin < timeToMinute)
                {
                    GameController.aliveMin = (int)timeToMinute;
                }
                aliveTime = 0;
            }
            else
            {
            }
        }

        #region PhotonMessageFunc
        /// <summary>
        /// after Instantiate Tank In photon Server
        /// </summary>
        /// <param name="info">infomation</param>
        void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            // Instantiation data layout: [0] account level, [1] avatar as "flag|value", [2] skin
            // ID string, [3] '|'-joined promotion strings, [4] VIP byte, [5] attack level, which
            // Start reads.
            var arr = photonView.instantiationData;
            myLV = (byte)arr[0];
            object propertyValue;
            if (photonView.owner.CustomProperties.TryGetValue("IDUser", out propertyValue))
            {
                playerId = (byte)propertyValue;
            }
            if (photonView.owner.CustomProperties.TryGetValue("lv", out propertyValue))
            {
                // Assigning TankLV runs OnChangeTankLV here, before Start has loaded the tank
                // type.
                TankLV = (byte)propertyValue;
            }
            string avatarID = (string)arr[1];
            vipID = (byte)arr[4];
            string[] avatarSplitTemp = avatarID.Split('|');
            short killInClound = 0;
            short deadInClound = 0;
            // Kill and death counts come from the owner's custom properties, so totals written by
            // AddScore and SubScore carry over to a freshly instantiated tank.
            if (photonView.owner.CustomProperties.ContainsKey("kill"))
            {
                killInClound = (short)photonView.owner.CustomProperties["kill"];
            }
            if (photonView.owner.CustomProperties.ContainsKey("dead"))
            {
                deadInClound = (short)photonView.owner.CustomProperties["dead"];
            }
            scoreItem = new ScoreItem(playerId, myName, (byte)myLV, null, gameObject);
            scoreItem.Destroyed = killInClound;
            scoreItem.Bedestroyed = deadInClound;
            // A first part of "1" selects a built-in icon by the index in the second part. Any
            // other value shows the default icon and passes the second part to GetAvatar.
            if (avatarSplitTemp[0] == "1")
            {
                SetAvatar(GameSparksManager.Instance.avatarIcon[int.Parse(avatarSplitTemp[1])]);
            }
            else
            {
                avatarSprite = GameSparksManager.Instance.defaultIcon;
                GameSparksManager.Instance.GetAvatar(this, avatarSplitTemp[1]);
            }
            IDSkinUse = (string)arr[2];
            string promotionList = (string)arr[3];
            promotionStringArr = promotionList.Split('|');
        }
        GameObject HUD_obj;
        GameObject tankeff_obj;
        [HideInInspector]
        public HUDController myHud_cs;
        [HideInInspector]
        public GameObject ArrowTank;
        public TankEff tankeff_cs;
        /// <summary>
        /// Builds the per-tank HUD under tankObj and the effect holder under the root from
        /// Resources. Only the owner also gets the aiming arrow, parented to the turret.
        /// </summary>
        void Awake()
        {
            HUD_obj = Instantiate(Resources.Load("HUD")) as GameObject;
            HUD_obj.transform.SetParent(tankObj.transform);
            HUD_obj.transform.localPosition = Vector3.zero;
            myHud_cs = HUD_obj.GetComponent<HUDController>();
            tankeff_obj = Instantiate(Resources.Load("TankEff")) as GameObject;
            tankeff_obj.transform.SetParent(transform);
            tankeff_obj.transform.localPosition = Vector3.zero;
            tankeff_cs = tankeff_obj.GetComponent<TankEff>();
            if (photonView.isMine)
            {
                ArrowTank = Instantiate(Resources.Load("ArrowTank")) as GameObject;
                ArrowTank.transform.SetParent(turret);
                ArrowTank.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Skin ID format parsed in Start: first char is a digit giving the main type index, second
        /// is a letter where 'a' is child 0, and the rest is a one- or two-digit skin index. "2b5"
        /// and "2b12" are examples.
        /// </summary>
        string IDSkinUse;
        [HideInInspector]
        byte tankLV = 0;
        public int maxBulletNum;
        #region Element
        /// <summary>
        /// For tank have dinasour
        /// </summary>
        public bool isSuperRobo = false;
        /// <summary>
        /// Zero means the robo multiplier has not been applied to this life yet. Death, and any
        /// non-robo level change, reset it.
        /// </summary>
        private short maxHealthWhenIsRobot = 0;
        private float maxBulletIntervalWhenIsRobot;
        private short maxBulletDamageWhenIsRobot;
        #endregion
        [HideInInspector]
        public byte tempTankLV;
        /// <summary>
        /// Runs after OnPhotonInstantiate has supplied IDSkinUse. It resolves the tank type and
        /// skin, derives base stats, registers the tank with GameController, sets up the HUD and,
        /// on the owner, wires the camera, controls and first health broadcast.
        /// </summary>
        void Start()
        {
            #region attribute default
            // (byte)IDSkinUse[1] - 97 turns the letter into an index, so 'a' gives 0 and 'c' gives
            // 2.
            childTankTypeForThisPlayer = GameSparksManager.Instance.configGame.mainTankTypes[int.Parse(IDSkinUse[0].ToString())].childTankTypes[(byte)IDSkinUse[1] - 97];
            if (IDSkinUse.Length == 3)
            {
                tankSkinForThisPlayer = childTankTypeForThisPlayer.tankSkins[int.Parse(IDSkinUse[2].ToString())];
            }
            else
            {
                tankSkinForThisPlayer = childTankTypeForThisPlayer.tankSkins[int.Parse(IDSkinUse[2].ToString() + IDSkinUse[3].ToString())];
            }
            // Every MeshRenderer under tankObj's first child gets the skin's main material. The
            // list is cleared first so only this tank's renderers are in it.
            meshRenderer.Clear();
            meshRenderer.AddRange(tankObj.transform.GetChild(0).GetComponentsInChildren<MeshRenderer>());
            foreach (MeshRenderer mesh in meshRenderer)
            {
                mesh.material = tankSkinForThisPlayer.mainMaterial;
            }
            var arr = photonView.instantiationData;
            byte myLv = (byte)arr[0];
            byte myAtkLv = (byte)arr[5];

            // Base stats come from the tank type scaled by attack level (slot 5). Damage also adds
            // the account-level bonus from slot 0.
            startBulletReload = MainTankType.ChildTankType.GetBulletReload(childTankTypeForThisPlayer, myAtkLv);
            startBulletdamage = MainTankType.ChildTankType.GetBulletDamage(childTankTypeForThisPlayer, myAtkLv) + ApplicationUser.BonusDamageForOneLevel[myLv];
            startHp = MainTankType.ChildTankType.GetHP(childTankTypeForThisPlayer, myAtkLv);
            startMoveSpeed = MainTankType.ChildTankType.GetTankSpeed(childTankTypeForThisPlayer, myAtkLv);
            startBulletSpeed = MainTankType.ChildTankType.GetBulletSpeed(childTankTypeForThisPlayer, myAtkLv);
            countOfTurret = childTankTypeForThisPlayer.turretCount;
            maxBulletNum = childTankTypeForThisPlayer.maxBulletNum;
            reloadBulletTime = childTankTypeForThisPlayer.reloadBulletTime;
            bulletNum = maxBulletNum;
            currentMoveSpeed = startMoveSpeed;
            bulletSpeed = startBulletSpeed;
            bulletDamage = (short)startBulletdamage;
            bulletInterval = childTankTypeForThisPlayer.bulletInterval;
            #endregion
            // usersInRoom is keyed by Photon player, so only the first tank seen for each owner is
            // stored.
            if (!GameController.GetInstance().usersInRoom.ContainsKey(photonView.owner))
            {
                GameController.GetInstance().usersInRoom.Add(photonView.owner, this);
            }
            transform.SetParent(GameController.GetInstance().playerManager);
            myName = photonView.owner.NickName;
            myHud_cs.label.text = myName;
            myHud_cs.procress_img.transform.parent.transform.parent.gameObject.SetActive(false);

            // The name label takes the team colour indexed by playerId.
            myHud_cs.label.color = GameController.GetInstance().teams[playerId].color;

            #region HUD
            #region VipIcon
            if (myHud_cs.vipIcon_obj)
            {
                if (vipID != 0)
                {
                    myHud_cs.vipIcon_obj.gameObject.SetActive(true);
                }
                else
                {
                    myHud_cs.vipIcon_obj.gameObject.SetActive(false);
                }
            }
            #endregion
            #endregion
            #region healthBar
            // The same base-health formula is used in OnChangeTankLV and ResetPosition.
            currentHealth = (short)(startHp + ApplicationUser.BonusHPForOneLevel[myLv] * 10);
            Debug.Log("maxHealthForTankSkin " + currentHealth);
            maxHealth = currentHealth;
            gameObject.name = "Tank Player " + playerId;
            scoreItem.Playername = myName;
            #endregion
            // Checks for a clashing playerId after a one-second delay.
            StartCoroutine(IEChangePlayerID());
            if (photonView.isMine)
            {
                if (GameController.GetInstance().isTutorial)
                {
                    GameController.GetInstance().InfomationNotifyTutorial();
                }
                // Setting level 0 here reapplies base stats and broadcasts the owner's health.
                TankLV = 0;
                myHud_cs.icon_skill_img.transform.parent.gameObject.SetActive(true);
                // Bullet and cadaver IDs share the playerId * 1000 starting point, but they live
                // in separate lists.
                idBullet = (playerId * 1000);
                IDCadaver = (playerId * 1000);
                // Only the owner caches the Rigidbody, and only the owner's Move and MoveEnd use
                // it.
                rb = GetComponent<Rigidbody>();
                camFollow = Camera.main.GetComponent<FollowTarget>();
                camFollow.target = transform;
                camFollow.CallCamEff();
                OnHealthChange(currentHealth);

                myHud_cs.skillstatus_txt.text = maxBulletNum.ToString();

                mapMarker.enabled = false;

                MapCanvasController.Instance.playerTransform = transform;

                transform.GetChild(0).gameObject.SetActive(true);
                targetLook = transform.GetChild(0).transform.GetChild(0);

                turnDir = Vector2.zero;

                photonView.RPC("ReduceHealth", PhotonTargets.All, currentHealth);

                // Control events are hooked only while the stick objects are active. OnDestroy
                // removes them under the same condition.
                if (GameController.GetInstance().ui.controls[0].gameObject.activeSelf)
                {
                    GameController.GetInstance().ui.controls[0].onDrag += Move;
                    GameController.GetInstance().ui.controls[0].onDragEnd += MoveEnd;

                    GameController.GetInstance().ui.controls[1].onDrag += RotateTurret;
                    GameController.GetInstance().ui.controls[1].onPointDown += Shoot2;
                }

                GameController.GetInstance().cur_dame.text = bulletDamage + " x " + countOfTurret;
                GameController.GetInstance().RLbullet_txt.text = GetFireRate();
            }
            else
            {
                //set color enemy
                mapMarker.setColor(playerId);
            }
        }

        /// <summary>
        /// After one second, looks for another tank, Photon player or bot that shares this playerId
        /// or IDUser. When one is found, the master client gives this owner a free ID from
        /// FindUserIDNull, or closes its connection when -1 comes back. Only when no clash is found
        /// is the scoreboard refreshed.
        /// </summary>
        IEnumerator IEChangePlayerID()
        {
            yield return new WaitForSeconds(1f);
            bool isPlayerKick = false;
            foreach (var item in GameController.GetInstance().usersInRoom.Values)
            {
                if (item.playerId == playerId){
                    if(item!=this)
                    {
                        isPlayerKick = true;
                        if (PhotonNetwork.isMasterClient)
                        {
                            int temp = PhotonNetworkSingleMode.FindUserIDNull(this);
                            if (temp == -1)
                            {
                                PhotonNetwork.CloseConnection(photonView.owner);
                            }
                            else
                            {
                                ExitGames.Client.Photon.Hashtable prop = new ExitGames.Client.Photon.Hashtable();
                                prop.Add("IDUser", (byte)temp);
                                photonView.owner.SetCustomProperties(prop);
                            }
                            break;
                        }
                    }
                }
            }
            if (!isPlayerKick)
            {
                foreach (var item in PhotonNetwork.playerList)
                {
                    if (photonView.owner != item && item.CustomProperties.ContainsKey("IDUser") && photonView.owner.CustomProperties.ContainsKey("IDUser") && (byte)item.CustomProperties["IDUser"] == (byte)photonView.owner.CustomProperties["IDUser"])
                    {
                        isPlayerKick = true;
                        if (PhotonNetwork.isMasterClient)
                        {
                            int temp = PhotonNetworkSingleMode.FindUserIDNull(this);
                            if (temp == -1)
                            {
                                PhotonNetwork.CloseConnection(photonView.owner);
                            }
                            else
                            {
                                ExitGames.Client.Photon.Hashtable prop = new ExitGames.Client.Photon.Hashtable();
                                prop.Add("IDUser", (byte)temp);
                                photonView.owner.SetCustomProperties(prop);
                            }
                        }
                        break;
                    }
                }
            }
            if (!isPlayerKick)
            {
                foreach (var item in GameController.GetInstance().listSmartBot)
                {
                    if (item.playerId == playerId)
                    {
                        isPlayerKick = true;
                        if (PhotonNetwork.isMasterClient)
                        {
                            int temp = PhotonNetworkSingleMode.FindUserIDNull(this);
                            if (temp == -1)
                            {
                                PhotonNetwork.CloseConnection(photonView.owner);
                            }
                            else
                            {
                                ExitGames.Client.Photon.Hashtable prop = new ExitGames.Client.Photon.Hashtable();
                                prop.Add("IDUser", (byte)temp);
                                photonView.owner.SetCustomProperties(prop);
                            }
                            break;
                        }
                    }
                }
            }
            if (!isPlayerKick)
            {
                GameController.GetInstance().OnChangeScore();
            }
        }

        /// <summary>
        /// Values are read back in the order they were written: position as Vector3, body yaw as
        /// int, turret yaw as float. Changing one side without the other breaks deserialisation.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
                stream.SendNext(transform.position);
                stream.SendNext(realRotation);
                stream.SendNext(turretRotation);
            }
            else
            {
                realPos = (Vector3)stream.ReceiveNext();
                realRotation = (int)stream.ReceiveNext();
                turretRotation = (float)stream.ReceiveNext();
            }
        }
        #endregion
        /// <summary>
        /// Remote copies ease turret, position and body toward the received values at a rate of
        /// deltaTime*5. The owner counts alive time, keeps the turret aimed, runs throw targeting
        /// and ends combos.
        /// </summary>
        void Update()
        {
            if (!photonView.isMine)
            {
                turret.rotation = Quaternion.Lerp(turret.rotation, Quaternion.Euler(0, turretRotation, 0), Time.deltaTime * 5);
                // Update remote player (smooth this, this looks goods, at the cost of some accuracy)
                if (Vector3.Distance(transform.position, realPos) < 2.5f)
                {
                    transform.position = Vector3.Lerp(transform.position, realPos, Time.deltaTime * 5); ;
                }
                else
                {
                    transform.position = realPos;
                }
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, realRotation, 0), Time.deltaTime * 5);
                return;
            }
            aliveTime += Time.deltaTime;

            // While the aim stick is not being dragged, its last position still steers the turret
            // every frame.
            if (!GameController.GetInstance().ui.controls[1].isDragging)
            {
                RotateTurret(GameController.GetInstance().ui.controls[1].position);
            }
            // Throw targeting opens after initThrow's delay. The first frame only sets
            // skipFirstTouch. After that, a skillType other than 7 cancels, and otherwise the move
            // stick is disabled and a released touch picks the ground point for CreateBombPrezze.
            if (isWaitForScreen)
            {
                if (!skipFirstTouch)
                {
                    skipFirstTouch = true;
                    return;
                }
                else
                {
                    if (skillType !=7)
                    {
                        isWaitForScreen = false;
                        skipFirstTouch = false;
                        return;
                    }

                    GameController.GetInstance().ui.controls[0].GetComponent<Image>().raycastTarget=false;
                    GameController.GetInstance().ui.controls[0].SnapsToFinger = false;
                    if (GameController.GetInstance().ui.controls[0].isDragging)
                    {
                        if (Input.touchCount >= 2)
                        {
                            Touch touch = new Touch();
                            // Uses the last entry in Input.touches as the targeting finger, since
                            // the first touch is holding the move stick.
                            touch = Input.touches[Input.touches.Length - 1];
                            if (touch.phase.Equals(TouchPhase.Ended))
                            {
                                isWaitForScreen = false;
                                RaycastHit hit;
                                Vector3 touchPos = touch.position;
                                Ray ray = Camera.main.ScreenPointToRay(touchPos);
                                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                                {
                                    photonView.RPC("CreateBombPrezze", PhotonTargets.All, hit.point, lvtoSend);
                                    GameController.GetInstance().ui.controls[0].GetComponent<Image>().raycastTarget = true;
                                    GameController.GetInstance().ui.controls[0].SnapsToFinger = true;
                                }
                                skipFirstTouch = false;

                                myHud_cs.SetDefaultUI();
                                OnEndTouchSkill();
                            }
                            else { skipOnEndDrag = true; }
                        }
                        else
                        {
                            skipOnEndDrag = true;
                        }
                    }
                    else
                    {
                        if (Input.touchCount == 1)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Ended)
                            {
                                isWaitForScreen = false;
                                skipFirstTouch = false;
                                RaycastHit hit;
                                Vector3 touchPos = Input.GetTouch(0).position;
                                // The single-touch path also resets skillType to 1, which the
                                // two-touch path does not do.
                                skillType = 1;
                                Ray ray = Camera.main.ScreenPointToRay(touchPos);
                                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                                {
                                    photonView.RPC("CreateBombPrezze", PhotonTargets.All, hit.point, lvtoSend);
                                    GameController.GetInstance().ui.controls[0].GetComponent<Image>().raycastTarget = true;
                                }

                                myHud_cs.SetDefaultUI();
                                OnEndTouchSkill();
                            }
                        }
                    }
                }
            }
            // When the combo window runs out, the streak just finished replaces scoreItem.Strike
            // only if it is higher, then it is cleared.
            if (timerCombo > 0)
            {
                timerCombo -= Time.deltaTime;
            }
            else
            {
                if (tempStrike > scoreItem.Strike)//change to higher
                {
                    scoreItem.Strike = tempStrike;
                }
                tempStrike = 0;
            }
        }

        #region EffToPlayerFunc
        [HideInInspector]
        public bool isWaitForScreen = false;
        public bool lockShield = false;
        public bool isInvisible = false;
        public bool isCallShield = false;
        public bool isCallMirShield = false;
        public bool isUsingLazer = false;
        public bool isUsingFire = false;
        /// <summary>
        /// A hit is handled in one of three ways. With the mirror shield up, the bullet is
        /// reflected. With the spawn shield up, it is despawned without damage. Otherwise health
        /// drops. Only one client decides each outcome and broadcasts it: this tank's owner, the
        /// shooting player's client, or the master client for bot bullets.
        /// </summary>
        public void TakeDamage(Bullet bullet)
        {
            if (tankeff_cs.mirrorShieldObj.activeSelf)
            {
                // Bullets with zero speed are neither reflected nor allowed to deal damage.
                if (bullet.speed == 0)
                {
                    return;
                }
                if (photonView.isMine)
                {
                    // Casts a sphere of the bullet's radius from one unit behind it, along its
                    // heading, for as far as it travels per unit of speed. The surface normal it
                    // hits gives the reflected direction, which is then broadcast as a yaw.
                    Ray ray = new Ray(bullet.transform.position - bullet.transform.forward, bullet.transform.forward);
                    RaycastHit rayHit;
                    Vector3 reflectVec;
                    if (Physics.SphereCast(ray, bullet.sphereCol.radius, out rayHit, bullet.speed))
                    {
                        reflectVec = Vector3.Reflect(ray.direction, rayHit.normal);
                        bullet.transform.rotation = Quaternion.LookRotation(reflectVec);
                        //send to all shield
                        photonView.RPC("PunMirrorShieldBullet", PhotonTargets.All, bullet.id, (short)bullet.transform.rotation.eulerAngles.y);
                    }
                }else if (bullet.owner.tag == "Player")
                {
                    Player playerTemp = bullet.owner.GetComponent<Player>();
                    if (playerTemp && playerTemp.photonView.isMine)
                    {
                        Ray ray = new Ray(bullet.transform.position - bullet.transform.forward, bullet.transform.forward);
                        RaycastHit rayHit;
                        Vector3 reflectVec;
                        if (Physics.SphereCast(ray, bullet.sphereCol.radius, out rayHit, bullet.speed))
                        {
                            reflectVec = Vector3.Reflect(ray.direction, rayHit.normal);
                            bullet.transform.rotation = Quaternion.LookRotation(reflectVec);
                            //send to all shield
                            photonView.RPC("PunMirrorShieldBullet", PhotonTargets.All, bullet.id, (short)bullet.transform.rotation.eulerAngles.y);
                        }
                    }
                }
                return;
            }
            else if (tankeff_cs.spawnEff.activeSelf)
            {
                //for rock
                if (bullet.owner.tag == "Player")
                {
                    Player playerOwner = bullet.owner.GetComponent<Player>();
                    if (playerOwner.photonView.isMine)
                    {
                        if (!bullet.bomtype)//check tank dont spawn
                        {
                            photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
                        }
                        return;
                    }
                }
                else if (bullet.owner.tag == "AIPlayer")
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        if (!bullet.bomtype)//check tank dont spawn
                        {
                            photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
                        }
                        return;
                    }
                }
                if (photonView.isMine)
                {
                    if (!bullet.bomtype)//check tank dont spawn
                    {
                        photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
                    }
                    return;
                }
            }
            else{
                if (bullet.owner.tag == "Player")
                {
                    Player playerOwner = bullet.owner.GetComponent<Player>();
                    if (photonView.isMine)
                    {
                        // A shooter whose reloadBulletTimes entry is still in the future deals
                        // double damage, so 12 becomes 24.
                        if (GameController.GetInstance().reloadBulletTimes[playerOwner.playerId] > Time.time)
                        {
                            currentHealth -= (short)(bullet.damage + bullet.damage);
                        }
                        else
                        {
                            currentHealth -= bullet.damage;
                        }
                        GameController.GetInstance().playRedEff();
                        photonView.RPC("ReduceHealth", PhotonTargets.All, currentHealth);
                        if (!bullet.bomtype)//check tank dont spawn
                        {
                            photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
                        }
                        if (currentHealth <= 0)
                        {
                            photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)playerOwner.playerId);
                            // The chat icon is detached, keeping its world position, so it stays
                            // behind when the tank is deactivated.
                            if (shownChatIcon != null)//out text
                            {
                                Vector3 posTemp = shownChatIcon.transform.position;
                                shownChatIcon.transform.SetParent(null);
                                shownChatIcon.transform.position = posTemp;
                            }
                        }
                        return;
                    }
                    else
                    {
                        if (playerOwner.photonView.isMine)
                        {
                            if (GameController.GetInstance().reloadBulletTimes[playerOwner.playerId] > Time.time)
                            {
                                currentHealth -= (short)(bullet.damage + bullet.damage);
                            }
                            else
                            {
                                currentHealth -= bullet.damage;
                            }
                            photonView.RPC("ReduceHealth", PhotonTargets.All, currentHealth);
                            if (!bullet.bomtype)//check tank dont spawn
                            {
                                photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
                            }
                            if (currentHealth <= 0)
                            {
                                photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)playerOwner.playerId);
                            }
                        }
                    }
                }
                else if (bullet.owner.tag == "AIPlayer")
                {
                    SmartBot Sbot = bullet.owner.GetComponent<SmartBot>();
                    if (!photonView.isMine)
                    {
                        return;
                    }
                    if (GameController.GetInstance().reloadBulletTimes[Sbot.playerId] > Time.time)
                    {
                        currentHealth -= (short)(bullet.damage + bullet.damage);
                    }
                    else
                    {
                        currentHealth -= bullet.damage;
                    }
                    GameController.GetInstance().playRedEff();
                    photonView.RPC("ReduceHealth", PhotonTargets.All, currentHealth);
                    if (!bullet.bomtype)//check tank dont spawn
                    {
                        photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
                    }
                    if (currentHealth <= 0)
                    {
                        killedBy = bullet.owner;
                        photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)Sbot.playerId);
                        if (shownChatIcon != null)//out text
                        {
                            Vector3 posTemp = shownChatIcon.transform.position;
                            shownChatIcon.transform.SetParent(null);
                            shownChatIcon.transform.position = posTemp;
                        }
                    }
                }
            }
            if (photonView.isMine && !bullet.bomtype)
            {
                photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
            }
        }
        int IDCadaver = 0;
        /// <summary>
        /// Only the owner reports the pickup. The cadaver is removed on every client by ID, and its
        /// EXP goes to the local player.
        /// </summary>
        public void TakeCadaver(Cadaver cadaver)
        {
            if (photonView.isMine)
            {
                photonView.RPC("PunDespawnCadaver", PhotonTargets.All, cadaver.ID);
                GameController.GetInstance().localPlayer.OnBulletTouchTank(cadaver.EXP);
            }
        }

        /// <summary>
        /// Only the owner relays the slow to all clients, which keeps it from being applied once
        /// per client.
        /// </summary>
        public void TakeSlow(SlowPlayerPos slow)
        {
            if (!photonView.isMine)
            {
                return;
            }
            photonView.RPC("PunTakeSlow", PhotonTargets.All);
        }

        public void TakeFrozen(FrozenBomb frozen)
        {
            if (!photonView.isMine)
            {
                return;
            }
            photonView.RPC("PunTakeFrozen", PhotonTargets.All);
        }

        /// <summary>
        /// Gift type 1 runs on every client. Every other type runs only on the owner: 0 heals 30%,
        /// 2 raises the level, 3 reloads, 4 gives EXP, 5 halves reload unless robo, 6 refills
        /// bullets and 7 adds to a counter. Types 2 and 5 (in robo mode) return before the
        /// notification.
        /// </summary>
        public void TakeGif(byte type)
        {
            Debug.Log("get gif" + type);
            // The integer overload returns -1, 0 or 1. For type 4, only 1 gives 50 EXP, so that is
            // a one-in-three chance, and otherwise 40 EXP is given.
            int positionValue = UnityEngine.Random.Range(-1, 2);
            if (type == 1)//no copy but turbo for all player
            {
                GameController.GetInstance().TakeGifActiveSuperSpeed(this);
            }
            if (photonView.isMine)
            {
                if (type == 0)
                {
                    tankeff_cs.heathEff_obj.SetActive(true);
                    StartCoroutine(DisableObject(tankeff_cs.heathEff_obj));
                    // Heal is 30% of the maximum, capped at the maximum. With 150 of 200 health it
                    // becomes min(60+150, 200) = 200.
                    float healAmount = maxHealth * 0.3f;
                    int healedHealth = System.Math.Min((int)healAmount + this.currentHealth, maxHealth);
                    //health here
                    photonView.RPC("ReduceHealth", PhotonTargets.All,(short)healedHealth);
                }
                else if(type == 2)
                {
                    byte nextLV = (byte)(tankLV + 1);
                    ChangeTankLV(nextLV);
                }else if(type == 3)
                {
                    GameController.GetInstance().TakeGifActiveReloadBullet(this);
                    //instant reload bullet
                }else if(type == 4)
                {
                    if(positionValue > 0)
                    {
                        GameController.GetInstance().localPlayer.OnBulletTouchTank(50);
                    }
                    else
                    {
                        //gift2
                        GameController.GetInstance().localPlayer.OnBulletTouchTank(40);
                    }
                }
                else if (type == 5)
                {
                    if (isSuperRobo)
                    {
                        return;
                    }
                    isActiveSuperInterVal = true;
                    Debug.Log("Change 50 exp to superinterval");
                    GameController.GetInstance().TakeGifActiveSuperInterVal();
                }
                else if (type == 6)
                {
                    Debug.Log("Reload Bullet!");
                    GameController.GetInstance().ResetBulletNum();
                }
                else if (type == 7)
                {
                    GameSparksManager.Instance.giftSceneCount++;
                }
                if (type == 2)
                {
                    return;
                }
                NotifyManager.instant.ActiveNotify(type, positionValue);
            }
        }

        /// <summary>
        /// Either shield blocks fish damage completely. A killing hit reports killer -1, makes the
        /// master client retarget the fish and points the camera at it.
        /// </summary>
        public void TakeFish(FishController fish)
        {
            if (tankeff_cs.spawnEff.activeSelf || tankeff_cs.mirrorShieldObj.activeSelf)
            {

            }
            else
            {
                currentHealth -= (short)fish.damage;
                if (currentHealth < 1)
                {
                    photonView.RPC("PunChangePlayerKilled", PhotonTargets.All,(short)-1);
                    if (PhotonNetwork.isMasterClient)
                    {
                        fish.ChangeTarget();
                    }
                    camFollow.target = fish.transform;
                }
                else
                {
                    photonView.RPC("ReduceHealth", PhotonTargets.All, currentHealth);
                }
            }
        }
        /// <summary>
        /// Deactivates the object after a whole number of seconds, 3 by default.
        /// </summary>
        IEnumerator DisableObject(GameObject input_obj,int time=3)
        {
            yield return new WaitForSeconds(time);
            input_obj.SetActive(false);
        }
        #endregion
        float turnSensivity = 10;
        /// <summary>
        /// While only the aim stick is dragged, the turret turns toward the target at turnSensivity
        /// per second. Otherwise it snaps. turretRotation is read back from the turret so the
        /// synced value matches what is shown.
        /// </summary>
        void OnTurretRotation(float value)
        {
            if (GameController.GetInstance().ui.controls[1].isDragging && !GameController.GetInstance().ui.controls[0].isDragging)
            {
                turret.rotation = Quaternion.Slerp(turret.rotation, Quaternion.Euler(0, value, 0), (turnSensivity) * Time.deltaTime);
            }
            else
            {
                turret.rotation = Quaternion.Euler(0, value, 0);
            }
            turretRotation = turret.eulerAngles.y;
        }

        /// <summary>
        /// LookAt can tilt the turret, so pitch and roll are zeroed to keep only yaw.
        /// </summary>
        void RotateLookAt(Vector3 pos)
        {
            turret.LookAt(pos);
            turret.eulerAngles = new Vector3(0, turret.eulerAngles.y, 0);
            turretRotation = turret.eulerAngles.y;
        }
        /// <summary>
        /// Stick x maps to world x and stick y to world z. Direction (1,0) gives 90° and (0,1)
        /// gives 0°. A zero vector is ignored so a released stick keeps the last aim.
        /// </summary>
        void RotateTurret(Vector2 direction = new Vector2())
        {
            if (direction == Vector2.zero)
            {
                return;
            }
            float yEulerAngle = Quaternion.LookRotation(new Vector3(direction.x, 0.0f, direction.y)).eulerAngles.y;
            turretRotation = yEulerAngle;
            OnTurretRotation(yEulerAngle);
        }

        private static Vector2 shockRate = new Vector2(0.15f, 0.01f);
        /// <summary>
        /// Writes the kill count plus one into the owner's properties. The base is
        /// scoreItem.Destroyed, so repeated calls before that field changes write the same number.
        /// </summary>
        public void AddScore()
        {
            ExitGames.Client.Photon.Hashtable prop = new ExitGames.Client.Photon.Hashtable();
            prop.Add("kill", (short)(scoreItem.Destroyed+1));
            photonView.owner.SetCustomProperties(prop);
        }

        public void SubScore()
        {
            ExitGames.Client.Photon.Hashtable prop = new ExitGames.Client.Photon.Hashtable();
            prop.Add("dead", (short)(scoreItem.Bedestroyed + 1));
            photonView.owner.SetCustomProperties(prop);
        }

        /// <summary>
        /// lv indexes the configured activation times for how long spawnEff stays on. On the owner,
        /// a countdown shows on the shield button with two decimals under 1 s and none above. Level
        /// 0 (spawn protection from OnEnable) skips the selection highlight and, at the end, only
        /// clears it.
        /// </summary>
        IEnumerator activeShield(byte lv)
        {
            Debug.Log("shield lv" + lv);
            isCallShield = true;
            tankeff_cs.spawnEff.SetActive(true);
            float add = GameSparksManager.Instance.configGame.skillInfomations[0].skillActivationtime[lv];
            float targetTime = Time.time + add;
            while (targetTime - Time.time > 0)
            {
                if (photonView.isMine)
                {
                    if (ShieldButton.instance != null)
                    {
                        if (lv != 0)//not active if lv = 0
                        {
                            GameController.GetInstance().Selected_Skill_eff[GameController.GetInstance().shieldIndex].SetActive(true);
                        }

                        ShieldButton.instance.transform.GetChild(2).GetComponent<Text>().enabled = true;
                        float curTime = targetTime - Time.time;
                        if (curTime < 1)
                        {
                            ShieldButton.instance.transform.GetChild(2).GetComponent<Text>().text = curTime.ToString("F2");
                        }
                        else
                        {
                            ShieldButton.instance.transform.GetChild(2).GetComponent<Text>().text = curTime.ToString("F0");
                        }
                    }
                }
                yield return null;
            }
            tankeff_cs.spawnEff.SetActive(false);
            isCallShield = false;
            if (photonView.isMine)
            {
                if (ShieldButton.instance != null)
                {
                    if (lv != 0)//not active if lv = 0
                    {
                        GameController.GetInstance().OnEndTouchRightBTNShield();
                    }
                    else
                    {
                        GameController.GetInstance().Selected_Skill_eff[GameController.GetInstance().shieldIndex].SetActive(false);
                    }
                    ShieldButton.instance.transform.GetChild(2).GetComponent<Text>().enabled = false;
                }
            }
        }

        #region PhotonRPCFunc
        [PunRPC]
        void ChangeisSuperRobo()
        {
            isSuperRobo = true;
            GameController.GetInstance().HidePower();
            GameController.GetInstance().haveStoneRobot = false;

            if (photonView.isMine)
            {
                ChangeTankLV((byte)(tankLV + 1));
            }
        }

        /// <summary>
        /// Does not assign TankLV. It writes the owner's "lv" custom property, the same key
        /// OnPhotonInstantiate reads.
        /// </summary>
        public void ChangeTankLV(byte lv)
        {
            ExitGames.Client.Photon.Hashtable prop = new ExitGames.Client.Photon.Hashtable();
            prop.Add("lv", lv);
            photonView.owner.SetCustomProperties(prop);
        }

        /// <summary>
        /// A value above the maximum raises the maximum, so 250 health with a maximum of 200
        /// becomes 250/250. The bar is green above 66% of maximum, yellow above 33% and red
        /// otherwise, and red also shows the tutorial skill hint on the owner.
        /// </summary>
        void OnHealthChange(short value)
        {
            currentHealth = value;
            if (currentHealth > maxHealth)
            {
                maxHealth = currentHealth;
            }
            short healthValue = value;
            myHud_cs.healthSlider.maxValue = maxHealth;
            myHud_cs.healthSlider.value = healthValue;
            myHud_cs.beAttack.gameObject.GetComponent<Image>().fillAmount = currentHealth;
            myHud_cs.healthNum_txt.text = currentHealth.ToString();
            float healthRatio = (((float)healthValue) * 1) / (((float)maxHealth) * 1);
            if (healthRatio > 0.66f)
            {
                myHud_cs.healthBar_color.color = Color.green;
            }
            else if (healthRatio > 0.33f)
            {
                myHud_cs.healthBar_color.color = Color.yellow;
            }
            else
            {
                myHud_cs.healthBar_color.color = Color.red;
                if (photonView.isMine && GameController.GetInstance().isTutorial)
                {
                    GameController.GetInstance().InfomationNotifyUseSkill(true);
                }
            }
        }

        public void SetKing()
        {
            myHud_cs.kingHat.SetActive(true);

        }

        public void SetNotKing()
        {
            myHud_cs.kingHat.SetActive(false);
        }
        [PunRPC]
        void cmdActiveShiedmsg(byte lvshield)
        {

            StartCoroutine(activeShield(lvshield));
        }
        #endregion
        [PunRPC]
        public void CmdRespawn2()
        {
            RpcRespawn();
        }

        /// <summary>
        /// Finds the bullet by ID and makes this tank its owner, so the reflected shot counts as
        /// fired from here. It then turns the bullet to the broadcast yaw and restarts it with
        /// OnSpawn.
        /// </summary>
        [PunRPC]
        void PunMirrorShieldBullet(int idBullet, short y)
        {
            foreach (var item in GameController.GetInstance().listBullet)
            {
                if (item.Equals2(idBullet))
                {
                    item.owner = gameObject;
                    item.transform.rotation=Quaternion.Euler(0,y,0);
                    item.OnSpawn();
                    break;
                }
            }
        }
        [PunRPC]
        void ReduceHealth(short currentHP)
        {
            OnHealthChange(currentHP);
        }

        [PunRPC]
        void PunLostCadaver(int idCadaver)
        {
            IDCadaver = idCadaver;
            for (byte i = 0; i < countCadaverLost[TankLV]; i++)
            {
                Cadaver cad = PoolManager.Spawn(GameController.GetInstance().cadaver.gameObject, transform.position + new Vector3(UnityEngine.Random.Range(-1.5f, 1.5f), 2, UnityEngine.Random.Range(-1.5f, 1.5f)), Quaternion.identity).GetComponent<Cadaver>();
                // The random scatter and force differ between clients. Only the IDs are kept in
                // step.
                cad.rb.AddForce(new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(1.5f, 5f), UnityEngine.Random.Range(-5f, 5f)) * UnityEngine.Random.Range(20, 50));
                cad.owner = gameObject;
                cad.ID = IDCadaver;
                IDCadaver++;
                if (cad.gameObject.transform.localPosition.y == 0)
                {
                    cad.gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
                }
            }
        }

        [PunRPC]
        void CreateBonusobj(byte typeget)
        {
            if (typeget == 1)
            {
                UnityEngine.Object.Instantiate(Resources.Load("COIN"), transform.position,Quaternion.identity);
            }else if (typeget == 2)
            {
                UnityEngine.Object.Instantiate(Resources.Load("COIN2"), transform.position, Quaternion.identity);
            }else if (typeget == 3)
            {
                UnityEngine.Object.Instantiate(Resources.Load("GEM"), transform.position, Quaternion.identity);
            }else if (typeget == 4)
            {
                UnityEngine.Object.Instantiate(Resources.Load("TreasureKey"), transform.position, Quaternion.identity);
            }else if (typeget == 5)
            {
                UnityEngine.Object.Instantiate(Resources.Load("Energy"), transform.position, Quaternion.identity);
            }
        }

        [PunRPC]
        void PunChangePlayerKilled(short IDUserKill)
        {
            if (IDUserKill == -1)//LAVA
            {
                if (photonView.isMine)
                {
                    if (!isAddScore)
                    {
                        isAddScore = true;
                        SubScore();
                        killedBy = null;
                    }
                }
            }
            else
            {
                if (photonView.isMine)
                {
                    bool isKillerPlayer = false;
                    foreach (Transform ply in GameController.GetInstance().playerManager)
                    {
                        if (ply.GetComponent<Player>().playerId == IDUserKill)
                        {
                            killedBy = ply.gameObject;
                            isKillerPlayer = true;
                            if (!isAddScore)
                            {
                                isAddScore = true;
                                SubScore();
                            }
                            break;
                        }
                    }
                    if (!isKillerPlayer)
                    {
                        foreach (SmartBot smartbot in GameController.GetInstance().listSmartBot)
                        {
                            if (smartbot.playerId == IDUserKill)
                            {
                                killedBy = smartbot.gameObject;
                                SmartBot targetSmart = killedBy.GetComponent<SmartBot>();
                                if (!isAddScore)
                                {
                                    isAddScore = true;
                                    targetSmart.AddScore();
                                    SubScore();
                                }
                                break;
                            }
                        }
                    }
                }
                // Matches only on the client whose local player fired the killing shot, so each
                // kill is credited once.
                if (IDUserKill == GameController.GetInstance().localPlayer.playerId)
                {
                    if (!isAddScore)
                    {
                        isAddScore = true;
                        GameController.GetInstance().localPlayer.AddScore();
                        GameController.GetInstance().localPlayer.tempStrike++;
                        GameController.GetInstance().localPlayer.timerCombo = GameController.GetInstance().localPlayer.timerCombo2;
                    }
                }
            }
            GameController.GetInstance().ui.SetDeathText(IDUserKill,playerId);
            if (mapMarker.MarkerImage != null)
            {
                mapMarker.hide();
            }
            gameObject.SetActive(false);
            if (gameObject.activeSelf)
            { //start only if the object are gameobject
                StartCoroutine(DisableRender());
            }
            // A robo dying gives up the power object: the owner asks GameController to respawn it
            // everywhere, and the marker colour and robo state are reset.
            if (isSuperRobo)
            {
                if (photonView.isMine)
                {
                    GameController.GetInstance().photonView.RPC("RespawnPowerObj", PhotonTargets.All);
                }
                maxHealthWhenIsRobot = 0;
                mapMarker.setColor(playerId);
                isSuperRobo = false;
            }
            if (photonView.isMine)
            {
                photonView.RPC("PunLostCadaver", PhotonTargets.All, IDCadaver);
                if (!GameController.GetInstance().isHostRoom)
                {
                    // rate is 0 to 100 inclusive and is checked against cumulative drop rates.
                    // Rates of 20, 10, 5, 5 and 5 give type 1 for 0–20, type 2 for 21–30, type 3
                    // for 31–35, type 4 for 36–40, type 5 for 41–45 and no drop above that.
                    int rate = UnityEngine.Random.Range(0, 101);
                    byte typeIDget = 0;
                    int slot0 = GameSparksManager.Instance.configGame.BonusDropRate[0];
                    int slot1 = slot0 + GameSparksManager.Instance.configGame.BonusDropRate[1];
                    int slot2 = slot1 + GameSparksManager.Instance.configGame.BonusDropRate[2];
                    int slot3 = slot2 + GameSparksManager.Instance.configGame.BonusDropRate[3];
                    int slot4 = slot3 + GameSparksManager.Instance.configGame.BonusDropRate[4];
                    if (rate <= GameSparksManager.Instance.configGame.BonusDropRate[0])
                    {
                        Debug.Log("Create 20 coin obj");
                        typeIDget = 1;
                    }
                    else if (rate <= slot1)
                    {
                        typeIDget = 2;
                        Debug.Log("Create 30 coin obj");
                    }
                    else if (rate <= slot2)
                    {
                        typeIDget = 3;
                        Debug.Log("Create 1 gem obj");
                    }
                    else if (rate <= slot3)
                    {
                        typeIDget = 4;
                        Debug.Log("Create 1 energy obj");
                    }
                    else if (rate <= slot4)
                    {
                        typeIDget = 5;
                        Debug.Log("Create 1 key obj");
                    }
                    if (typeIDget > 0)
                    {
                        photonView.RPC("CreateBonusobj", PhotonTargets.All, typeIDget);
                    }
                }
                if(killedBy!=null)
                {
                    camFollow.target = killedBy.transform;
                }
            }
            RpcRespawn();
        }

        void RpcRespawn()
        {
            if (explosionFX)
            {
                PoolManager.Spawn(explosionFX, transform.position, transform.rotation);
            }
            tankObj.transform.GetChild(2).gameObject.SetActive(false);
            if (!photonView.isMine)
            {
                return;
            }
            foreach (Transform tran in GameController.GetInstance().firstButtonNotify)
            {
                tran.gameObject.SetActive(false);
            }
            GameController.GetInstance().DisplayDeath(false);
        }
        [PunRPC]
        void PunDespawnBullet(int idBullet)
        {
            foreach (var item in GameController.GetInstance().listBullet)
            {
                if (item.Equals2(idBullet))
                {
                    PoolManager.Despawn(item.gameObject, 0.01f);
                    break;
                }
            }
            if (photonView.isMine)
            {
                GameController.GetInstance().playRedEff();
            }
        }

        [PunRPC]
        void PunDespawnCadaver(int idCadaver)
        {
            foreach (var item in GameController.GetInstance().listCadaver)
            {
                if (item.ID == idCadaver)
                {
                    item.TakeCadaver(this);
                    break;
                }
            }
        }
        [PunRPC]
        void PunTakeFrozen()
        {
            GameController.GetInstance().FrozenPlayer(this);
        }
        [PunRPC]
        void PunTakeSlow()
        {
            GameController.GetInstance().SlowPlayer(this);
        }

        [PunRPC]
        void CreateBombPrezze(Vector3 putPos, byte lv)
        {
            Vector3 startPos = transform.position;
            startPos.y = 1f;
            putPos.y = 0;
            CreateBezier(startPos, putPos, lv);
        }

        [PunRPC]
        void ShowIcon(byte id)
        {
            GameController.isPressBtn = true;
            if (promotionStringArr == null || id >= promotionStringArr.Length)
            {
                return;
            }
            Vector3 spawnPos = transform.position;
            spawnPos.y = 1.5f;
            spawnPos.x = spawnPos.x - .6f;
            if (shownChatIcon != null)
            {
                Destroy(shownChatIcon);
            }
            shownChatIcon = Instantiate(chat_iCon_obj, spawnPos, Quaternion.identity);
            shownChatIcon.GetComponent<DestroyMe>().SetIcon(this.promotionStringArr[id]);
            shownChatIcon.transform.SetParent(myHud_cs.healthSlider.transform.parent);
        }

        [PunRPC]
        void ResetPosition()
        {
            GameController.GetInstance().runSpeedOfPlayerTime[playerId] = 0;
            GameController.GetInstance().reloadBulletTimes[playerId] = 0;
            isCallMirShield = false;
            isAddScore = false;
            maxHealth = (short)(startHp + ApplicationUser.BonusHPForOneLevel[myLV] * 10);
            currentHealth = maxHealth;
            lockShield = false;
            gameObject.SetActive(true);
            tankeff_cs.spawnEff.SetActive(true);
            if (photonView.isMine)
            {
                bulletNum = maxBulletNum;
                myHud_cs.skillstatus_txt.text = maxBulletNum.ToString();
                myHud_cs.SetDefaultUI();
                slowSpeed = 1;
                isActiveSuperInterVal = false;
                tankeff_cs.heathEff_obj.SetActive(false);
                GameController.GetInstance().ui.tanklv_txt.transform.parent.gameObject.SetActive(true);
                boostSpeed_obj.SetActive(false);
                myHud_cs.healthSlider.gameObject.SetActive(true);
                transform.position = GameController.GetInstance().GetSpawnPosition();
                MoveCameraToPlayerWhenSpawn();
                GameController.GetInstance().cur_dame.text = startBulletdamage + " x " + countOfTurret;
                myUpdatePoint = 0;
                speedGift = 1f;
                lockShield = false;
                // Level 0 goes through the "lv" property, so the stat reset arrives through the
                // level change and is not applied here.
                ChangeTankLV(0);
                tempStrike = 0;
                pointRequireNext = XPRequired;
                OnChangeExp(0);

                GameController.GetInstance().ui.tanklv_txt.text = "1";
                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;
                transform.rotation = Quaternion.identity;
                GameController.GetInstance().ui.ToggleControls(true);
                GameController.GetInstance().ui.curExp_txt.text = (0 + "/" + pointRequireNext + " XP");
                GameController.GetInstance().ResetBulletNum();
                isUsingFire = false;
                isUsingLazer = false;
                bulletInterval = childTankTypeForThisPlayer.bulletInterval;
                GameController.GetInstance().ui.reloadBullet_Btn.interactable = true;
                ArrowTank.GetComponent<ArrowTank>().SetToDefaul();
            }
            else
            {
                mapMarker.isActive = true;
                if (isSuperRobo)
                {
                    mapMarker.setColor(playerId);
                }
            }
            OnHealthChange(currentHealth);
        }

        /// <summary>
        /// moving camera to player when spawn game
        /// </summary>
        private void MoveCameraToPlayerWhenSpawn()
        {
            if(camFollow.target==null)
            {
                Debug.Log("Target Tank Lost");
                return;
            }
           GameObject ghostTemp = new GameObject();
            ghostTemp.transform.position = camFollow.target.position;

            camFollow.target = ghostTemp.transform;

            StartCoroutine(RunCamera(ghostTemp.transform));

            StartCoroutine(ZoomCamera(ghostTemp.transform));
        }

        /// <summary>
        /// timeMove grows by deltaTime/10 each frame, so reaching 0.3 takes about 3 seconds. The
        /// lerp factor grows as well, which makes the approach speed up toward the end. Then the
        /// camera follows the tank and the temporary object is destroyed.
        /// </summary>
        IEnumerator RunCamera(Transform playerGhost)
        {
            float timeMove = 0;
            float moveCameraSmooth = 10f;
            while (timeMove < 0.3f)
            {
                if (playerGhost == null)
                {
                    break;
                }
                timeMove += Time.deltaTime / moveCameraSmooth;

                playerGhost.position = Vector3.Lerp(playerGhost.position, transform.position, timeMove);
                yield return null;
            }
            camFollow.target = transform;
            Destroy(playerGhost.gameObject);
        }

        /// <summary>
        /// Each phase runs until timeMove passes 0.46 at deltaTime/1.5 per frame, about 0.7 s. The
        /// first phase eases the camera one unit further out and the second eases it back to the
        /// starting distance.
        /// </summary>
        IEnumerator ZoomCamera(Transform playerGhost)
        {
            float timeMove = 0;
            float moveCameraUpAndDown = 1.5f;
            float currentDistanceTemp = camFollow.distanceTemp;
            while (timeMove <= 0.46f)
            {
                timeMove += Time.deltaTime / moveCameraUpAndDown;
                camFollow.distanceTemp = Mathf.Lerp(camFollow.distanceTemp, currentDistanceTemp + 1f, timeMove);
                yield return null;
            }
            timeMove = 0;
            while (timeMove <= 0.46f)
            {
                timeMove += Time.deltaTime / moveCameraUpAndDown;
                camFollow.distanceTemp = Mathf.Lerp(camFollow.distanceTemp, currentDistanceTemp, timeMove);
                yield return null;
            }
        }

        [PunRPC]
        void PunOnPlayerConnect(byte tankLV, short health, bool active)
        {
            TankLV = tankLV;
            OnHealthChange(health);
            gameObject.SetActive(active);
        }


        /// <summary>
        /// Static, so every tank uses the same XP requirement for each level.
        /// </summary>
        public static short XPRequired = 150;

        /// <summary>
        /// my player gains experience
        /// </summary>
        public void OnBulletTouchTank(int dameget,bool skip=false)
        {
            if (photonView.isMine)
            {
                if (currentHealth <= 0)
                {
                    return;
                }
                StopCoroutine("AddExpEff");
                StartCoroutine(AddExpEff(skip, dameget));

                GameController.GetInstance().CallAddexpEff();
                GameController.GetInstance().localPlayer.myUpdatePoint += dameget;
                GameController.GetInstance().localPlayer.CheckLevelUp();
            }
        }

        /// <summary>
        /// The floating text is spawned five units above the tank, parented under the tank's HUD
        /// child and destroyed after 2 seconds.
        /// </summary>
        IEnumerator AddExpEff(bool skip, int dameget)
        {
            if(skip)yield break;
            Vector3 pos = transform.position;
            pos.y += 5;
            GameObject obj = Instantiate(canvas_Exp_obj, pos, Quaternion.identity);
            obj.transform.GetChild(0).GetComponent<Text>().text = "+" + dameget + " EXP";
            obj.transform.SetParent(transform.GetChild(0).transform.GetChild(3));
            Destroy(obj, 2f);
        }

        void CheckLevelUp()
        {
            OnChangeEXP((short)myUpdatePoint);

            GameController.GetInstance().ui.curExp_txt.text = (myUpdatePoint + "/" + pointRequireNext + " XP");
        }

        /// <summary>
        /// Sets XP and the progress bar without checking for a level-up. OnChangeEXP below is the
        /// version that can level up.
        /// </summary>
        void OnChangeExp(int value)
        {
            myUpdatePoint = value;
            GameController.GetInstance().ui.exp_procress_txt.fillAmount = (float)myUpdatePoint / pointRequireNext;
        }

        /// <summary>
        /// With 150 needed and 170 gathered, the level goes up through the "lv" property and 20
        /// carries over. Only one level is gained per call, however large the total.
        /// </summary>
        void OnChangeEXP(short value)
        {
            myUpdatePoint = value;
            GameController.GetInstance().ui.curExp_txt.text = (myUpdatePoint + "/" + pointRequireNext + " XP");
            GameController.GetInstance().ui.exp_procress_txt.fillAmount = (float)myUpdatePoint / pointRequireNext;
            if (myUpdatePoint >= pointRequireNext)
            {
                myUpdatePoint -= (pointRequireNext);
                byte nextLV = (byte)(tankLV + 1);
                ChangeTankLV(nextLV);
                pointRequireNext = XPRequired;
                GameController.GetInstance().ui.curExp_txt.text = (myUpdatePoint + "/" + pointRequireNext + " XP");
                GameController.GetInstance().ui.exp_procress_txt.fillAmount = (float)myUpdatePoint / pointRequireNext;
            }
        }

        void CmdRotateTurret(int value)
        {
            turretRotation = value;
        }

        public void SetNewReloadTime()
        {

        }

        /// <summary>
        /// Waits a fixed 0.15 s before firing the skill.
        /// </summary>
        private IEnumerator chipleShoot(float delayTime)
        {
            yield return new WaitForSeconds(0.15f);
            Shoottype3();
        }

        /// <summary>
        /// For the skill slot that was pressed, GameController is told the skill ended, except for
        /// types 4, 6, 8 and 9. Types 2 and 5 also drop active-skill mode and their slot highlight,
        /// because they fire once per press.
        /// </summary>
        void OnEndTouchSkill()
        {
            if (isPressSkill3)
            {
                if (skillType != 4 && skillType != 6 && skillType != 8 && skillType != 9)
                {
                    GameController.GetInstance().OnEndSkill3();
                }
                if (skillType == 2 || skillType == 5)
                {
                    isActiveSkill = false;
                    GameController.GetInstance().Selected_Skill_eff[2].SetActive(false);
                    myHud_cs.SetDefaultUI();
                }
            }
            else if (isPressSkill1)
            {
                if (skillType != 4 && skillType != 6 && skillType != 8 && skillType != 9)
                {
                    GameController.GetInstance().OnEndSkill1();
                }
                if (skillType == 2 || skillType == 5)
                {
                    isActiveSkill = false;
                    GameController.GetInstance().Selected_Skill_eff[0].SetActive(false);
                    myHud_cs.SetDefaultUI();
                }
            }
            else if (isPressSkill2)
            {
                if (skillType != 4 && skillType != 6 && skillType != 8 && skillType != 9)
                {
                    GameController.GetInstance().OnEndSkill2();
                }
                if (skillType == 2 || skillType == 5)
                {
                    GameController.GetInstance().Selected_Skill_eff[1].SetActive(false);
                    isActiveSkill = false;
                    myHud_cs.SetDefaultUI();
                }
            }
        }

        /// <summary>
        /// Type 7 does not end the skill here, since its throw completes in Update. Types 0 and 1
        /// fire after chipleShoot's delay, and every other type fires at once.
        /// </summary>
        void CheckShootType()
        {
            if (skillType != 7)
            {
                OnEndTouchSkill();
            }
            if (skillType == 1 || skillType == 0)
            { //Grapeball
                StartCoroutine(chipleShoot(0.2f));
            }
            else
            {
                Shoottype3();
            }
        }

        /// <summary>
        /// The isInvisible flag keeps a second cast from being broadcast while one is already
        /// running.
        /// </summary>
        public void CallInvisibleSkill()
        {
            if (!isInvisible)
            {
                photonView.RPC("PunInvisible", PhotonTargets.All, lvtoSend);
            }
        }
        public void CallMirrorShield()
        {
            if (!isCallMirShield)
            {
                photonView.RPC("PunMirrorShield", PhotonTargets.All, lvtoSend);
            }
        }
        void TurretRotation(Vector2 Dir)
        {
            RotateTurret(Dir);
            //local
        }
        /// <summary>
        /// When the raycast hits ground, the turret looks at that point. Otherwise the
        /// screen-centre offset steers it: touching (1460,540) on a 1920×1080 screen gives (500,0),
        /// which is 90°.
        /// </summary>
        void CheckTurretLook(Vector3 posInput)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(posInput);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity,layerMask))
            {
                if (hit.collider.gameObject.tag == "ground")
                {
                    Vector3 hitPos = new Vector3(hit.point.x, 0, hit.point.z);
                    RotateLookAt(hitPos);
                }
                else
                {
                    turnDir = new Vector2((posInput.x - Screen.width / 2), (posInput.y - Screen.height / 2));
                    TurretRotation(turnDir);
                }
            }
            else
            {
                turnDir = new Vector2((posInput.x - Screen.width / 2), (posInput.y - Screen.height / 2));
                TurretRotation(turnDir);
            }
        }

        /// <summary>
        /// Decides from skillType alone. Types 2 and 5 return false so the press goes on to fire,
        /// and also reset skipFirstTouch during targeting.
        /// </summary>
        bool SkipShoot(int type)
        {
            if (skillType == 5 || skillType == 2)
            {
                if (isWaitForScreen)
                {
                    skipFirstTouch = false;
                }
                return false;
            }
            else { return true; }
        }
        /// <summary>
        /// Enters throw targeting 0.2 s after the skill-7 press.
        /// </summary>
        private IEnumerator initThrow()
        {
            yield return new WaitForSeconds(.2f);
                isWaitForScreen = true;
        }

        /// <summary>
        /// Shared handler for aim-stick presses and skill buttons. A pending isPressBtn is consumed
        /// first: it starts or cancels skill-7 targeting and ends the press unless the skill is 2
        /// or 5. A plain type 7 then clears its selection. Otherwise an active skill fires (2, 5, 8
        /// and 9 at once, others after the cooldown), or a normal shot fires if bullets remain.
        /// </summary>
        void Shoot2(Vector2 direction = new Vector2())
        {
            if (slowSpeed == 0)
            {
                return;
            }
            
            if (GameController.isPressBtn)
            {
                GameController.isPressBtn = false;
                if (slowSpeed == 0)
                {
                    return;
                }
                if (!isWaitForScreen)
                {
                    if (skillType == 7)
                    {
                        StartCoroutine(initThrow());
                    }
                }
                else
                {
                    if (skillType == 7)
                    {
                        skillType = 0;
                        isActiveSkill = false;
                        if (GameController.GetInstance().btnskill1ID == 7)
                        {
                            GameController.GetInstance().Selected_Skill_eff[0].SetActive(false);
                        }
                        else if (GameController.GetInstance().btnskill2ID == 7)
                        {
                            GameController.GetInstance().Selected_Skill_eff[1].SetActive(false);
                        }
                        else if (GameController.GetInstance().btnskill3ID == 7)
                        {
                            GameController.GetInstance().Selected_Skill_eff[2].SetActive(false);
                        }
                    }


                    GameController.GetInstance().ui.controls[0].SnapsToFinger = true;
                    GameController.GetInstance().ui.controls[0].GetComponent<Image>().raycastTarget = true;
                    isWaitForScreen = false;
                    skipFirstTouch = false;
                }
                skipFirstTouch = false;
                GameController.isPressBtn = false;

                if (SkipShoot(skillType))
                {
                    return;
                }
            }
            // Pressing again with type 7 selected clears the highlight and deselects it, because
            // the throw itself is fired from Update.
            if (skillType == 7)
            {
                isActiveSkill = false;
                if (isPressSkill3)
                {
                    GameController.GetInstance().Selected_Skill_eff[2].SetActive(false);
                }
                else if (isPressSkill1)
                {
                    GameController.GetInstance().Selected_Skill_eff[0].SetActive(false);
                }
                else if (isPressSkill2)
                {
                    GameController.GetInstance().Selected_Skill_eff[1].SetActive(false);
                }
                skillType = 0;
                return;
            }

            if (isActiveSkill)
            {
                if (skillType == 5 || skillType == 2 || skillType == 8 || skillType == 9)
                {
                    CheckShootType();
                }
                else
                {
                    // A running laser or flamethrower blocks both new skills and normal shots
                    // until its flag clears.
                    if (isUsingLazer || isUsingFire)
                    {
                        isActiveSkill = false;
                        return;
                    }
                    if (Time.time > nextskillfire)
                    {

                        nextskillfire = Time.time + delaySkillTime;
                        CheckShootType();
                    }
                }
            }
            else
            {
                if (isUsingLazer || isUsingFire)
                {
                    return;
                }
                if (bulletNum > 0)
                {
                    // More bullets than any loadout allows is treated as tampering: a ban request
                    // is sent and the app quits.
                    if (bulletNum > 50)
                    { //30 max bullet and Yeti Skill (0,10,15,20,25)
                        GameSparksManager.Instance.BannedPlayer("BANNED CODE[A2557]" + bulletNum, 5592000);
                        bulletNum = -1;
                        Application.Quit();
                        return;
                    }
                    Shoot();
                    return;
                }
            }
        }

        /// <summary>
        /// Reloads on demand using the tank type's reload time.
        /// </summary>
        public void CallReloadBTN()
        {
            StartCoroutine(ReLoadBullet(reloadBulletTime));
        }

        /// <summary>
        /// Empties the magazine at once and disables the reload button. The progress fill then
        /// rises from 0 to 1 over the reload time, and the magazine is refilled. With
        /// isActiveSuperInterVal, a 2 s reload takes 1 s.
        /// </summary>
        IEnumerator ReLoadBullet(float reloadtime)
        {
            if (GameController.GetInstance().isTutorial)
            {
                GameController.GetInstance().InfomationNotifyReloadBullet();
            }
            if (isActiveSuperInterVal)
            {
                reloadtime /= 2;
            }
            if (!isActiveSkill)
            {
                ArrowTank.GetComponent<ArrowTank>().SetToRed();
                myHud_cs.skillstatus_txt.text = string.Empty;
                myHud_cs.procress_img.transform.parent.transform.gameObject.SetActive(true);
            }
            bulletNum = 0;
            GameController.GetInstance().ui.reloadBullet_Btn.interactable = false;
            float targettime = Time.time + reloadtime;
            while (targettime - Time.time > 0)
            {
                float curTime = targettime - Time.time;
                float temp = curTime / reloadtime;
                myHud_cs.procress_img.fillAmount = (1 - temp);
                yield return null;
            }
            bulletNum = maxBulletNum;
            if (!isActiveSkill)
            {
                myHud_cs.skillstatus_txt.text = bulletNum.ToString();
            }
            ArrowTank.GetComponent<ArrowTank>().SetToDefaul();//if p call red when shoot

            GameController.GetInstance().ui.reloadBullet_Btn.interactable = true;
            myHud_cs.procress_img.transform.parent.transform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Turns the body to the stick direction and stores the yaw for syncing. A raycast 0.8
        /// units ahead stops movement when it hits anything outside layers 20 and 21. Otherwise the
        /// tank steps speed×gift×slow×deltaTime, for example 2.5×1.2×1×0.02 = 0.06 units.
        /// </summary>
        void Move(Vector2 direction = new Vector2())
        {
            // Rotate tank
            if (direction != Vector2.zero)
            {
                this.transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0.0f, direction.y));
                realRotation = (int)transform.rotation.eulerAngles.y;
            }
            Vector3 v;
            Vector3 fwd = this.transform.TransformDirection(Vector3.forward);
            RaycastHit hit;
            if (Physics.Raycast(this.transform.position, fwd, out hit, 0.8f))
            {
                if ((hit.collider.gameObject.layer != 20) && (hit.collider.gameObject.layer != 21))
                {
                    v = new Vector3(0f, 0f, 0f);

                }
                else
                {
                    v = transform.forward * (currentMoveSpeed*speedGift*slowSpeed) * Time.deltaTime;
                }
            }
            else
            {
                v = transform.forward * (currentMoveSpeed*speedGift * slowSpeed) * Time.deltaTime;
            }
            rb.MovePosition(rb.position + v);
        }

        /// <summary>
        /// Gated by bulletInterval. A zero interval is treated as tampering. The shot that empties
        /// the magazine starts the reload, and the RPC name is built from the turret count.
        /// </summary>
        void Shoot(Vector2 direction = new Vector2())
        {
            if (Time.time > nextFire)
            {
                nextFire = Time.time + bulletInterval;
                if (bulletInterval == 0)
                {
                    GameSparksManager.Instance.BannedPlayer("BANNED CODE[2690]" + childTankTypeForThisPlayer.bulletInterval, 5592000);
                    Application.Quit();
                    return;
                }
                bulletNum -= 1;
                if (bulletNum == 0)
                {
                    StartCoroutine(ReLoadBullet(reloadBulletTime));
                }
                else
                {
                    myHud_cs.skillstatus_txt.text = bulletNum.ToString();
                }
                idBullet++;
                // PhotonTargets.All also runs the handler on this client. With idBullet 3000 it
                // becomes 3001, CmdShoot3 uses 3001–3003 and adds 2 to reach 3003, and the next
                // shot starts at 3004.
                photonView.RPC("CmdShoot" + countOfTurret, PhotonTargets.All, (short)turret.rotation.eulerAngles.y, idBullet);
            }
        }

        /// <summary>
        /// Shakes the turret with the first component of shockRate.
        /// </summary>
        void turretShock()
        {
            GameController.GetInstance().CallShock(turret, shockRate.x);
        }

        /// <summary>
        /// Maps skill types to prefab slots: 1 uses slot 6 at barrel height, 2 uses slot 0 on the
        /// ground, 3 uses slot 1 with a shake, 5 uses slot 2 as a slow zone, 8 uses slot 4 as a
        /// laser, and the flamethrower uses slot 5. Any other type spawns nothing.
        /// </summary>
        void CreateSuperBullet(Vector3 pos, Quaternion rota, byte type, byte bulletlv, int id)
        {
            if (type == 1)
            {
                pos.y = shotPos.GetChild(1).transform.position.y;
                Bullet bull = PoolManager.Spawn(GameSparksManager.Instance.configGame.Supperbullets[6], pos, rota).GetComponent<Bullet>();
                bull.owner = gameObject;
                bull.OnCreated(type, bulletlv, this, null);
                bull.id = id;
            }
            else if (type == 2)
            {
                pos.y = 0;
                Bullet bull = PoolManager.Spawn(GameSparksManager.Instance.configGame.Supperbullets[0], pos, rota).GetComponent<Bullet>();
                bull.owner = gameObject;
                bull.OnSpawn();
                bull.OnCreated(type, bulletlv, this, null);
                bull.id = id;
            }
            else if (type == 3)
            {
                Bullet bull = PoolManager.Spawn(GameSparksManager.Instance.configGame.Supperbullets[1], pos, rota).GetComponent<Bullet>();
                bull.owner = gameObject;
                bull.OnCreated(type, bulletlv, this, null);
                bull.id = id;
                turretShock();
            }
            else if (type == 5)
            {
                pos.y = 0;
                SlowPlayerPos slow = PoolManager.Spawn(GameSparksManager.Instance.configGame.Supperbullets[2], pos, rota).GetComponent<SlowPlayerPos>();
                slow.owerID = this.playerId;
                slow.OnCreate(bulletlv);
            }
            else if (type == 8)
            {
                LazerBullet laze = PoolManager.Spawn(GameSparksManager.Instance.configGame.Supperbullets[4], pos, rota).transform.GetComponent<LazerBullet>();
                isUsingLazer = true;
                laze.OnCreate(bulletlv, this);
                laze.playerId = this.playerId;
                if (photonView.isMine)
                {
                    isActiveSkill = false;
                    laze.StartSkillUI(bulletlv);
                }
            }
            else if (type == allSkill.fireThrower)
            {
                FireBullet fire = PoolManager.Spawn(GameSparksManager.Instance.configGame.Supperbullets[5], pos, rota).GetComponent<FireBullet>();
                isUsingFire = true;
                fire.OnCreate(bulletlv, this);
                fire.playerId = this.playerId;
                if (photonView.isMine)
                {
                    isActiveSkill = false;
                    fire.StartSkillUI(bulletlv);
                }
            }
        }

        [PunRPC]
        void CmdShoot1(short y, int id)
        {
            Quaternion qua = Quaternion.Euler(0, y, 0);
            short tenthsX = (short)(shotPos.position.x * 10);
            short tenthsZ = (short)(shotPos.position.z * 10);
            turretShock();
            Vector3 tempPos = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            CreateBullet(tempPos, qua, id);
        }
        [PunRPC]
        void CmdShoot2(short y, int id)
        {
            Quaternion qua = Quaternion.Euler(0, y, 0);
            short tenthsX = (short)(shotPos.position.x * 10);
            short tenthsZ = (short)(shotPos.position.z * 10);
            turretShock();
            Vector3 tempPos = Vector3.Lerp(shotPos.GetChild(0).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            Vector3 tempPos2 = Vector3.Lerp(shotPos.GetChild(2).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            CreateBullet(tempPos, qua, id);
            CreateBullet(tempPos2, qua, id + 1);
            idBullet++;
        }
        [PunRPC]
        void CmdShoot3(short y, int id)
        {
            Quaternion qua = Quaternion.Euler(0, y, 0);
            short tenthsX = (short)(shotPos.position.x * 10);
            short tenthsZ = (short)(shotPos.position.z * 10);
            turretShock();
            Vector3 tempPos = Vector3.Lerp(shotPos.GetChild(0).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            Vector3 tempPos2 = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            Vector3 tempPos3 = Vector3.Lerp(shotPos.GetChild(2).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            CreateBullet(tempPos, qua, id);
            CreateBullet(tempPos2, qua, id + 1);
            CreateBullet(tempPos3, qua, id + 2);
            idBullet += 2;
        }

        [PunRPC]
        void Grapshoot(short y,int id,byte bulletlv)
        {
            Quaternion qua = Quaternion.Euler(0, y, 0);
            short tenthsX = (short)(shotPos.position.x * 10);
            short tenthsZ = (short)(shotPos.position.z * 10);
            turretShock();
            Vector3 tempPos = Vector3.Lerp(shotPos.GetChild(0).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            Vector3 tempPos2 = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            Vector3 tempPos3 = Vector3.Lerp(shotPos.GetChild(2).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);

            CreateSuperBullet(tempPos, Quaternion.Euler(0, qua.eulerAngles.y + 5, 0), 1, bulletlv, id);
            CreateSuperBullet(tempPos2, Quaternion.Euler(0, qua.eulerAngles.y, 0), 1, bulletlv, id + 1);
            CreateSuperBullet(tempPos3, Quaternion.Euler(0, qua.eulerAngles.y + -5, 0), 1, bulletlv, id + 2);
            idBullet += 2;
        }

        [PunRPC]
        void CallSkill(short y, byte type, byte bulletlv,int id)
        {
            if (type != 2)
            {
                turretShock();
            }
            Quaternion qua = Quaternion.Euler(0, y, 0);
            short tenthsX = (short)(shotPos.position.x * 10);
            short tenthsZ = (short)(shotPos.position.z * 10);
            Vector3 tempPos = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10f, shotPos.position.y, tenthsZ / 10f), 0.6f);
            CreateSuperBullet(tempPos, qua, type, bulletlv,id);
        }

        [PunRPC]
        void PunInvisible(byte lvSkill)
        {
            GameController.GetInstance().Invisible(this,lvSkill);
        }

        [PunRPC]
        void PunMirrorShield(byte lvSkill)
        {
            GameController.GetInstance().MirrorShield(this,lvSkill);
        }

        /// <summary>
        /// Pool-spawns a normal bullet owned by this tank and passes the current TankLV as both
        /// level arguments.
        /// </summary>
        void CreateBullet(Vector3 pos, Quaternion rota,int id)
        {
            Bullet bull = PoolManager.Spawn(bullet, pos, rota).GetComponent<Bullet>();
            bull.owner = gameObject;
            bull.OnSpawn();
            bull.OnCreated(TankLV, TankLV, this, null);
            bull.id = id;
        }

        /// <summary>
        /// Spawns a FrozenBomb at the start point with a launch velocity from GetThrowVelocity,
        /// tagged with this player's ID.
        /// </summary>
        void CreateBezier(Vector3 startPos,Vector3 endPos,byte lv)
        {
            FrozenBomb frozen = PoolManager.Spawn(GameSparksManager.Instance.configGame.Supperbullets[3], startPos, Quaternion.identity).GetComponent<FrozenBomb>();
            frozen.transform.position = startPos;
            frozen.m_CurrentVelocity = GetThrowVelocity(startPos, endPos);
            frozen.owerID = playerId;
            frozen.OnCreate(lv);
        }
        public void SetSpeed()
        {
            speedGift = 1.2f;
        }

        public void SetReloadBullet()
        {
            curReload = bulletInterval;
        }

        public float curReload = 3f;

        public string myName;

        #region AvatarMethod
        /// <summary>
        /// Adds scoreItem to the scoreboard only once, then refreshes the scores.
        /// </summary>
        public void SetAvatar(Sprite sprite)
        {
            avatarSprite = sprite;
            scoreItem.AvatarSprite = sprite;
            if (!GameController.GetInstance().ScoreMG.scoreIndex.Contains(scoreItem))
            {
                GameController.GetInstance().ScoreMG.scoreIndex.Add(scoreItem);
            }
            GameController.GetInstance().OnChangeScore();
        }
        #endregion

        public Sprite avatarSprite;
        /// <summary>
        /// The horizontal part is the flat direction scaled to length 5, and the vertical part
        /// equals the distance. From (0,1,0) to (6,0,8) the distance is about 10.05, giving roughly
        /// (2.99, 10.05, 3.98).
        /// </summary>
        private static Vector3 GetThrowVelocity(Vector3 startPos, Vector3 endPos)
        {
            float distance = Vector3.Distance(startPos, endPos);
            return new Vector3(((endPos.x - startPos.x) / (distance / 5)), distance, ((endPos.z - startPos.z) / (distance / 5)));
        }

        private Vector2 moveDir = new Vector2();
        [HideInInspector]
        public byte tempStrike = 0;
        public Color lineColorTemp;

        /// <summary>
        /// Removes the control handlers under the same active-stick condition Start used to add
        /// them.
        /// </summary>
        void OnDestroy()
        {
            if (GameController.GetInstance().ui.controls[0].gameObject.activeSelf)
            {
                GameController.GetInstance().ui.controls[0].onDrag -= Move;
                GameController.GetInstance().ui.controls[0].onDragEnd -= MoveEnd;

                GameController.GetInstance().ui.controls[1].onDrag -= RotateTurret;
                GameController.GetInstance().ui.controls[1].onPointDown -= Shoot2;
            }
        }
        private float timeGetkameDame = 0;
    }
}
