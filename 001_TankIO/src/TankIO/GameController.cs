using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// The match controller of a game scene: who is in the match (players, bots, bullets, EXP
    /// orbs), the score table and its leaderboard, spawn points, the local player's skill
    /// buttons, the buffs and skill effects on tanks, deaths and respawns, the galaxy stone, and
    /// the way back to the menu. Its PhotonView carries the match-wide RPCs.
    /// </summary>
    public class GameController : Photon.MonoBehaviour
    {
        private static GameController instance;

        public static GameController GetInstance()
        {
            return instance;
        }

        // Set while a UI button is being pressed, so the press does not also fire the turret
        // (Player.Shoot2 skips one shot when it finds it set).
        public static bool isPressBtn;
        // The longest time the local player stayed alive in this match, in minutes.
        public static int aliveMin;

        #region Scene
        public UIGame ui;
        public ScoreManager ScoreMG;
        // Parent of every Player tank.
        public Transform playerManager;
        // Colour of each of the 8 player slots (by playerId).
        public Team[] teams;
        // Where tanks appear; spawPos[0] also gives the ground height.
        public Transform[] spawPos;
        // Points bots and monsters wander to, and points bots flee to.
        public List<Transform> spawnManager;
        public List<Transform> fleeManager;
        // The EXP orb prefab a destroyed tank drops.
        public Cadaver cadaver;
        public Text RLbullet_txt;
        public Text cur_dame;
        // Highlight of the three skill buttons, and of the shield button at shieldIndex.
        public GameObject[] Selected_Skill_eff;
        public int shieldIndex = 3;
        // The tutorial hints, in this order: start (move and shoot), use a skill, reload.
        public Transform firstButtonNotify;
        // The galaxy-stone widget (child 0: stone in 10 s, child 1: stone out), the cover over
        // the stone in the middle of the map, and the stone itself.
        public GameObject ShowProceesBot;
        public GameObject mid_obj;
        public Gif_Obj powerObj;
        // In-match leaderboard rows, best first.
        public LBitem[] leaderboardItems;
        // Red flash when the local tank is hit, the EXP gain effect, the shield-blocked alert.
        public GameObject redEff_obj;
        public GameObject addExpEff_obj;
        public GameObject shieldAlert_obj;
        // Seconds a destroyed tank waits before it comes back.
        public float respawnDelay = 3f;
        // How many more times the frog mother comes back after her brood is gone.
        public int countRespawnFrog = 3;
        #endregion

        #region Match state
        [HideInInspector]
        public Player localPlayer;
        public Dictionary<PhotonPlayer, Player> usersInRoom = new Dictionary<PhotonPlayer, Player>();
        public List<SmartBot> listSmartBot = new List<SmartBot>();
        public List<Bullet> listBullet = new List<Bullet>();
        public List<Cadaver> listCadaver = new List<Cadaver>();
        public List<FrogChildControl> frogChildArr = new List<FrogChildControl>();
        [HideInInspector]
        public FrogControl frogMother;
        [HideInInspector]
        public GiftInSceneController giftInSceneController;
        // The tank turned into the super robot, and whether the galaxy stone can be taken.
        [HideInInspector]
        public GameObject LV5Target;
        public bool haveStoneRobot;
        public bool isHostRoom;
        public bool isTutorial;
        public bool IsGameOver;
        // The local player touched the treasure.
        public bool isGetBonus;
        // Pickups the local player collected this match.
        public int totalCoinObtained;
        public int totalGemObtained;
        public int totalEnegyObtained;
        // Until when each player slot has the speed gift, the reload gift (double damage) and
        // the mirror shield.
        [HideInInspector]
        public float[] runSpeedOfPlayerTime = new float[MaxSlots];
        [HideInInspector]
        public float[] reloadBulletTimes = new float[MaxSlots];
        [HideInInspector]
        public float[] timerMirrorShield = new float[MaxSlots];
        // The skill in each of the local player's three skill buttons (-2: none).
        public int btnskill1ID = -2;
        public int btnskill2ID = -2;
        public int btnskill3ID = -2;
        // The skill buttons that hold the mirror shield (null for the others).
        [HideInInspector]
        public GameObject[] mirSkillbtn_obj = new GameObject[3];
        #endregion

        private const int MaxSlots = 8;
        // Gifts last this long; a slowed tank moves at this rate (as SmartBot.SetSlow).
        private const float giftTime = 30f;
        private const float slowRate = 0.35f;
        // Turret recoil.
        private const float shockDistance = 0.1f;
        private const int hintStart = 0;
        private const int hintSkill = 1;
        private const int hintReload = 2;

        private byte[] skillLevels = new byte[3];
        private int[] skillUses = new int[3];
        private float[] frozenUntil = new float[MaxSlots];
        private List<Transform> shocking = new List<Transform>();

        void Awake()
        {
            instance = this;
            aliveMin = 0;
            // The arena of the scene loaded, "SingleMode" (1) or "SingleMode"+N: a coin picked up
            // here is worth N times its value.
            string map = SceneManager.GetActiveScene().name.Substring(MainMenu.SceneNameGame.Length);
            GifManager.mapindex = map == "" ? 1 : int.Parse(map);
            if (PhotonNetwork.inRoom)
            {
                string mode = PhotonNetwork.room.Name.Split('|')[0];
                isHostRoom = mode == "HOST";
                isTutorial = mode == "TUTORIAL";
            }
        }

        IEnumerator Start()
        {
            // GifManager registers itself in its own Start: the master schedules the first gift
            // of every spawn point once it has.
            yield return null;
            if (PhotonNetwork.isMasterClient && GifManager.instant != null)
            {
                for (int i = 0; i < GifManager.instant.spawnPos.Length; i++)
                {
                    GifManager.instant.CreateGif(i);
                }
            }
        }

        void Update()
        {
            if (localPlayer == null)
            {
                foreach (Player p in usersInRoom.Values)
                {
                    if (p.photonView.isMine)
                    {
                        SetupLocalPlayer(p);
                        break;
                    }
                }
            }
        }

        #region Photon
        // Player.cs writes IDUser, lv, kill and dead as player properties; every copy of that
        // player follows them here.
        void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
        {
            PhotonPlayer owner = (PhotonPlayer)playerAndUpdatedProps[0];
            ExitGames.Client.Photon.Hashtable props = (ExitGames.Client.Photon.Hashtable)playerAndUpdatedProps[1];
            Player player;
            if (!usersInRoom.TryGetValue(owner, out player))
            {
                // Not registered yet (its Start has not run).
                foreach (Player p in FindObjectsOfType<Player>())
                {
                    if (p.photonView.owner == owner)
                    {
                        player = p;
                    }
                }
                if (player == null)
                {
                    return;
                }
            }
            if (props.ContainsKey("IDUser"))
            {
                player.playerId = (byte)props["IDUser"];
                player.scoreItem.IDUser = player.playerId;
            }
            if (props.ContainsKey("kill"))
            {
                player.scoreItem.Destroyed = (short)props["kill"];
            }
            if (props.ContainsKey("dead"))
            {
                player.scoreItem.Bedestroyed = (short)props["dead"];
            }
            if (props.ContainsKey("lv"))
            {
                player.TankLV = (byte)props["lv"];
            }
            OnChangeScore();
        }

        void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
            Player player;
            if (usersInRoom.TryGetValue(otherPlayer, out player))
            {
                usersInRoom.Remove(otherPlayer);
                ScoreMG.scoreIndex.Remove(player.scoreItem);
                OnChangeScore();
            }
        }

        // A super robot was destroyed: the galaxy stone comes back and bots go for it.
        [PunRPC]
        public void RespawnPowerObj()
        {
            LV5Target = null;
            haveStoneRobot = true;
            powerObj.gameObject.SetActive(true);
            ShowProceesBot.SetActive(true);
            foreach (SmartBot bot in listSmartBot)
            {
                bot.transPick = mid_obj.transform;
                bot.NewState(SmartBot.State.PICK);
            }
        }

        // The master scheduled gift type at spawn point index.
        [PunRPC]
        public void GiftMsg(byte index, byte type)
        {
            GifManager.instant.Repawn(index, type);
        }

        // Redraw the galaxy stone's capture bar.
        [PunRPC]
        public void cmdchangetime()
        {
            powerObj.cmdchangetime();
        }

        // A tank reached the treasure: it is gone for everyone.
        [PunRPC]
        public void TakeBonus()
        {
            if (TreaSureControl.instance != null)
            {
                TreaSureControl.instance.CallHide();
            }
        }
        #endregion

        #region Match
        public Vector3 GetSpawnPosition()
        {
            return spawPos[UnityEngine.Random.Range(0, spawPos.Length)].position;
        }

        // Ranks the score table on the leaderboard and gives the leader the king hat.
        public void OnChangeScore()
        {
            List<ScoreItem> sorted = new List<ScoreItem>(ScoreMG.scoreIndex);
            sorted.Sort((a, b) => (b.Destroyed - b.Bedestroyed).CompareTo(a.Destroyed - a.Bedestroyed));
            for (int i = 0; i < leaderboardItems.Length; i++)
            {
                if (i < sorted.Count)
                {
                    leaderboardItems[i].SetItem(sorted[i], (byte)(ScoreMG.GetRank(sorted[i].IDUser) + 1));
                }
                else
                {
                    leaderboardItems[i].SetNull();
                }
            }
            // Nobody is king until someone scores.
            int king = -1;
            if (sorted.Count > 0 && sorted[0].Destroyed - sorted[0].Bedestroyed > 0)
            {
                king = sorted[0].IDUser;
            }
            foreach (Player p in usersInRoom.Values)
            {
                if (p.playerId == king)
                {
                    p.SetKing();
                }
                else
                {
                    p.SetNotKing();
                }
            }
            foreach (SmartBot bot in listSmartBot)
            {
                if (bot.playerId == king)
                {
                    bot.SetKing();
                }
                else
                {
                    bot.SetNotKing();
                }
            }
        }

        // The local tank was destroyed: count down, then respawn it (respawnNow skips the wait).
        public void DisplayDeath(bool respawnNow)
        {
            StartCoroutine(IERespawnPlayer(respawnNow ? 0f : respawnDelay));
        }

        IEnumerator IERespawnPlayer(float delay)
        {
            if (IsGameOver)
            {
                yield break;
            }
            ui.relife.SetActive(true);
            float end = Time.time + delay;
            while (Time.time < end)
            {
                ui.SetSpawnDelay(end - Time.time);
                yield return null;
            }
            if (IsGameOver)
            {
                yield break;
            }
            ui.DisableDeath();
            ui.SetOnRespawnNow();
            localPlayer.photonView.RPC("ResetPosition", PhotonTargets.All);
        }

        // A bot was destroyed (on the master): it comes back after the same wait.
        public void DisplayBotDeath(SmartBot b)
        {
            StartCoroutine(IERespawnBot(b));
        }

        IEnumerator IERespawnBot(SmartBot b)
        {
            yield return new WaitForSeconds(respawnDelay);
            if (!IsGameOver && b != null)
            {
                b.photonView.RPC("ResetPosition", PhotonTargets.All);
            }
        }

        // Leaves the room if still in it and goes back to the menu.
        public void RestartGame()
        {
            IsGameOver = true;
            if (PhotonNetwork.inRoom)
            {
                PhotonNetwork.LeaveRoom();
            }
            PhotonNetwork.LoadLevel(MainMenu.SceneNameMenu);
        }
        #endregion

        #region Galaxy stone and monsters
        // A tank became the super robot: the stone is taken.
        public void onPlayerGetlv5(GameObject go)
        {
            ShowProceesBot.SetActive(false);
        }

        public void HidePower()
        {
            powerObj.DestroyMe();
        }

        // The frog mother died: her next life starts at another point of the map.
        public void resPawnMonster(GameObject go)
        {
            go.transform.position = spawnManager[UnityEngine.Random.Range(0, spawnManager.Count)].position;
        }
        #endregion

        #region Effects on tanks
        public void LevelUp(Player p, float delay)
        {
            ShowFor(p.tankeff_cs.lvUp_eff_obj, delay);
        }

        public void LevelUp(SmartBot b, float delay)
        {
            ShowFor(b.tankeff_cs.lvUp_eff_obj, delay);
        }

        // Frozen bomb: the tank can neither move nor shoot for the bomb's time.
        public void FrozenPlayer(Player p)
        {
            p.slowSpeed = 0;
            float time = FrozenTime();
            frozenUntil[p.playerId] = Time.time + time;
            StartCoroutine(After(time, () =>
            {
                if (frozenUntil[p.playerId] <= Time.time)
                {
                    p.slowSpeed = p.tankeff_cs.slowTank.activeSelf ? slowRate : 1f;
                }
            }));
        }

        public void FrozenPlayer(SmartBot b)
        {
            b.slowSpeed = 0;
            float time = FrozenTime();
            frozenUntil[b.playerId] = Time.time + time;
            StartCoroutine(After(time, () =>
            {
                if (frozenUntil[b.playerId] <= Time.time)
                {
                    b.slowSpeed = b.tankeff_cs.slowTank.activeSelf ? slowRate : 1f;
                }
            }));
        }

        float FrozenTime()
        {
            // FrozenBomb does not pass its level: the level 1 time.
            return GameSparksManager.Instance.configGame.skillInfomations[7].skillActivationtime[1];
        }

        // Slow zone: called when a tank enters the zone and again when it leaves.
        public void SlowPlayer(Player p)
        {
            bool slow = !p.tankeff_cs.slowTank.activeSelf;
            p.tankeff_cs.slowTank.SetActive(slow);
            if (p.slowSpeed != 0)
            {
                p.slowSpeed = slow ? slowRate : 1f;
            }
        }

        public void SlowPlayer(SmartBot b)
        {
            bool slow = !b.tankeff_cs.slowTank.activeSelf;
            b.tankeff_cs.slowTank.SetActive(slow);
            if (b.slowSpeed != 0)
            {
                if (slow)
                {
                    b.SetSlow();
                }
                else
                {
                    b.slowSpeed = 1f;
                }
            }
        }

        // Speed gift: faster for giftTime.
        public void TakeGifActiveSuperSpeed(Player p)
        {
            runSpeedOfPlayerTime[p.playerId] = Time.time + giftTime;
            p.SetSpeed();
            p.boostSpeed_obj.SetActive(true);
            StartCoroutine(After(giftTime, () =>
            {
                if (runSpeedOfPlayerTime[p.playerId] <= Time.time)
                {
                    p.speedGift = 1f;
                    p.boostSpeed_obj.SetActive(false);
                }
            }));
        }

        public void TakeGifActiveSuperSpeed(SmartBot b)
        {
            runSpeedOfPlayerTime[b.playerId] = Time.time + giftTime;
            b.SetSpeed();
            b.boostSpeed_obj.SetActive(true);
            StartCoroutine(After(giftTime, () =>
            {
                if (runSpeedOfPlayerTime[b.playerId] <= Time.time)
                {
                    b.speedGift = 1f;
                    b.boostSpeed_obj.SetActive(false);
                }
            }));
        }

        // Reload gift: the tank's bullets do double damage for giftTime.
        public void TakeGifActiveReloadBullet(Player p)
        {
            reloadBulletTimes[p.playerId] = Time.time + giftTime;
        }

        public void TakeGifActiveReloadBullet(SmartBot b)
        {
            reloadBulletTimes[b.playerId] = Time.time + giftTime;
        }

        // Half-reload gift (the local player reloads in half the time until it dies).
        public void TakeGifActiveSuperInterVal()
        {
            RLbullet_txt.text = ShopManager.fireRate(localPlayer.maxBulletNum, localPlayer.bulletInterval, localPlayer.reloadBulletTime / 2).ToString("F0") + " RPM";
        }

        // Full bullets, and every skill button ready with all its shots.
        public void ResetBulletNum()
        {
            localPlayer.bulletNum = localPlayer.maxBulletNum;
            if (!localPlayer.isActiveSkill)
            {
                localPlayer.myHud_cs.skillstatus_txt.text = localPlayer.bulletNum.ToString();
            }
            for (int slot = 0; slot < 3; slot++)
            {
                if (SlotSkill(slot) >= 0)
                {
                    skillUses[slot] = SkillShots(slot);
                    SetSlotShots(slot, skillUses[slot]);
                    ActivateSlot(slot);
                }
            }
        }

        public void Invisible(Player p, byte level)
        {
            float time = GameSparksManager.Instance.configGame.skillInfomations[4].skillActivationtime[level];
            p.isInvisible = true;
            if (p.photonView.isMine)
            {
                EndSkill(SlotOf(4));
            }
            else
            {
                p.tankObj.SetActive(false);
                p.mapMarker.hide();
            }
            StartCoroutine(After(time, () =>
            {
                p.isInvisible = false;
                if (!p.photonView.isMine)
                {
                    p.tankObj.SetActive(true);
                    if (p.gameObject.activeSelf)
                    {
                        p.mapMarker.show();
                    }
                }
            }));
        }

        public void Invisible(SmartBot b, byte level)
        {
            float time = GameSparksManager.Instance.configGame.skillInfomations[4].skillActivationtime[level];
            MapMarker marker = b.GetComponent<MapMarker>();
            b.isInvisible = true;
            b.tankObj.SetActive(false);
            marker.hide();
            StartCoroutine(After(time, () =>
            {
                b.isInvisible = false;
                b.tankObj.SetActive(true);
                if (b.gameObject.activeSelf)
                {
                    marker.show();
                }
            }));
        }

        // Mirror shield: reflects bullets for the skill's time (hidden, not ended, inside a zone
        // that blocks shields).
        public void MirrorShield(Player p, byte level)
        {
            float time = GameSparksManager.Instance.configGame.skillInfomations[6].skillActivationtime[level];
            timerMirrorShield[p.playerId] = Time.time + time;
            p.isCallMirShield = true;
            p.tankeff_cs.mirrorShieldObj.SetActive(!p.lockShield);
            if (p.photonView.isMine)
            {
                EndSkill(SlotOf(6));
            }
            StartCoroutine(After(time, () =>
            {
                if (timerMirrorShield[p.playerId] <= Time.time)
                {
                    p.isCallMirShield = false;
                    p.tankeff_cs.mirrorShieldObj.SetActive(false);
                }
            }));
        }

        public void MirrorShield(SmartBot b, byte level)
        {
            float time = GameSparksManager.Instance.configGame.skillInfomations[6].skillActivationtime[level];
            timerMirrorShield[b.playerId] = Time.time + time;
            b.tankeff_cs.mirrorShieldObj.SetActive(!b.lockShield);
            StartCoroutine(After(time, () =>
            {
                if (timerMirrorShield[b.playerId] <= Time.time)
                {
                    b.tankeff_cs.mirrorShieldObj.SetActive(false);
                }
            }));
        }

        // Turret recoil for time seconds.
        public void CallShock(Transform t, float time)
        {
            if (shocking.Contains(t))
            {
                return;
            }
            StartCoroutine(IEShock(t, time));
        }

        IEnumerator IEShock(Transform t, float time)
        {
            shocking.Add(t);
            Vector3 rest = t.localPosition;
            t.localPosition = rest - Vector3.forward * shockDistance;
            yield return new WaitForSeconds(time);
            if (t != null)
            {
                t.localPosition = rest;
            }
            shocking.Remove(t);
        }
        #endregion

        #region Local player's skills and UI
        // The local tank appeared: fill its skill buttons and connect the battle buttons to it.
        void SetupLocalPlayer(Player p)
        {
            localPlayer = p;
            // The loadout the menu keeps (the lobby tutorial writes it just before its match).
            btnskill1ID = PlayerPrefs.GetInt("sk1", -2);
            btnskill2ID = PlayerPrefs.GetInt("sk2", -2);
            btnskill3ID = PlayerPrefs.GetInt("sk3", -2);
            for (int slot = 0; slot < 3; slot++)
            {
                int id = SlotSkill(slot);
                if (id >= 0)
                {
                    skillLevels[slot] = SkillLevel(slot);
                    skillUses[slot] = SkillShots(slot);
                }
                MonoBehaviour button = SlotButton(slot);
                if (button == null)
                {
                    continue;
                }
                button.gameObject.SetActive(id >= 0);
                mirSkillbtn_obj[slot] = id == 6 ? button.gameObject : null;
                if (id < 0)
                {
                    continue;
                }
                SetSlotDelay(slot, GameSparksManager.Instance.configGame.skillInfomations[id].skillReloadtime[skillLevels[slot]]);
                SetSlotShots(slot, skillUses[slot]);
                Button press = button.GetComponent<Button>();
                if (press != null)
                {
                    int pressed = slot;
                    press.onClick.AddListener(() => PressSkill(pressed));
                }
            }
            ui.reloadBullet_Btn.onClick.AddListener(() => localPlayer.CallReloadBTN());
            if (ShieldButton.instance != null)
            {
                Button shield = ShieldButton.instance.GetComponent<Button>();
                if (shield != null)
                {
                    shield.onClick.AddListener(PressShield);
                }
            }
        }

        void PressSkill(int slot)
        {
            if (IsGameOver || !localPlayer.gameObject.activeSelf || !SlotReady(slot))
            {
                return;
            }
            int id = SlotSkill(slot);
            isPressBtn = true;
            localPlayer.skillType = id;
            localPlayer.lvtoSend = skillLevels[slot];
            if (id == 4)
            {
                localPlayer.CallInvisibleSkill();
                return;
            }
            if (id == 6)
            {
                localPlayer.CallMirrorShield();
                return;
            }
            Selected_Skill_eff[slot].SetActive(true);
            localPlayer.myHud_cs.icon_skill_img.sprite = GameSparksManager.Instance.configGame.skillInfomations[id].skillImageActive;
            if (slot == 0)
            {
                localPlayer.StartTouchSkill1();
            }
            else if (slot == 1)
            {
                localPlayer.StartTouchSkill2();
            }
            else
            {
                localPlayer.StartTouchSkill3();
            }
        }

        void PressShield()
        {
            if (IsGameOver || !ShieldButton.isAvaialbe || localPlayer.isCallShield || localPlayer.lockShield)
            {
                return;
            }
            localPlayer.StartTouchRightBTN();
        }

        // One shot of the skill in that button was fired; the last one starts its cooldown.
        public void OnEndSkill1()
        {
            EndSkill(0);
        }

        public void OnEndSkill2()
        {
            EndSkill(1);
        }

        public void OnEndSkill3()
        {
            EndSkill(2);
        }

        void EndSkill(int slot)
        {
            if (slot < 0 || SlotSkill(slot) < 0)
            {
                return;
            }
            InfomationNotifyUseSkill(false);
            skillUses[slot]--;
            if (skillUses[slot] > 0)
            {
                SetSlotShots(slot, skillUses[slot]);
                return;
            }
            skillUses[slot] = SkillShots(slot);
            localPlayer.isActiveSkill = false;
            Selected_Skill_eff[slot].SetActive(false);
            localPlayer.myHud_cs.SetDefaultUI();
            SetSlotShots(slot, skillUses[slot]);
            ReloadSlot(slot);
        }

        // The shield ended: its button cools down.
        public void OnEndTouchRightBTNShield()
        {
            ShieldButton.instance.CallReload();
        }

        // A laser or flamethrower of the local player runs for time seconds, then its button
        // cools down.
        public void CallLazeFireUI(float time, int skillId)
        {
            int slot = SlotOf(skillId);
            if (slot < 0)
            {
                return;
            }
            Selected_Skill_eff[slot].SetActive(true);
            StartCoroutine(After(time, () => EndSkill(slot)));
        }

        public void ShieldAlertMSG(bool b)
        {
            shieldAlert_obj.SetActive(b);
        }

        public void playRedEff()
        {
            ShowFor(redEff_obj, 0.1f);
        }

        public void CallAddexpEff()
        {
            addExpEff_obj.SetActive(false);
            ShowFor(addExpEff_obj, 1f);
        }

        public void InfomationNotifyTutorial()
        {
            ShowHint(hintStart, true);
        }

        public void InfomationNotifyUseSkill(bool b)
        {
            ShowHint(hintSkill, b);
        }

        public void InfomationNotifyReloadBullet()
        {
            ShowHint(hintReload, true);
        }

        void ShowHint(int index, bool show)
        {
            if (index < firstButtonNotify.childCount)
            {
                firstButtonNotify.GetChild(index).gameObject.SetActive(show);
            }
        }

        int SlotSkill(int slot)
        {
            return slot == 0 ? btnskill1ID : (slot == 1 ? btnskill2ID : btnskill3ID);
        }

        int SlotOf(int skillId)
        {
            for (int slot = 0; slot < 3; slot++)
            {
                if (SlotSkill(slot) == skillId)
                {
                    return slot;
                }
            }
            return -1;
        }

        // The player's level of that button's skill, raised by the levels boosted before the
        // battle (a boost of n shows as n - 1 levels), up to the top level.
        byte SkillLevel(int slot)
        {
            int id = SlotSkill(slot);
            int level = 1;
            foreach (Skill s in GameSparksManager.Instance.applicationUser.SkillUser)
            {
                if (s.IDSkill == id)
                {
                    level = s.LevelSkill;
                    break;
                }
            }
            int boost = GameSparksManager.Instance.boostSkillNum[slot];
            if (boost > 1)
            {
                level += boost - 1;
            }
            int top = GameSparksManager.Instance.configGame.skillInfomations[id].skillCoin.Length - 1;
            return (byte)(level < top ? level : top);
        }

        int SkillShots(int slot)
        {
            return GameSparksManager.Instance.configGame.skillBulletNumList[SlotSkill(slot)];
        }

        // The three skill buttons (the ones turnOffShield finds through mirSkillbtn_obj).
        MonoBehaviour SlotButton(int slot)
        {
            if (slot == 0)
            {
                return Skill1Controler.instance;
            }
            if (slot == 1)
            {
                return Skill2Controler.instance;
            }
            return Skill3Controler.instance;
        }

        bool SlotReady(int slot)
        {
            return slot == 0 ? Skill1Controler.isAvaialbe : (slot == 1 ? Skill2Controler.isAvaialbe : Skill3Controler.isAvaialbe);
        }

        void SetSlotDelay(int slot, float delay)
        {
            if (slot == 0 && Skill1Controler.instance != null)
            {
                Skill1Controler.instance.delayTime = delay;
            }
            else if (slot == 1 && Skill2Controler.instance != null)
            {
                Skill2Controler.instance.delayTime = delay;
            }
            else if (slot == 2 && Skill3Controler.instance != null)
            {
                Skill3Controler.instance.delayTime = delay;
            }
        }

        void SetSlotShots(int slot, int shots)
        {
            if (slot == 0 && Skill1Controler.instance != null)
            {
                Skill1Controler.instance.BulletNum = shots;
                Skill1Controler.instance.ReloadBulletNum();
            }
            else if (slot == 1 && Skill2Controler.instance != null)
            {
                Skill2Controler.instance.BulletNum = shots;
                Skill2Controler.instance.ReloadBulletNum();
            }
            else if (slot == 2 && Skill3Controler.instance != null)
            {
                Skill3Controler.instance.BulletNum = shots;
                Skill3Controler.instance.ReloadBulletNum();
            }
        }

        void ReloadSlot(int slot)
        {
            if (slot == 0 && Skill1Controler.instance != null)
            {
                Skill1Controler.instance.CallReload();
            }
            else if (slot == 1 && Skill2Controler.instance != null)
            {
                Skill2Controler.instance.CallReload();
            }
            else if (slot == 2 && Skill3Controler.instance != null)
            {
                Skill3Controler.instance.CallReload();
            }
        }

        void ActivateSlot(int slot)
        {
            if (slot == 0 && Skill1Controler.instance != null)
            {
                Skill1Controler.instance.ActiveBtn();
            }
            else if (slot == 1 && Skill2Controler.instance != null)
            {
                Skill2Controler.instance.ActiveBtn();
            }
            else if (slot == 2 && Skill3Controler.instance != null)
            {
                Skill3Controler.instance.ActiveBtn();
            }
        }
        #endregion

        void ShowFor(GameObject go, float seconds)
        {
            go.SetActive(true);
            StartCoroutine(After(seconds, () => go.SetActive(false)));
        }

        IEnumerator After(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
