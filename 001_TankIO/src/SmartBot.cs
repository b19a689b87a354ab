/*
 * Runs an AI-controlled tank over Photon. On the master client, FixedUpdate runs a small state
 * machine over MOVE, FLEE, PICK, ATTACK, STAND and CIRCLE: it steers a NavMeshAgent and starts
 * timed coroutines for shooting, skills and chat icons. Other clients only ease toward the
 * position and rotations that arrive through OnPhotonSerializeView. Shots, skills, damage, kills,
 * score, EXP and level changes go out as PunRPC calls to all clients, so every copy spawns bullets
 * with the same ids and shows the same health. Setup data comes from photonView.instantiationData
 * in OnPhotonInstantiate, and Start depends on the IDSkinUse set there. Shared state lives in
 * GameController: the bot and player lists, and per-player timers for the speed and reload
 * bonuses.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
using TankIO;
using System.Collections;

/// <summary>
/// One component per bot. The numeric id counters and the timers below are written on the master
/// and used to keep RPC-created objects consistent across clients.
/// </summary>
public class SmartBot : Photon.MonoBehaviour
{
    /// <summary>
    /// Chosen in Start from the game config using IDSkinUse. It supplies base HP, damage, bullet
    /// speed, move speed, turret count and the per-level bonus percentages that OnChangeTankLV
    /// applies.
    /// </summary>
    public TankIO.MainTankType.ChildTankType childTankTypeForThisPlayer;
	/// <summary>
	/// Extra delay added after every shot in IEShoot. It is zero normally, and OnPhotonInstantiate
	/// sets it to 4–10 s in the tutorial.
	/// </summary>
	float timerDeltaShoot = 0;
    /// <summary>
    /// FixedUpdate switches on this value, and MOVE is handled by the default branch. ChangeState
    /// and IEAttack never overwrite PICK or CIRCLE, so those two states end only through their own
    /// handling.
    /// </summary>
    public enum State
    {
        MOVE,
        FLEE,
        PICK,
        ATTACK,
        STAND,
		CIRCLE,
    }
    /// <summary>
    /// Base navigation speed before the slowSpeed and speedGift multipliers. Start, level 0 and
    /// ResetPosition reset it to config moveSpeed times deltaMove.
    /// </summary>
    public float currentMoveSpeed;
	/// <summary>
	/// Scale on the configured move speed; for example, moveSpeed 5 gives currentMoveSpeed 4.
	/// </summary>
	private static float deltaMove = 0.8f;
    public Rigidbody rb;
    public State state;
    public NavMeshAgent nav;
    public Transform transAttack;
    /// <summary>
    /// Current wander waypoint. Depending on state and health it is taken from spawnManager,
    /// listSmartBot or fleeManager.
    /// </summary>
    public Transform transMove;
    /// <summary>
    /// Target of the PICK state. A null value sends the bot to MOVE and an inactive one sends it to
    /// ATTACK. ChangeisSuperRobo clears it on every bot.
    /// </summary>
    public Transform transPick;

    public Transform shootPosBody;

    public GameObject bullet;
    float timer;
    public Transform turret;
    public Transform shotPos;
    public GameObject explosionFX;

    /// <summary>
    /// Last values received from the owner in OnPhotonSerializeView. Non-master clients interpolate
    /// toward them in FixedUpdate, and the angles are whole degrees.
    /// </summary>
    private Vector3 realPos;
    private int realRotation;
    private int turretRotation;
    /// <summary>
    /// True while an activeShield coroutine is running.
    /// </summary>
    public bool isCallShield = false;

    [HideInInspector]
    public GameObject killedBy;

    public string myName;
	/// <summary>
	/// Two-character code read in Start. The first character is a digit that indexes mainTankTypes,
	/// and the second is a lowercase letter whose offset from 'a' (97) indexes childTankTypes. For
	/// example, "3c" selects mainTankTypes[3].childTankTypes[2]. OnPhotonInstantiate replaces it
	/// from instantiation data.
	/// </summary>
	string IDSkinUse = "0a";
    public byte playerId;

    public short health;
    public Sprite avatarSprite;

    public int currentEXP;
    /// <summary>
    /// EXP needed for the next level. PunChangeEXP subtracts it on a level-up and replaces it with
    /// Player.XPRequired, and ResetPosition sets it to 200.
    /// </summary>
    int nextEXP = 120;
    /// <summary>
    /// speedGift and slowSpeed multiply into nav.speed each FixedUpdate. When slowSpeed is 0,
    /// IEShoot, IEUseSkill3 and turretShock are also skipped.
    /// </summary>
    public float speedGift = 1f;
    public float slowSpeed = 1f;
    /// <summary>
    /// Health cap. OnHealthChange raises it whenever a health value above it arrives.
    /// </summary>
    short maxHealth;
    int tempheath;
	bool isSuperRobo;

	public bool lockShield = false;
    public TankIO.ScoreItem scoreItem;
    /// <summary>
    /// Backing field for TankLV. Assign through the property so that OnChangeTankLV runs, except
    /// where the raw value is only read.
    /// </summary>
    byte tankLV;

    [HideInInspector]
    public byte tempTankLV;

    public GameObject boostSpeed_obj;
    public GameObject tankObj;
    public bool isInvisible;
    /// <summary>
    /// Difficulty value from instantiationData[5]. A larger value widens aim spread, lowers the
    /// shot count per burst, and lengthens skill, skill-cooldown and chat-icon intervals.
    /// </summary>
    int AIIndex;
    /// <summary>
    /// Zero means the super-robo bonus has not yet been applied. The first robo level change
    /// multiplies max health and then sets this, and ResetPosition and normal level changes clear
    /// it again.
    /// </summary>
    short maxHealthWhenIsRobot;
    float maxBulletIntervalWhenIsRobot;
    short maxBulletDamageWhenIsRobot;
    float maxMoveSpeedWhenIsRobot;
    public float bulletSpeed;
    public short bulletDamage;
    public bool isUsingLazer;
    public bool isUsingFire;
    /// <summary>
    /// Level from instantiationData[2]. It is used to index ApplicationUser.BonusHPForOneLevel.
    /// </summary>
    byte myLV;
    GameObject HUD_obj;
    GameObject tankeff_obj;
    HUDController myHud_cs;
    public TankEff tankeff_cs;
    /// <summary>
    /// Used only in super-robo mode: true while chasing transAttack, until timerLV4 passes or the
    /// target becomes invalid.
    /// </summary>
    public bool hasFoundPlayerToAttach;
    /// <summary>
    /// Each timer holds the Time.time after which FixedUpdate may start its matching coroutine
    /// again. Every coroutine writes its timer before its first yield, so a second check in the
    /// same frame already sees a future time and does not start a duplicate.
    /// </summary>
    float timerLV4;
    float timerStand;
    float timerAttack;
    float timerCircle;
    float timerFlee;
    float timerSkill;
    float timerTransMove;
    float timerState;
    float timerMissesBullet;
    float timerSkill2;
    public GameObject chat_iCon_obj;
    /// <summary>
    /// Last chat icon created by ShowIcon, parented to the HUD. On death it is unparented at its
    /// current world position, so it stays where the tank died instead of vanishing with it.
    /// </summary>
    GameObject shownChatIcon;
    /// <summary>
    /// Boost level passed to LoadTankLVUpdate when TankLV is set to 0.
    /// </summary>
    public byte firstUpgradeTankLV;
    /// <summary>
    /// Max health computed by LoadTankLVUpdate. Each level-up adds ten percent of it, rounded up,
    /// to both current and max health.
    /// </summary>
    int startHP;

    /// <summary>
    /// The setter always calls OnChangeTankLV, even when the value does not change, so setting the
    /// same level twice grants the level bonus twice.
    /// </summary>
    public byte TankLV
    {
        get
        {
            return tankLV;
        }
        set
        {
            tankLV = value;
            OnChangeTankLV();
        }
    }

    /// <summary>
    /// Level 0 rebuilds base stats from the tank type. Any other level adds a level-up bonus on top
    /// of the current stats, and the super-robo path multiplies stats once and then grants
    /// robo-style increments.
    /// </summary>
    void OnChangeTankLV()
    {
        if (tankLV != 0)
        {
            // GameController.LevelUp is called before the stats are changed, on every client that
            // receives the level change.
            TankIO.GameController.GetInstance().LevelUp(this, 1.5f);
			if (isSuperRobo) {
                // First level change after becoming super robo: scale max health and damage by the
                // config robo multipliers, show tankObj child 2, count a galaxy stone and heal to
                // the new maximum.
                if (maxHealthWhenIsRobot == 0)
                {
                    maxHealthWhenIsRobot = (short)(maxHealth * TankIO.GameSparksManager.Instance.configGame.roboBonusHealth);
                    maxHealth = maxHealthWhenIsRobot;

                    if (maxBulletIntervalWhenIsRobot < 0.05f)
                    {
                        maxBulletIntervalWhenIsRobot = 0.05f;
                    }
                    maxBulletDamageWhenIsRobot = (short)(bulletDamage * TankIO.GameSparksManager.Instance.configGame.roboBonusDamage);
                    bulletDamage = maxBulletDamageWhenIsRobot;
                    
                    tankObj.transform.GetChild(2).gameObject.SetActive(true);
					scoreItem.GalaxyStone++;
                    OnHealthChange(maxHealth);
                }
                else
                {
                    // Later robo levels. Max health is raised before clamping, so the heal can
                    // fill the new cap. Example: startHP 205, maxHealth 255, health 100 gives +21
                    // and +77, so maxHealth becomes 276 and health 198.
                    short currentHealth = health;
                    double bonusCurrentHealth = System.Math.Ceiling(startHP * 0.1f);
                    double bonusMaxHealth = System.Math.Ceiling(maxHealth * 0.3f);
                    maxHealth += (short)bonusCurrentHealth;
                    currentHealth += (short)bonusCurrentHealth;
                    currentHealth += (short)bonusMaxHealth;
                    if (currentHealth > maxHealth)
                        currentHealth = maxHealth;

                    // Robo damage grows from the current damage, so it compounds. With index 15,
                    // damage 20 becomes 20+3=23, and the next level adds ceil(3.45)=4 to reach 27.
                    double bonusCurrentDamage = bulletDamage * childTankTypeForThisPlayer.bulletDamageIndex / 100f;
                    bonusCurrentDamage = System.Math.Ceiling(bonusCurrentDamage);
                    bulletDamage += (short)bonusCurrentDamage;
                    Debug.Log("Robo change damage:" + bulletDamage);
                    OnHealthChange(currentHealth);
                }
                
            }
            else
            {
                // Normal level-up. Here the heal is clamped to the old maxHealth before the cap
                // grows, so health never ends above the previous cap. Example: startHP 205,
                // maxHealth 255, health 100 gives 100+21+77=198, then maxHealth becomes 276.
                maxHealthWhenIsRobot = 0;
				int oldHealth = maxHealth;
                short currentHealth = health;
                double bonusCurrentHealth = System.Math.Ceiling(startHP * 0.1f);
                double bonusMaxHealth = System.Math.Ceiling(maxHealth * 0.3f);
                currentHealth += (short)bonusCurrentHealth;
                currentHealth += (short)bonusMaxHealth;
                if (currentHealth > maxHealth)
                    currentHealth = maxHealth;

                maxHealth += (short)bonusCurrentHealth;

                // Bullet speed and damage grow by a fixed amount per level, derived from the
                // type's base values rather than the current ones. Example: base damage 20 and
                // index 15 add 3 every level.
                bulletSpeed += childTankTypeForThisPlayer.bulletSpeed * childTankTypeForThisPlayer.bulletSpeedIndex / 100f;

                double bonusCurrentDamage = childTankTypeForThisPlayer.bulletDamage * childTankTypeForThisPlayer.bulletDamageIndex / 100f;
                bonusCurrentDamage = System.Math.Ceiling(bonusCurrentDamage);
                bulletDamage += (short)bonusCurrentDamage;
                OnHealthChange(currentHealth);
            }
        }
        else
        {
            // HP > 0 means the tank type has been loaded. LoadTankLVUpdate then recomputes
            // maxHealth, including the boost, and fills health through ReduceHealth.
            if (childTankTypeForThisPlayer.HP > 0)
            {
                maxHealth = (short)(childTankTypeForThisPlayer.HP + TankIO.ApplicationUser.BonusHPForOneLevel[myLV]*10);
                bulletDamage = childTankTypeForThisPlayer.bulletDamage;
                bulletSpeed = childTankTypeForThisPlayer.bulletSpeed;
                currentMoveSpeed = childTankTypeForThisPlayer.moveSpeed*deltaMove;
                LoadTankLVUpdate(firstUpgradeTankLV);
            }
            GetComponent<MapMarker>().setColor(playerId);
        }
    }

    /// <summary>
    /// Turns this bot into the super robo on every client. isSuperRobo is set before ChangeTankLV,
    /// so that level change takes the robo branch of OnChangeTankLV.
    /// </summary>
    [PunRPC]
    void ChangeisSuperRobo()
    {
       
        GameController.GetInstance().onPlayerGetlv5(gameObject);
        GameController.GetInstance().LV5Target = gameObject;
        GameController.GetInstance().haveStoneRobot = false;
		GetComponent<MapMarker>().setColor(10);
        isSuperRobo = true;
        tankObj.transform.GetChild(2).gameObject.SetActive(true);
        GameController.GetInstance().HidePower();
        ChangeTankLV((byte)(tankLV + 1));
        GameController.GetInstance().onPlayerGetlv5(gameObject);
        GameController.GetInstance().LV5Target = gameObject;
        GameController.GetInstance().haveStoneRobot = false;
        // Every bot drops any pick target and returns to MOVE.
        foreach (SmartBot bot in GameController.GetInstance().listSmartBot)
        {
            bot.transPick = null;
            bot.state = State.MOVE;
        }
        // The speed gift is applied only when this bot's own timed speed bonus in GameController
        // has already run out.
        if (GameController.GetInstance().runSpeedOfPlayerTime[playerId] < Time.time)
        {
            SetSpeed();
        }
    }

    /// <summary>
    /// Creates the HUD and effect objects. Start, OnEnable and OnHealthChange all use myHud_cs and
    /// tankeff_cs, so both must exist first.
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
    }

    void Start()
    {
		// The Contains check keeps a bot from being registered twice in listSmartBot.
		if (!TankIO.GameController.GetInstance ().listSmartBot.Contains (this)) {
			TankIO.GameController.GetInstance ().listSmartBot.Add (this);
		}
        // Picks the tank type from the two-character IDSkinUse code; see the IDSkinUse field.
        childTankTypeForThisPlayer = TankIO.GameSparksManager.Instance.configGame.mainTankTypes[((int.Parse(IDSkinUse[0].ToString()))-0)].childTankTypes[((byte)IDSkinUse[1]-97)];
        // One skin is picked at random from the type's skins and its material is applied to every
        // mesh under tankObj child 0. The random pick happens on each client separately.
        TankIO.MainTankType.ChildTankType.TankSkin tankSkin = childTankTypeForThisPlayer.tankSkins[Random.Range(0, childTankTypeForThisPlayer.tankSkins.Count)];
        currentMoveSpeed = childTankTypeForThisPlayer.moveSpeed * deltaMove;
        List<MeshRenderer> listMesh = new List<MeshRenderer>();
        listMesh.AddRange(tankObj.transform.GetChild(0).GetComponentsInChildren<MeshRenderer>());
        foreach (MeshRenderer mr in listMesh)
        {
            mr.material = tankSkin.mainMaterial;
        }
       
			
        object[] datas = photonView.instantiationData;
        myLV = (byte)datas[2];
		// 1, 2 or 3; IEShoot appends it to "CmdShoot" to choose the RPC.
		countOfTurret = childTankTypeForThisPlayer.turretCount;
        currentMoveSpeed = childTankTypeForThisPlayer.moveSpeed * deltaMove;
        bulletSpeed = childTankTypeForThisPlayer.bulletSpeed;
        bulletDamage = childTankTypeForThisPlayer.bulletDamage;

        transMove = GameController.GetInstance().spawnManager[Random.Range(0, GameController.GetInstance().spawnManager.Count)];
        // Parenting under BotController lets the proximity scans that walk
        // BotController.instant.transform find this bot.
        transform.SetParent(BotController.instant.transform);
		maxHealth=childTankTypeForThisPlayer.HP;
        health = maxHealth;
        OnHealthChange(health);
        myHud_cs.label.text = myName;
        myHud_cs.label.color = GameController.GetInstance().teams[playerId].color;
        // Hides the grandparent of procress_img in the HUD.
        myHud_cs.procress_img.transform.parent.transform.parent.gameObject.SetActive(false);
        // Bullet/skill ids and cadaver ids start at playerId*1000 (playerId 3 starts at 3000) and
        // count upward, so different bots draw from separate blocks.
        id = playerId * 1000;
		IDCadaver = playerId * 1000;
        GetComponent<MapMarker>().setColor(playerId);
        TankIO.GameController.GetInstance().ScoreMG.scoreIndex.Add(scoreItem);
        TankIO.GameController.GetInstance().OnChangeScore();
    }
  
    /// <summary>
    /// The AI runs only on the master client; every other client just interpolates the transform.
    /// </summary>
    private void FixedUpdate()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            OnTurretRotation(turretRotation);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, realRotation, 0), Time.deltaTime * 5f);
            // Within 3.5 units the position eases toward realPos with y held at 0.8. Larger gaps,
            // such as a respawn teleport, snap straight there.
            if (Vector3.Distance(transform.position, realPos) < 3.5f)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3( realPos.x,0.8f,realPos.z), Time.deltaTime*5f);
            }
            else
            {
                transform.position = realPos;
            }
            return;
        }

        // For example, 4 × 0.35 × 1.2 gives a nav speed of 1.68.
        nav.speed = currentMoveSpeed * slowSpeed * speedGift;
        // Super-robo mode replaces the state machine. The bot wanders between spawn points, locks
        // onto a visible player within 3 units or else a bot within 5, and chases it for a random
        // 2–7 s. Icons and shooting still run, but skills do not.
        if (isSuperRobo)
        {
            if (!hasFoundPlayerToAttach)
            {
                if (Vector3.Distance(transform.position, transMove.position) < 0.5f)
                {
                    transMove = GameController.GetInstance().spawnManager[Random.Range(0, GameController.GetInstance().spawnManager.Count)];
                }
                nav.SetDestination(transMove.position);
                bool isChangePlayer = false;
                foreach (Player nextP in GameController.GetInstance().usersInRoom.Values)
                {
                    if (nextP.gameObject.activeSelf && Vector3.Distance(transform.position, nextP.transform.position) < 3 && !nextP.isInvisible)
                    {
                        timerLV4 = Time.time + Random.Range(2f, 7f);
                        transAttack = nextP.transform;
                        hasFoundPlayerToAttach = true;
                        isChangePlayer = true;
                        break;
                    }
                }
                if (!isChangePlayer)
                {
                    // No break here, so the last bot within 5 units in hierarchy order becomes the
                    // target.
                    foreach (Transform bot in BotController.instant.transform)
                    {
                        if (bot != transform && bot.gameObject.activeSelf && Vector3.Distance(transform.position, bot.position) < 5)
                        {
                            timerLV4 = Time.time + Random.Range(2f, 7f);
                            transAttack = bot.transform;
                            hasFoundPlayerToAttach = true;
                        }
                    }
                }
            }
            else
            {
                // The target is dropped when it is gone or inactive, when timerLV4 has passed, or
                // when its transform's child 0 / child 2 is inactive.
                if (transAttack == null || !transAttack.gameObject.activeSelf || timerLV4 < Time.time || !transAttack.GetChild(0).GetChild(2).gameObject.activeSelf)
                {
                    hasFoundPlayerToAttach = false;
                }
                else
                {
                    nav.SetDestination(transAttack.position + new Vector3(-1, 0, 1));
                    shootPosBody.LookAt(transAttack);
                }
            }

            if (timerUseIcon < Time.time)
            {
                StartCoroutine(IEUseIcon());
            }

            OnTurretRotation((int)shootPosBody.eulerAngles.y);

            if (timer < Time.time)
            {
                StartCoroutine(IEShoot());
            }
            return;
        }
        switch (state)
        {
            case State.STAND:
                if (timerStand < Time.time)
                {
                    StartCoroutine(IEStand());
                }
                break;
            case State.FLEE:
                if (timerFlee < Time.time)
                {
                    StartCoroutine(IEFlee());
                }
                break;
            case State.PICK:
                // PICK drives to transPick. A random skill slot is tried when an active player is
                // within 5 units of the pick target, or when listSmartBot holds any other bot.
                // IEUseSkill(byte) sets timerSkill2 13–25 s ahead before its first yield, so at
                // most one such skill starts per period.
                if (transPick == null)
                {
                    state = State.MOVE;
                }
                else
                {
                    if (transPick.gameObject.activeSelf)
                    {
                        nav.SetDestination(transPick.position);
                        foreach (Transform player in GameController.GetInstance().playerManager)
                        {
                            if (player.gameObject.activeSelf && Vector3.Distance(player.position, transPick.position) < 5 && timerSkill2 < Time.time)
                            {
                                byte idSkillRandom = (byte)Random.Range(0, 3);
                                if (TimerSkillOfBot[idSkillRandom] < Time.time)
                                {
                                    StartCoroutine(IEUseSkill(idSkillRandom));
                                }
                            }
                        }
                        foreach (SmartBot bot in GameController.GetInstance().listSmartBot)
                        {
                            if (bot != this && timerSkill2 < Time.time)
                            {
                                byte idSkillRandom = (byte)Random.Range(0, 3);
                                if (TimerSkillOfBot[idSkillRandom] < Time.time)
                                {
                                    StartCoroutine(IEUseSkill(idSkillRandom));
                                }
                            }
                        }
                    }
                    else
                    {
                        // The pick target is inactive, so the bot switches to attacking.
                        state = State.ATTACK;
                    }
                }
                break;
            case State.ATTACK:
                if (transAttack == null)
                {
                    if(state!=State.PICK && state != State.CIRCLE)
                    {
                        state = State.MOVE;
                    }
                   
                }
                else
                {
                    // Invisible players are not followed, and the bot aims at a point offset by
                    // (2, 0, 2) from the target.
                    if (transAttack.tag == "Player")
                    {
                        if (!transAttack.GetComponent<Player>().isInvisible)
                        {
                            shootPosBody.LookAt(transAttack);
                            nav.SetDestination(transAttack.position + new Vector3(2f, 0, 2f));
                        }
                    }
                    else
                    {
                        
                        shootPosBody.LookAt(transAttack);
                        nav.SetDestination(transAttack.position + new Vector3(2f, 0, 2f));
                    }
                }
                break;
			case State.CIRCLE:
	
				if (timerCircle < Time.time)
				{
					StartCoroutine(IECircle());
				}
				break;
            // MOVE: GetPlayerAttack2 may swap the target and waypoint. Below 20 health the bot
            // wanders between other bots' positions with a 0.5-unit arrival radius; otherwise it
            // wanders between spawn points with a 0.2-unit radius. Each arrival rolls a new state
            // through ChangeState.
            default:
                GetPlayerAttack2();
                if (health < 20)
                {
                    if (Vector3.Distance(transMove.position, transform.position) < 0.5f)
                    {
                        transMove = GameController.GetInstance().listSmartBot[Random.Range(0, GameController.GetInstance().listSmartBot.Count)].transform;
                        ChangeState();
                    }
                    nav.SetDestination(transMove.position);
                }
                else
                {
                    if (Vector3.Distance(transMove.position, transform.position) < 0.2f)
                    {
                        transMove = GameController.GetInstance().spawnManager[Random.Range(0, GameController.GetInstance().spawnManager.Count)];
                        ChangeState();
                    }
                    nav.SetDestination(transMove.position);
                }

                // Independently of arrival, the waypoint is re-rolled every 2–7 s.
                if (timerTransMove < Time.time)
                {
                    StartCoroutine(IEChangeTransMove());
                }
                break;
        }
        // In every state, the bot then scans for targets within 3.5 units and fires. Periodic
        // skills and chat icons follow.
        GetPlayerAttack();
		OnTurretRotation((int)shootPosBody.eulerAngles.y);

        if (timerSkill < Time.time)
        {
            StartCoroutine(IEUseSkill());
        }
        if (timerUseIcon < Time.time)
        {
            StartCoroutine(IEUseIcon());
        }
    }
    /// <summary>
    /// Waits one frame before hiding the marker, disabling the collider on non-master clients and
    /// deactivating the tank.
    /// </summary>
    IEnumerator DisableRender()
    {
        yield return null;
        if (GetComponent<MapMarker>().MarkerImage != null)
        {
            GetComponent<MapMarker>().hide();
        }
        if (!PhotonNetwork.isMasterClient)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        transform.GetChild(0).gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The 2D direction maps to the XZ plane. The tank turns to face it and the rigidbody moves
    /// forward at 0.3 × currentMoveSpeed per second, whatever the length of the direction.
    /// </summary>
    void Move(Vector2 direction = default(Vector2))
    {
        transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y));
        var deltaPos = transform.forward * currentMoveSpeed* Time.deltaTime * 0.3f;
        rb.MovePosition(rb.position + deltaPos);
    }

    /// <summary>
    /// The read order must match the write order: position, then yaw, then turret yaw. Both angles
    /// travel as whole degrees.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext((int)transform.rotation.eulerAngles.y);
            stream.SendNext(turretRotation);
        }
        else
        {
            realPos = (Vector3)stream.ReceiveNext();
            realRotation = (int)stream.ReceiveNext();

            turretRotation = (int)stream.ReceiveNext();
        }
    }

    /// <summary>
    /// Stores the value so OnPhotonSerializeView sends it, and eases the turret toward it at a rate
    /// of five per second.
    /// </summary>
    void OnTurretRotation(int value)
    {
        turretRotation = value;
        turret.rotation = Quaternion.Lerp(turret.rotation, Quaternion.Euler(0, value, 0), Time.deltaTime * 5f);
    }

    /// <summary>
    /// Every active, visible player within 3.5 units triggers Attack, and the last one found stays
    /// in transAttack. Bots are scanned only when no player matched. The timers in Attack keep the
    /// repeated calls from starting duplicate coroutines.
    /// </summary>
    void GetPlayerAttack()
    {
        bool isChangePlayer = false;
        foreach (Player nextP in GameController.GetInstance().usersInRoom.Values)
        {
            if (nextP.gameObject.activeSelf && Vector3.Distance(transform.position, nextP.transform.position) < 3.5f && !nextP.isInvisible)
            {
                transAttack = nextP.transform;
                isChangePlayer = true;
                Attack(transAttack);
            }
        }
        if (!isChangePlayer)
        {
            foreach (Transform bot in BotController.instant.transform)
            {
                if (bot != transform && bot.gameObject.activeSelf && Vector3.Distance(transform.position, bot.position) < 3.5f)
                {
                    transAttack = bot.transform;
                    Attack(transAttack);
                }
            }
        }
    }
    /// <summary>
    /// Radius 2, first match wins: the bot sets the target, moves its waypoint to a random spawn
    /// point, and returns. Players are checked before bots.
    /// </summary>
    void GetPlayerAttack2()
    {
        bool isChangePlayer = false;
        foreach (Player nextP in GameController.GetInstance().usersInRoom.Values)
        {
			if (nextP != null && Vector3.Distance(transform.position, nextP.transform.position) < 2 && !nextP.isInvisible) {
				transAttack = nextP.transform;
				transMove = GameController.GetInstance ().spawnManager [Random.Range (0, GameController.GetInstance ().spawnManager.Count)];
                isChangePlayer = true;
				return;
			}
        }

        if (!isChangePlayer) { 
			foreach (Transform bot in BotController.instant.transform) {
				if (bot != transform && Vector3.Distance (bot.position, transform.position) < 2) {
					transAttack = bot;
					transMove = GameController.GetInstance ().spawnManager [Random.Range (0, GameController.GetInstance ().spawnManager.Count)];
                    return;
				}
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

    /// <summary>
    /// Level changes go through this RPC so that every client runs OnChangeTankLV with the same
    /// level.
    /// </summary>
    [PunRPC]
    public void ChangeTankLV(byte lv)
    {
        TankLV = lv;
    }
    /// <summary>
    /// Brings a client up to date on this bot's active state and health.
    /// </summary>
    [PunRPC]
    void OnPlayerConnect(short health, byte tankLV, bool isLive)
    {
        if (isLive)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        OnHealthChange(health);
    }
    /// <summary>
    /// Score is sent as an absolute value, so every client stores the same number. Each client then
    /// rolls its own retarget: half the time a visible player within 3 units, otherwise a bot
    /// within 3. If none is found, there is a 2-in-6 chance of ATTACK, else MOVE. Only the master's
    /// state affects the AI.
    /// </summary>
    [PunRPC]
    void PunChangeScore(short score)
    {
        scoreItem.Destroyed = score;
        TankIO.GameController.GetInstance().OnChangeScore();
        short roll = (short)Random.Range(0, 2);
        if (roll == 0)
        {
            foreach (Player nextP in GameController.GetInstance().usersInRoom.Values)
            {
                if (Vector3.Distance(transform.position, nextP.transform.position) < 3 && !nextP.isInvisible)
                {
                    transAttack = nextP.transform;
                    return;
                }
            }
        }
        else
        {
            foreach (Transform bot in BotController.instant.transform)
            {
                if (bot != transform && Vector3.Distance(transform.position, bot.position) < 3)
                {
                    transAttack = bot.transform;
                    return;
                }
            }
        }

        roll = (short)Random.Range(0, 6);
        if (roll < 2)
        {
            state = State.ATTACK;
        }
        else
        {
            state = State.MOVE;
        }
    }
    /// <summary>
    /// Sends Destroyed plus or minus one as the new absolute score.
    /// </summary>
    public void AddScore()
    {
        photonView.RPC("PunChangeScore", PhotonTargets.All, (short)(scoreItem.Destroyed + 1));
    }
    public void SubScore()
    {
        photonView.RPC("PunChangeScore", PhotonTargets.All, (short)(scoreItem.Destroyed - 1));
    }

    /// <summary>
    /// Despawns the first bullet in listBullet whose id matches.
    /// </summary>
    [PunRPC]
    void PunDespawnBullet(int idBullet)
    {
        foreach (TankIO.Bullet b in TankIO.GameController.GetInstance().listBullet)
        {
            if (b.Equals2(idBullet))
            {
                TankIO.PoolManager.Despawn(b.gameObject, 0.01f);
                break;
            }
        }
    }

    /// <summary>
    /// Each coroutine starts only once its timer has passed.
    /// </summary>
    void Attack(Transform transAttack)
    {
        if (timerAttack < Time.time)
        {
            StartCoroutine(IEAttack());
        }
        if (timer < Time.time)
        {
            StartCoroutine(IEShoot());
        }
    }
    /// <summary>
    /// Hits are ignored while the spawn shield or the mirror shield is showing. A killing hit
    /// reports killer id -1, meaning no scoring tank, and only the master tells the fish to change
    /// target.
    /// </summary>
    public void TakeFish(FishController fish)
    {
        if (tankeff_cs.spawnEff.activeSelf || tankeff_cs.mirrorShieldObj.activeSelf)
        {
            return;
        }
        health -= (short)fish.damage;
        if (health < 1)
        {
            photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)-1);
			if (PhotonNetwork.isMasterClient) {
				fish.ChangeTarget ();
			}
        }
        else
        {
            photonView.RPC("ReduceHealth", PhotonTargets.All, health);
        }

    }

    /// <summary>
    /// Type 0 heals to full, broadcast from the master. Type 1 gives 30 s of speed. Type 2 raises
    /// the level by one, broadcast from the master. Type 3 is the reload bonus.
    /// </summary>
    public void TakeGif(byte type)
    {
        if (type == 0)
        {
            if (PhotonNetwork.isMasterClient)
            {
                photonView.RPC("ReduceHealth", PhotonTargets.All, maxHealth);
            }
        }
        else if (type == 1)
        {
            GameController.GetInstance().runSpeedOfPlayerTime[playerId] = Time.time + 30;
            GameController.GetInstance().TakeGifActiveSuperSpeed(this);

        }
        else if (type == 2)
        {
            if (PhotonNetwork.isMasterClient)
            {
                photonView.RPC("ChangeTankLV", PhotonTargets.All, (byte)(tankLV + 1));
            }
        }
        else if (type == 3)//reload 
        {
			GameController.GetInstance().TakeGifActiveReloadBullet(this);
        }
    }

    /// <summary>
    /// The owner becomes this bot, so the reflected bullet counts as its shot. OnSpawn restarts the
    /// bullet on its new heading.
    /// </summary>
    [PunRPC]
    void PunMirrorShieldBullet(int idBullet, short y)
    {
        foreach (TankIO.Bullet b in TankIO.GameController.GetInstance().listBullet)
        {
            if (b.Equals2(idBullet))
            {
                b.owner = gameObject;
                b.transform.rotation = Quaternion.Euler(0f, y, 0);
                b.OnSpawn();
                break;
            }
        }

    }

    /// <summary>
    /// Each hit is applied by exactly one client: the master for enemies, guards and AI shooters,
    /// and the owning client for a Player's bullet. That client broadcasts the new health, the
    /// bullet despawn and any kill.
    /// </summary>
    public void TakeDamage(TankIO.Bullet bullet)
    {
        // With the mirror shield up, no damage is taken. Bullets with speed 0 are ignored.
        // Otherwise a sphere cast starts one unit behind the bullet along its travel, and on a hit
        // the direction is reflected about the surface normal and the new yaw is broadcast.
        if (tankeff_cs.mirrorShieldObj.activeSelf)  
        {
            if(bullet.speed == 0)
            {
                return;
            }

            if (PhotonNetwork.isMasterClient)  
            {
                Ray ray = new Ray(bullet.transform.position - bullet.transform.forward, bullet.transform.forward);

                RaycastHit hit1;
                if (Physics.SphereCast(ray, bullet.sphereCol.radius, out hit1, bullet.speed))
                {
                    Vector3 newDir = Vector3.Reflect(ray.direction, hit1.normal);
                    bullet.transform.rotation = Quaternion.LookRotation(newDir);
                    photonView.RPC("PunMirrorShieldBullet", PhotonTargets.All, bullet.id, (short)bullet.transform.rotation.eulerAngles.y);

                    return;
                }

            }
            else
            {
                if (bullet.owner.tag == "Player")
                {
                    TankIO.Player player = bullet.owner.GetComponent<TankIO.Player>();
                    if (player && player.photonView.isMine)
                    {
                        Ray ray = new Ray(bullet.transform.position - bullet.transform.forward, bullet.transform.forward);

                        RaycastHit hit1;
                        if (Physics.SphereCast(ray, bullet.sphereCol.radius, out hit1, bullet.speed))
                        {
                            Vector3 newDir = Vector3.Reflect(ray.direction, hit1.normal);
                            bullet.transform.rotation = Quaternion.LookRotation(newDir);
                            photonView.RPC("PunMirrorShieldBullet", PhotonTargets.All, bullet.id, (short)bullet.transform.rotation.eulerAngles.y);
                            return;
                        }
                    }
                }
                else if (bullet.owner.tag == "AIPlayer")  
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        Ray ray = new Ray(bullet.transform.position - bullet.transform.forward, bullet.transform.forward);

                        RaycastHit hit1;
                        if (Physics.SphereCast(ray, bullet.sphereCol.radius, out hit1, bullet.speed))
                        {
                            Vector3 newDir = Vector3.Reflect(ray.direction, hit1.normal);
                            bullet.transform.rotation = Quaternion.LookRotation(newDir);
                            photonView.RPC("PunMirrorShieldBullet", PhotonTargets.All, bullet.id, (short)bullet.transform.rotation.eulerAngles.y);

                            return;
                        }
                    }

                }
            }

            return;
        }

        // Every hit that gets past the mirror shield switches the bot to the dodge (CIRCLE) state.
        state = State.CIRCLE;
        if (bullet.owner != null)
		{
			if (bullet.owner.tag == "ene"||bullet.owner.tag == "guard") {
				if (!PhotonNetwork.isMasterClient) {
					return;
				}

				// The spawn shield stops damage, but non-bomb bullets are still despawned for
				// everyone.
				if (tankeff_cs.spawnEff.activeSelf) {
					if (!bullet.bomtype) {
						
						photonView.RPC ("PunDespawnBullet", PhotonTargets.All, bullet.id);
					}
				} else {
                    health -= bullet.damage;
                    photonView.RPC("ReduceHealth", PhotonTargets.All, health);
                    if (!bullet.bomtype)
                    {
                        photonView.RPC("PunDespawnBullet", PhotonTargets.All, bullet.id);
                    }
                    if (health <= 0)
                    {
                        photonView.RPC("PunChangePlayerKilled", PhotonTargets.All, (short)-1);

						if (shownChatIcon != null) {
							Vector3 itemPos = shownChatIcon.transform.position;
							shownChatIcon.transform.SetParent (null);
							shownChatIcon.transform.position = itemPos;
						}
                    }
				}

				
			}
			else if (bullet.owner.tag == "Player")
			{
				Player killerPlayer = bullet.owner.GetComponent<Player>();
				if (killerPlayer && killerPlayer.photonView.isMine)
				{
					if (tankeff_cs.spawnEff.activeSelf) {
						if (!bullet.bomtype) {
							photonView.RPC ("PunDespawnBullet", PhotonTargets.All, bullet.id);
						}
						return;
					}

                    // While the shooter's reload bonus is active, damage doubles; for example, 15
                    // becomes 30.
                    if (TankIO.GameController.GetInstance().reloadBulletTimes[killerPlayer.playerId] > Time.time)
                    {
                        health -= (short)(bullet.damage + bullet.damage);
                    }
                    else
                    {
                        health -= bullet.damage;
                    }
                    photonView.RPC ("ReduceHealth", PhotonTargets.All, health);
					if (!bullet.bomtype) {
						photonView.RPC ("PunDespawnBullet", PhotonTargets.All, bullet.id);
					}

					if (health <= 0) {
						photonView.RPC ("PunChangePlayerKilled", PhotonTargets.All, (short)killerPlayer.playerId);
						if (shownChatIcon != null) {
							Vector3 itemPos = shownChatIcon.transform.position;
							shownChatIcon.transform.SetParent (null);
							shownChatIcon.transform.position = itemPos;
						}
					}
				}
			}
			else if(bullet.owner.tag == "AIPlayer")
			{
				SmartBot botKiller = bullet.owner.GetComponent<SmartBot>();
				if (botKiller && PhotonNetwork.isMasterClient)
				{
					if (tankeff_cs.spawnEff.activeSelf) {
						if (!bullet.bomtype) {
							photonView.RPC ("PunDespawnBullet", PhotonTargets.All, bullet.id);
						}
						return;
					}
                    if (TankIO.GameController.GetInstance().reloadBulletTimes[botKiller.playerId] > Time.time)
                    {
                        health -= (short)(bullet.damage + bullet.damage);
                    }
                    else
                    {
                        health -= bullet.damage;
                    }
                    photonView.RPC ("ReduceHealth", PhotonTargets.All, health);
					if (!bullet.bomtype) {
						photonView.RPC ("PunDespawnBullet", PhotonTargets.All, bullet.id);
					}

					if (health <= 0) {
						photonView.RPC ("PunChangePlayerKilled", PhotonTargets.All, (short)botKiller.playerId);
						if (shownChatIcon != null) {
							Vector3 itemPos = shownChatIcon.transform.position;
							shownChatIcon.transform.SetParent (null);
							shownChatIcon.transform.position = itemPos;
						}
					}
				}
			}
		}


    }
	/// <summary>
	/// Next cadaver id; PunLostCadaver overwrites it with the id the master sent.
	/// </summary>
	int IDCadaver;
    [PunRPC]
	void PunLostCadaver(int idCadaver)
    {
		IDCadaver = idCadaver;
        for (byte i=0; i < TankIO.Player.countCadaverLost[TankLV]; i++)
        {
			TankIO.Cadaver cadaver = TankIO.PoolManager.Spawn(TankIO.GameController.GetInstance().cadaver.gameObject, transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity).GetComponent<TankIO.Cadaver>();
            cadaver.rb.AddForce(new Vector3(Random.Range(-5f, 5f), Random.Range(1.5f, 5), Random.Range(-5f, 5f)) * Random.Range(20, 50));
            cadaver.owner = gameObject;
			cadaver.ID = IDCadaver;
			IDCadaver++;
            if (cadaver.gameObject.transform.localPosition.y == 0)
                cadaver.gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    /// <summary>
    /// Makes sure one death changes score at most once; ResetPosition clears it.
    /// </summary>
    bool isAddScore = false;
    [PunRPC]
    void PunChangePlayerKilled(short IDUserKill)
    {
        if (IDUserKill == -1)
        {
            if (PhotonNetwork.isMasterClient && !isAddScore)
            {
                SubScore();
                isAddScore = true;
            }
        }
        else
        {
            if (PhotonNetwork.isMasterClient)
            {
                photonView.RPC("PunLostCadaver", PhotonTargets.All,IDCadaver);

                killedBy = null;
                foreach (SmartBot s in GameController.GetInstance().listSmartBot)
                {
                    if (s.playerId == IDUserKill)
                    {
                        killedBy = s.gameObject;
                        SmartBot botKiller = killedBy.GetComponent<SmartBot>();
                        if (!isAddScore)
                        {
                            botKiller.AddScore();
                            isAddScore = true;

                        }
                        break;
                    }
                }
                
                SubScore();

                //random drop bonus
                int randomDropBonus = Random.Range(0, 101);
                byte typeGetBonus = 0;
                int chanceDropCoin = TankIO.GameSparksManager.Instance.configGame.BonusDropRate[0] + TankIO.GameSparksManager.Instance.configGame.BonusDropRate[1];
                int chanceDropGem = chanceDropCoin + TankIO.GameSparksManager.Instance.configGame.BonusDropRate[2];
                int chanceDropKey = chanceDropGem + TankIO.GameSparksManager.Instance.configGame.BonusDropRate[3];
                int chanceDropEnergy = chanceDropKey + TankIO.GameSparksManager.Instance.configGame.BonusDropRate[4];
                if (randomDropBonus <= TankIO.GameSparksManager.Instance.configGame.BonusDropRate[0])
                {
                    typeGetBonus = 1;
                }
                else if (randomDropBonus <= chanceDropCoin)
                {
                    typeGetBonus = 2;
                }
                else if (randomDropBonus <= chanceDropGem)
                {
                    typeGetBonus = 3;
                }
                else if (randomDropBonus <= chanceDropKey)
                {
                    typeGetBonus = 4;
                }
                else if (randomDropBonus <= chanceDropEnergy)
                {
                    typeGetBonus = 5;
                }
                if (typeGetBonus > 0)
                {
                    typeGetBonus--;
                    photonView.RPC("CreateBonusobj", PhotonTargets.All, typeGetBonus);
                }
            }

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

        // Runs on every client: hide, deactivate, show the death message, then run the local death
        // cleanup.
        GetComponent<MapMarker>().hide();
        gameObject.SetActive(false);
        GameController.GetInstance().ui.SetDeathText(IDUserKill, playerId);
        RpcRespawn();
    }

    /// <summary>
    /// Sets health to any value, including heals (TakeGif sends maxHealth).
    /// </summary>
    [PunRPC]
    void ReduceHealth(short currentHP)
    {
        OnHealthChange(currentHP);
    }

    /// <summary>
    /// Ignored while dead. Levels 9 and 10 keep the EXP without levelling. Below 9, one threshold
    /// is consumed per call; for example, 150 EXP at 120 leaves 30. The master then broadcasts the
    /// next level.
    /// </summary>
    [PunRPC]
    void PunChangeEXP(short EXP)
    {
        if (health <= 0)
        {
            return;
        }
        currentEXP = EXP;
        if (currentEXP >= nextEXP)
        {
            //Auto levelup when exp is full
            if (tankLV == 10)
            {
                return;
            }
            if (tankLV < 9)
            {
                currentEXP -= nextEXP;
                nextEXP = Player.XPRequired;
                if (PhotonNetwork.isMasterClient)
                {
                    photonView.RPC("ChangeTankLV", PhotonTargets.All, (byte)(tankLV + 1));
                }
            }
        }
    }

    /// <summary>
    /// Every activation, including a respawn, starts the level-0 spawn shield.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(activeShield(0));
        if (GetComponent<MapMarker>().MarkerImage != null)
        {
            GetComponent<MapMarker>().show();
        }
    }
    /// <summary>
    /// spawnEff blocks damage in TakeDamage and TakeFish for the activation time of skill 0 at this
    /// level. When runs overlap, the first one to finish turns the effect off.
    /// </summary>
    IEnumerator activeShield(byte lv)
    {
        isCallShield = true;
        tankeff_cs.spawnEff.SetActive(true);
        yield return new WaitForSeconds(TankIO.GameSparksManager.Instance.configGame.skillInfomations[0].skillActivationtime[lv]);
        tankeff_cs.spawnEff.SetActive(false);
        isCallShield = false;
    }

    float timerNextActiveShield;
    /// <summary>
    /// Unity cannot start a coroutine on an inactive object, hence the activeSelf check. The reload
    /// time set here gates shield use in CreateSuperBullet.
    /// </summary>
    [PunRPC]
    void PunActiveShield(byte lv)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(activeShield(lv));
            timerNextActiveShield = Time.time + TankIO.GameSparksManager.Instance.configGame.skillInfomations[0].skillReloadtime[lv];
        }
    }

    /// <summary>
    /// Respawn: clears this bot's speed and reload bonuses in GameController and restores base
    /// speed, health and EXP, dropping all level bonuses. It then moves the bot to a spawn position
    /// with zeroed physics and restarts the spawn shield.
    /// </summary>
    [PunRPC]
    void ResetPosition()
    {
        GameController.GetInstance().runSpeedOfPlayerTime[playerId] = 0;
        GameController.GetInstance().reloadBulletTimes[playerId] = 0;

        currentMoveSpeed = childTankTypeForThisPlayer.moveSpeed * deltaMove;
		slowSpeed = 1f;
		speedGift = 1f;
        timerNextActiveShield = 0;
        nav.speed = currentMoveSpeed * slowSpeed * speedGift;
        lockShield = false;
        isAddScore = false;
		maxHealth=childTankTypeForThisPlayer.HP;
        health = maxHealth;
        gameObject.SetActive(true);
        tankeff_cs.spawnEff.SetActive(true);
        myHud_cs.healthSlider.gameObject.SetActive(true);
        transform.position = GameController.GetInstance().GetSpawnPosition();
        tempheath = maxHealth;
        nextEXP = 200;
        currentEXP = 0;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        transform.rotation = Quaternion.identity;
        GetComponent<MapMarker>().isActive = true;
        maxHealthWhenIsRobot = 0;
        OnHealthChange(health);
    }

    [PunRPC]
    void PunOnInstantiateBot()
    {
        GameController.GetInstance().ui.SetLog(LocalizationText.GetText("joinGameAlert").Replace("#NAME", myName));
    }
    /// <summary>
    /// A value above maxHealth raises the cap. The bar color follows the ratio: above 0.66 green,
    /// above 0.33 yellow, otherwise red. For example, 100/250 = 0.4 shows yellow.
    /// </summary>
    void OnHealthChange(short value)
    {
        health = value;
        if (value > maxHealth)
        {
            maxHealth = value;
        }
        tempheath = value;
        myHud_cs.healthSlider.maxValue = maxHealth;
        myHud_cs.healthSlider.value = tempheath;
        myHud_cs.healthNum_txt.text = health.ToString();
        float percent = (tempheath * 1f) / (maxHealth * 1f);
        if (percent > 0.66f)
        {
            myHud_cs.healthBar_color.color = Color.green;
        }
        else if (percent > 0.33f)
        {
            myHud_cs.healthBar_color.color = Color.yellow;

        }
        else
        {
            myHud_cs.healthBar_color.color = Color.red;
        }
    }
    /// <summary>
    /// A local call from PunChangePlayerKilled on every client, not an RPC. Only the master reports
    /// the death to GameController and, for the super robo, clears the flag and asks all clients to
    /// respawn the power object.
    /// </summary>
    private void RpcRespawn()
    {

        if (explosionFX)
        {
            TankIO.PoolManager.Spawn(explosionFX, transform.position, transform.rotation);
        }
        isUsingSkill = false;
        tankObj.transform.GetChild(2).gameObject.SetActive(false);
        if (PhotonNetwork.isMasterClient)
        {
            GameController.GetInstance().DisplayBotDeath(this);
            if (isSuperRobo)
            {
                isSuperRobo = false;
                GameController.GetInstance().photonView.RPC("RespawnPowerObj", PhotonTargets.All);
            }

        }

    }

    #region Coroutine - Bot Features
    /// <summary>
    /// Sets the state with no PICK/CIRCLE guard, unlike ChangeState.
    /// </summary>
    public void NewState(State state)
    {
        this.state = state;
    }
    /// <summary>
    /// Switches to the given state after a random 1–2.5 s.
    /// </summary>
    IEnumerator IEState(State state)
    {
        float time = Random.Range(1f, 2.5f);
        timerState = Time.time + time;
        yield return new WaitForSeconds(time);
        this.state = state;
    }

    /// <summary>
    /// Re-rolls the spawn-point waypoint after 2–7 s.
    /// </summary>
    IEnumerator IEChangeTransMove()
    {
        float time = Random.Range(2f, 7f);
        timerTransMove = Time.time + time;
        yield return new WaitForSeconds(time);
        transMove = TankIO.GameController.GetInstance().spawnManager[Random.Range(0, TankIO.GameController.GetInstance().spawnManager.Count)];
    }

    /// <summary>
    /// Stands for 0.5–1 s, then rolls a new state.
    /// </summary>
    IEnumerator IEStand()
    {
        float time = Random.Range(0.5f, 1f);
        timerStand = Time.time + time;
        yield return new WaitForSeconds(time);
        ChangeState();
    }

    /// <summary>
    /// Only outside PICK and CIRCLE. The attack lasts 0.5–1.5 s: it targets the first active
    /// visible player within 3 units, else such a bot, aims at it, and after the wait returns to
    /// MOVE.
    /// </summary>
    IEnumerator IEAttack()
    {
		if (state != State.PICK && state != State.CIRCLE) {
			state = State.ATTACK;
			float time = Random.Range (0.5f, 1.5f);
			timerAttack = Time.time + time;
			bool isChangePlayer = false;
			foreach (Player nextP in TankIO.GameController.GetInstance ().usersInRoom.Values) {
				if (nextP.gameObject.activeSelf && Vector3.Distance (nextP.transform.position, transform.position) < 3 && !nextP.isInvisible) {
					transAttack = nextP.transform;
					isChangePlayer = true;
					break;
				}
			}
			if (!isChangePlayer) {
				foreach (SmartBot bot in TankIO.GameController.GetInstance().listSmartBot) {
					if (bot != this && bot.gameObject.activeSelf && Vector3.Distance (bot.transform.position, transform.position) < 3 && !bot.isInvisible) {
						transAttack = bot.transform;
						isChangePlayer = true;
						break;
					}
				}
			}
			if(transAttack!=null){
				shootPosBody.LookAt (transAttack);
			}

			yield return new WaitForSeconds (time);
			state = State.MOVE;

		}
    }
	/// <summary>
	/// Dodge: each round has a 2-in-5 chance to jitter in a random direction for 0.1–0.5 s before
	/// rolling again. Then the state becomes PICK, which falls back to MOVE when there is no pick
	/// target.
	/// </summary>
	IEnumerator IECircle()
	{
		float time = Random.Range(0.3f, 1.5f);
		timerCircle = Time.time + time;
		short roll = ((short)Random.Range(0, 5));
		while (roll < 2) {
			float x = Random.Range (-0.3f, 0.3f);
			float y = Random.Range (-0.3f, 0.3f);
			Vector2 direction = new Vector2 (x, y);
			float timer = Time.time + Random.Range (0.1f,0.5f);
			while (timer > Time.time) {
				Move (direction);

				yield return null;
			}
			roll = ((short)Random.Range (0, 5));
		}
		state = State.PICK;

	}


    /// <summary>
    /// Picks a random flee point. If the bot is already within a re-rolled 2–4.5 units of it, the
    /// point is replaced by the current loop entry. The bot then drives until it is within 0.4
    /// units and rolls a new state.
    /// </summary>
    IEnumerator IEFlee()
    {
        float time = Random.Range(2, 5f);
        timerFlee = Time.time + time;
        transMove = TankIO.GameController.GetInstance().fleeManager[Random.Range(0, TankIO.GameController.GetInstance().fleeManager.Count)];
        foreach (Transform npos in TankIO.GameController.GetInstance().fleeManager)
        {
            if (Vector3.Distance(transform.position, transMove.position) < Random.Range(2,4.5f))
            {
                transMove = npos;
                break;
            }
        }
        while (Vector3.Distance(transform.position, transMove.position) > 0.4f)
        {
            nav.SetDestination(transMove.position);
            yield return null;
        }
        ChangeState();
    }
    /// <summary>
    /// Three skill slots filled in OnPhotonInstantiate: the skill type passed to CreateSuperBullet,
    /// the time each slot is next ready, its reload time (activation time + 5 s) and its skill
    /// level.
    /// </summary>
    public byte[] SkillOfBot = new byte[3];
	public float[] TimerSkillOfBot = new float[3];
    public float[] TimeReloadSkill = new float[3];
    public byte[] LVSkillOfBot = new byte[3];

    /// <summary>
    /// Every 2.5–7 s, after a 1 s aim, the first ready slot in order 0, 1, 2 is used and put on
    /// cooldown.
    /// </summary>
    IEnumerator IEUseSkill()
    {
        float time = Random.Range(2.5f, 7f);

        timerSkill = Time.time + time;
		yield return new WaitForSeconds (1f);
		if (transAttack != null) {
			shootPosBody.LookAt (transAttack);
		}
		if (TimerSkillOfBot [0] < Time.time) {
			TimerSkillOfBot [0] = Time.time + TimeReloadSkill [0];
			StartCoroutine (IEUseSkill3 (0));
		} else if (TimerSkillOfBot [1] < Time.time) {
			TimerSkillOfBot [1] = Time.time + TimeReloadSkill [1];
			StartCoroutine (IEUseSkill3 (1));
		} else if (TimerSkillOfBot [2] < Time.time) {
			TimerSkillOfBot [2] = Time.time + TimeReloadSkill [2];
			StartCoroutine (IEUseSkill3 (2));
		}
    }
	/// <summary>
	/// Does nothing while another skill, lazer or fire is active. Type 1 fires grapeshot volleys.
	/// Types 0 and 6 send one CallSkill, whose yaw is not used. Other types fire
	/// skillBulletNumList[type] aimed shots 0.3–1.5 s apart, with the cooldown extended by
	/// AIIndex/2 (integer: 25 → 12 s).
	/// </summary>
	IEnumerator IEUseSkill3(int skillID){
		if (isUsingSkill||isUsingFire||isUsingLazer) {
			yield break;
		}
		else if (SkillOfBot [skillID] == 1) {
			StartCoroutine (IEShootType3 ());
		} else if (SkillOfBot[skillID] == 6||SkillOfBot[skillID] == 0) {
			if(!lockShield&&slowSpeed!=0){
				photonView.RPC ("CallSkill", PhotonTargets.All, (short)1, SkillOfBot[skillID], LVSkillOfBot[skillID], id);
			}
		}
		else {
			int shotCount = TankIO.GameSparksManager.Instance.configGame.skillBulletNumList [SkillOfBot[skillID]];
			isUsingSkill = true;
			TimerSkillOfBot [skillID] = Time.time + TimeReloadSkill [skillID] + AIIndex / 2;
			for (int i = 0; i < shotCount; i++) {
				// Becoming frozen aborts the burst and makes the slot ready again at once.
				if (slowSpeed != 0) {
					if (transAttack != null) {
						shootPosBody.LookAt (transAttack);
					} else {
						shootPosBody.LookAt (GameController.GetInstance ().localPlayer.transform);
					}

					// Aim spread is ±AIIndex/50 degrees; the id is advanced per shot so each skill
					// bullet gets its own id.
					short random_y = ((short)(shootPosBody.eulerAngles.y + Random.Range (-AIIndex * 1f / 50, AIIndex * 1f / 50)));

					photonView.RPC ("CallSkill", PhotonTargets.All, random_y, SkillOfBot [skillID], LVSkillOfBot [skillID], id);
					id++;
				} else {
					isUsingSkill = false;
					TimerSkillOfBot [skillID] = 0;
					yield break;
				}

				yield return new WaitForSeconds (Random.Range (0.3f, 1.5f));
			}
			TimerSkillOfBot [skillID] = Time.time + TimeReloadSkill [skillID] + AIIndex / 2;
			isUsingSkill = false;
		}
	}
    /// <summary>
    /// Sets the PICK-state skill timer to 13–25 s plus AIIndex/7 ahead before starting the slot, so
    /// further checks in the same frame are blocked.
    /// </summary>
    IEnumerator IEUseSkill(byte idSkill)
    {
        float time = Random.Range(13f, 25f)+AIIndex*1f/7;

        timerSkill2 = Time.time + time;
        if (transAttack != null)
        {
            shootPosBody.LookAt(transAttack);
        }
        StartCoroutine(IEUseSkill3(idSkill));

        

        yield return null;
    }
    /// <summary>
    /// isUsingSkill stays true for the whole run of volleys, which blocks normal shooting and other
    /// skills.
    /// </summary>
    IEnumerator IEShootType3()
    {
        
        isUsingSkill = true;
        for (int i = 0; i < TankIO.GameSparksManager.Instance.configGame.skillBulletNumList[1]; i++)
        {
            Shoottype3();
            yield return new WaitForSeconds(Random.Range(0.35f, 0.95f));
        }
        isUsingSkill = false;
    }
    void Shoottype3()
    {
        photonView.RPC("Grapshoot", PhotonTargets.All, (short)turret.rotation.eulerAngles.y, id);
        id += 2;
    }
    /// <summary>
    /// Three grape bullets, one from each muzzle child, fanned at +5°, 0° and −5°. Positions lean
    /// 60% toward shotPos truncated to tenths (x 3.47 → 3.4), so clients start them from nearly the
    /// same point.
    /// </summary>
    [PunRPC]
    void Grapshoot(short y, int id)
    {
        Quaternion rota = Quaternion.Euler(0f, y, 0);
        short tenthsX = (short)(shotPos.position.x * 10);
        short tenthsZ = (short)(shotPos.position.z * 10);
        turretShock();
        Vector3 pos = Vector3.Lerp(shotPos.GetChild(0).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        Vector3 pos1 = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        Vector3 pos2 = Vector3.Lerp(shotPos.GetChild(2).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        CreateSuperBullet(pos, Quaternion.Euler(0, rota.eulerAngles.y + 5, 0), 1, LVSkillOfBot[1], id);
        CreateSuperBullet(pos1, Quaternion.Euler(0f, rota.eulerAngles.y, 0), 1, LVSkillOfBot[1], id + 1);
        CreateSuperBullet(pos2, Quaternion.Euler(0, rota.eulerAngles.y - 5, 0), 1, LVSkillOfBot[1], id + 2);
        id += 2;
    }
    
    /// <summary>
    /// Moves in one random direction while the stored time is ahead of Time.time.
    /// </summary>
    IEnumerator IEMissesBullet()
    {
        float time = Random.Range(0.3f, 1);
        timerMissesBullet = Time.time + time;

        float x = Random.Range(-1f, 1f);
        float y = Random.Range(-1f, 1f);
        Vector2 direction = new Vector2(x, y);
        while (time > Time.time)
        {
            Move(direction);

            yield return null;
        }
    }
    /// <summary>
    /// Burst size is 1 or 2 plus 5 − AIIndex/20 (integer division); AIIndex 40 gives 4 or 5 shots,
    /// and AIIndex 140 or more gives none. The next burst waits 0.3–0.8 s × (count + 1). Each shot
    /// stops if a skill, lazer or fire has started. Aim spread is ±AIIndex/30 degrees, and the
    /// pause between shots grows with AIIndex and timerDeltaShoot.
    /// </summary>
    IEnumerator IEShoot()
    {
        if (slowSpeed == 0||isUsingLazer||isUsingFire||isUsingSkill)
        {
            yield break;
        }
   

        short count = ((short)(Random.Range(1, 3) + (5 - AIIndex / 20)));

        timer = Time.time + Random.Range(0.3f, 0.8f)*(count+1);

        for (short i = 0; i < count; i++)
        {
            if (slowSpeed != 0)
            {
                if (isUsingLazer || isUsingFire || isUsingSkill)
                {
                    yield break;
                }
               
                if (transAttack != null)
                {
                    shootPosBody.LookAt(transAttack);
                }else
                {
                    shootPosBody.LookAt(GameController.GetInstance().localPlayer.transform);
                }
              
                short random_y = ((short)(shootPosBody.eulerAngles.y + Random.Range(-AIIndex * 1f / 30, AIIndex * 1f / 30)));
                // The master increments id before sending; the CmdShoot RPCs then advance it past
                // every extra bullet they create, so ids do not repeat.
                id++;
                photonView.RPC("CmdShoot" + countOfTurret, PhotonTargets.All, random_y, id);
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(Random.Range(0.6f + AIIndex * 1f / 200, 0.4f + AIIndex * 1f / 200)+timerDeltaShoot);
        }
    }
	public byte countOfTurret;
    #endregion

    /// <summary>
    /// Roll 0–99: under 5 STAND, under 10 ATTACK, under 20 CIRCLE, otherwise MOVE (80%). PICK and
    /// CIRCLE are never interrupted here.
    /// </summary>
    void ChangeState()
    {
        if (state != State.PICK && state != State.CIRCLE)
        {
            short roll = (short)Random.Range(0, 100);
            if (roll < 5)
            {
                state = State.STAND;
            }
            else if (roll < 10)
            {
                state = State.ATTACK;
            }
			else if (roll < 20)
			{
				state = State.CIRCLE;
			}
				
            else
            {
                state = State.MOVE;
            }
        }
    }
    /// <summary>
    /// Single bullet from the middle muzzle child, placed 60% of the way toward the shotPos
    /// position truncated to tenths.
    /// </summary>
    [PunRPC]
    void CmdShoot1(short y,int id)
    {

        Quaternion rota = Quaternion.Euler(0, y, 0);
        short tenthsX = (short)(shotPos.position.x * 10);
        short tenthsZ = (short)(shotPos.position.z * 10);
        turretShock();

        Vector3 pos = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        CreateBullet(pos, rota, id);
    }
    /// <summary>
    /// Two bullets with ids id and id+1. this.id then becomes id+1, so the master's next increment
    /// moves past both.
    /// </summary>
    [PunRPC]
    void CmdShoot2(short y, int id)
    {
        Quaternion rota = Quaternion.Euler(0, y, 0);
        short tenthsX = (short)(shotPos.position.x * 10);
        short tenthsZ = (short)(shotPos.position.z * 10);
        turretShock();

        Vector3 pos1 = Vector3.Lerp(shotPos.GetChild(0).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        Vector3 pos2 = Vector3.Lerp(shotPos.GetChild(2).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);

        CreateBullet(pos1, rota, id);
        CreateBullet(pos2, rota, id+1);
        this.id++;
    }
    /// <summary>
    /// Three bullets with ids id, id+1 and id+2. this.id becomes id+2, so the master's next
    /// increment starts at id+3.
    /// </summary>
    [PunRPC]
    void CmdShoot3(short y,int id)
    {

        Quaternion rota = Quaternion.Euler(0, y, 0);
        short tenthsX = (short)(shotPos.position.x * 10);
        short tenthsZ = (short)(shotPos.position.z * 10);
        turretShock();
        Vector3 pos1 = Vector3.Lerp(shotPos.GetChild(0).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        Vector3 pos2 = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        Vector3 pos3 = Vector3.Lerp(shotPos.GetChild(2).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);

        CreateBullet(pos1, rota,id);
        CreateBullet(pos2, rota,id+1);
        CreateBullet(pos3, rota,id+2);
        this.id += 2;
    }


    /// <summary>
    /// Every skill spawns from the middle muzzle; CreateSuperBullet decides what the type does.
    /// </summary>
    [PunRPC]
    void CallSkill(short y,byte type,byte bulletlv,int id)
    {
        short tenthsX = (short)(shotPos.position.x * 10);
        short tenthsZ = (short)(shotPos.position.z * 10);
        Vector3 pos = Vector3.Lerp(shotPos.GetChild(1).transform.position, new Vector3(tenthsX / 10.0f, shotPos.position.y, tenthsZ / 10.0f), 0.6f);
        Quaternion rota = Quaternion.Euler(0f, y, 0f);
        CreateSuperBullet(pos, rota, type,bulletlv,id);
    }

    /// <summary>
    /// No turret shake while the tank is frozen.
    /// </summary>
    void turretShock()
    {
        if (slowSpeed == 0)
        {
            return;
        }
        GameController.GetInstance().CallShock(turret, 0.15f);
    }

    /// <summary>
    /// Every 7 + AIIndex/5 to 15 + AIIndex/5 seconds, broadcasts a random icon id from 0 to 5.
    /// </summary>
    IEnumerator IEUseIcon()
    {
		
		float time = Random.Range(7 + AIIndex * 1f / 5, 15 + AIIndex * 1f / 5);

        timerUseIcon = Time.time + time;
        yield return new WaitForSeconds(time);
        byte iconId = (byte)Random.Range(0, 6);
        photonView.RPC("ShowIcon", PhotonTargets.All, iconId);
    }

    /// <summary>
    /// Each client picks its own random player and promotion string, so the shown text can differ
    /// between clients. The icon is parented to the HUD so it follows the tank.
    /// </summary>
    [PunRPC]
    void ShowIcon(byte id)
    {
        GameController.isPressBtn = true;
        Vector3 iconPos = transform.position;
        iconPos.y = 1.5f;
        iconPos.x -= 0.6f;
        shownChatIcon = Instantiate(chat_iCon_obj, iconPos, Quaternion.identity);
        Transform playerManager = GameController.GetInstance().playerManager;
        Player randomPlayer = playerManager.GetChild(Random.Range(0, playerManager.childCount)).GetComponent<Player>();
        shownChatIcon.GetComponent<DestroyMe>().SetIcon(randomPlayer.promotionStringArr[Random.Range(0, 4)]);
        shownChatIcon.transform.SetParent(myHud_cs.healthSlider.transform.parent);
    }
	/// <summary>
	/// True during grapeshot volleys and multi-shot skills. IEShoot and IEUseSkill3 both check it,
	/// and death clears it.
	/// </summary>
	bool isUsingSkill = false; 
	/// <summary>
	/// Running id for bullets and skills, seeded with playerId*1000 in Start.
	/// </summary>
	public int id;
    float timerUseIcon;
    #region CreateObject
    void CreateSuperBullet(Vector3 pos, Quaternion rota,byte type,byte bulletlv,int id)
    {
        //type 0:shield,  1:grap,  2:boom,  3:fast,  4:invisible,  5:slowmonster,  6: mirror
        if (type == 0)
        {
            // The shield respects the reload time set by PunActiveShield.
            if (Time.time > timerNextActiveShield)
            {
                PunActiveShield(bulletlv);
            }
        }
        else if (type == 1)
        {
            // Grapeshot is spawned at the middle muzzle's height.
            pos.y = shotPos.GetChild(1).transform.position.y;
            TankIO.Bullet b = TankIO.PoolManager.Spawn(TankIO.GameSparksManager.Instance.configGame.Supperbullets[6], pos,rota).GetComponent<TankIO.Bullet>();
            b.owner = gameObject;
            b.OnSpawn();
            b.OnCreated(type,bulletlv, null,this);
            b.id = id;
        }
        else if (type == 2)
        {
            // Bomb and slow zones are placed on the ground.
            pos.y = 0;
            TankIO.Bullet b = TankIO.PoolManager.Spawn(TankIO.GameSparksManager.Instance.configGame.Supperbullets[0], pos, rota).GetComponent<TankIO.Bullet>();
            b.owner = gameObject;
            b.OnCreated(type,bulletlv, null,this);
            b.id = id;
        }
        else if (type == 3)
        {
            TankIO.Bullet b = TankIO.PoolManager.Spawn(TankIO.GameSparksManager.Instance.configGame.Supperbullets[1], pos, rota).GetComponent<TankIO.Bullet>();
            b.owner = gameObject;
            b.OnCreated(type,bulletlv, null,this);
            b.id = id;
			turretShock();

        }
        else if (type == 4)
        {
            // Invisibility is skipped at tank level 4.
            if (tankLV != 4)
            {
                GameController.GetInstance().Invisible(this,bulletlv);

            }
        }
        else if (type==5)
        {
            pos.y = 0;
            SlowPlayerPos b = TankIO.PoolManager.Spawn(TankIO.GameSparksManager.Instance.configGame.Supperbullets[2], pos, rota).GetComponent<SlowPlayerPos>();
            b.owerID = playerId;
            b.OnCreate(bulletlv);
        }
		
        else if (type == 6)
        {
            GameController.GetInstance().MirrorShield(this, bulletlv);
        }
		else if (type == 8) { //Lazer
			UnityEngine.Debug.Log ("bot call skill");
			// isUsingLazer and isUsingFire block shooting and skills until they are cleared
			// elsewhere.
			LazerBullet b = TankIO.PoolManager.Spawn (TankIO.GameSparksManager.Instance.configGame.Supperbullets[4] , pos, rota).transform.GetComponent<TankIO.LazerBullet> ();
			isUsingLazer = true;
			b.OnCreate (bulletlv,this,true);
			b.playerId = playerId;
		}
        else if (type == allSkill.fireThrower) { //FIRE BALL
			FireBullet fb = TankIO.PoolManager.Spawn (TankIO.GameSparksManager.Instance.configGame.Supperbullets[5] , pos, rota).GetComponent<FireBullet> ();
			isUsingFire = true;
			fb.OnCreate (bulletlv,this,true);
			fb.playerId = playerId;
		}
    }

    /// <summary>
    /// A normal pooled bullet; its type and level are both the tank level, and its id comes from
    /// the CmdShoot RPC.
    /// </summary>
    void CreateBullet(Vector3 pos, Quaternion rota, int id)
    {
        TankIO.Bullet b = TankIO.PoolManager.Spawn(bullet, pos, rota).GetComponent<TankIO.Bullet>();
        b.owner = gameObject;
        b.OnCreated(TankLV, TankLV, null, this);
        b.id = id;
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
    public void BoostLVNum(int lvboost)
    {
        LoadTankLVUpdate(lvboost);
    }

    /// <summary>
    /// Max health = base HP + BoostItemTank's addition for the boost level +
    /// BonusHPForOneLevel[myLV]*10; for example, 200 + 30 + 2*10 = 250. It is stored as startHP and
    /// health is filled to it.
    /// </summary>
    public void LoadTankLVUpdate(int lvInput)
    {
        Debug.Log(childTankTypeForThisPlayer.HP);
        Debug.Log(lvInput);
        maxHealth = childTankTypeForThisPlayer.HP;
        maxHealth = (short)(maxHealth + BoostItemTank.GetAdditionValue(lvInput, childTankTypeForThisPlayer.HP));
		int levelBonusHP = TankIO.ApplicationUser.BonusHPForOneLevel [myLV]*10;
		maxHealth += (short)levelBonusHP;
        startHP = maxHealth;
		ReduceHealth (maxHealth);
		Debug.Log (myName+startHP);
    }
    #endregion
    /// <summary>
    /// Instantiation data layout: [0] playerId, [1] name, [2] level, [3] avatar "flag|index", [4]
    /// skills "type-level|…", [5] AIIndex, [6] skin code, [7] a byte.
    /// </summary>
    void OnPhotonInstantiate(PhotonMessageInfo info)
    {
		timerDeltaShoot = 0;
		if (TankIO.GameController.GetInstance ().isTutorial) {
			timerDeltaShoot = Random.Range (4f, 10);
		}
        object[] datas = photonView.instantiationData;
        playerId = (byte)datas[0];
        string botName = (string)datas[1];
        byte TankLV = (byte)datas[2];
        byte tempLV = TankLV;
        if (TankLV < 1)
        {
            TankLV = 1;
        }
        else if (TankLV > 25)
        {
            TankLV = 25;
        }
        // Levels above 10 are replaced by a random 6–9 for the score entry.
        if (tempLV > 10)
        {
            tempLV = (byte) Random.Range(6, 10);
        }
		IDSkinUse = (string)datas [6];
		byte randomTraiIndex = (byte)datas[7];
        string avatarStr = (string)datas[3];
        string[] avatarStrs = avatarStr.Split('|');
        // "1|4" selects avatarIcon[4]; any other flag uses the default icon.
        if (avatarStrs[0] == "1")
        {
            avatarSprite = TankIO.GameSparksManager.Instance.avatarIcon[int.Parse(avatarStrs[1])];
        }
        else
        {
            avatarSprite = TankIO.GameSparksManager.Instance.defaultIcon;
        }

        AIIndex = (int)datas[5];

        myName = botName;
        scoreItem = new TankIO.ScoreItem(playerId, myName, tempLV, avatarSprite, gameObject);

		
        // Up to three "type-level" entries fill the skill slots; for example, "2-1|5-0|8-2". Each
        // slot's reload is its activation time plus 5 s.
        string[] skillOfBot = ((string)datas[4]).Split('|');
        for (int i = 0; i < skillOfBot.Length; i++)
        {
            string[] tempArr = skillOfBot[i].Split('-');
            SkillOfBot[i] = byte.Parse(tempArr[0]);
            LVSkillOfBot[i] = byte.Parse(tempArr[1]);
        
			TimeReloadSkill[i] = TankIO.GameSparksManager.Instance.configGame.skillInfomations [SkillOfBot [i]].skillActivationtime [LVSkillOfBot [i]]+5f;
        }
		maxHealth = (short)(childTankTypeForThisPlayer.HP + TankIO.ApplicationUser.BonusHPForOneLevel [TankIO.GameSparksManager.Instance.applicationUser.Level]);

    }
    /// <summary>
    /// Multipliers on nav speed; ResetPosition sets both back to 1.
    /// </summary>
    public void SetSpeed()
    {
        speedGift = 1.2f;
    }
    public void SetSlow()
    {
        slowSpeed = 0.35f;
    }

    /// <summary>
    /// Finds the cadaver by id and hands it to this bot.
    /// </summary>
    [PunRPC]
    void PunDespawnCadaver(int idCadaver)
    {
        foreach (TankIO.Cadaver c in TankIO.GameController.GetInstance().listCadaver)
        {
            if (c.ID==idCadaver)
            {
                c.TakeCadaver(this);
                break;
            }
        }
    }
    /// <summary>
    /// The master adds the EXP, broadcasts the new absolute total through PunChangeEXP, and then
    /// despawns the cadaver on all clients.
    /// </summary>
    public void TakeCadaver(TankIO.Cadaver cadaver)
    {
        if (PhotonNetwork.isMasterClient)
        {
            currentEXP += cadaver.EXP;
            photonView.RPC("PunChangeEXP", PhotonTargets.All, (short)currentEXP);
            photonView.RPC("PunDespawnCadaver", PhotonTargets.All, cadaver.ID);
        }
    }
    /// <summary>
    /// Drop indices 0–4 from PunChangePlayerKilled each load a resource, placed on the ground at
    /// the tank.
    /// </summary>
    [PunRPC]
    void CreateBonusobj(byte typeget)
    {
        Vector3 pos = transform.position;
        pos.y = 0;
        if (typeget==0){
            Instantiate(Resources.Load("COIN"), pos, Quaternion.identity);

        }else if (typeget==1){
            Instantiate(Resources.Load("COIN2"), pos, Quaternion.identity);

        }
        else if (typeget == 2)
        {
            Instantiate(Resources.Load("GEM"), pos, Quaternion.identity);

        }else if (typeget == 3)
        {
            Instantiate(Resources.Load("TreasureKey"), pos, Quaternion.identity);

        }
        else if (typeget == 4)
        {
            Instantiate(Resources.Load("Energy"), pos, Quaternion.identity);

        }
    }
}
