// Part of the scene table: the battle scenes "SingleMode" (arena 1, also the tutorial match) and
// "SingleMode2".."SingleMode5" (the other arenas), and the prefabs a match instantiates: the
// player's tank "Player" with what it loads ("HUD", "TankEff", "ArrowTank"), its bullet, the bots
// "SmartBot"+tankId, the EXP orb, the drops of a destroyed tank, and the skill shots the boot
// scene's game config holds. The arenas share one layout; the map art is not held here.
using System.Collections.Generic;
using TankIO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        const int PlayerSlots = 8;

        static readonly Color[] TeamColors =
        {
            new Color(0.91f, 0.30f, 0.24f, 1f), new Color(0.20f, 0.60f, 0.86f, 1f), new Color(0.18f, 0.80f, 0.44f, 1f), new Color(0.95f, 0.61f, 0.07f, 1f),
            new Color(0.61f, 0.35f, 0.71f, 1f), new Color(0.10f, 0.74f, 0.61f, 1f), new Color(0.91f, 0.46f, 0.70f, 1f), new Color(0.60f, 0.40f, 0.20f, 1f)
        };

        static void AddSingleModeScenes()
        {
            AddScene("SingleMode", BuildSingleMode);
            for (int i = 2; i <= ArenaCount; i++)
            {
                AddScene("SingleMode" + i, BuildSingleMode);
            }
        }

        static void BuildSingleMode()
        {
            // The camera follows the local tank (Player.Start: Camera.main's FollowTarget).
            Obj("Main Camera", null, typeof(Camera), typeof(FollowTarget)).transform.position = new Vector3(0f, 14f, -10f);
            GameObject audio = Obj("Audio", null, typeof(AudioSource), typeof(AudioManager));
            audio.GetComponent<AudioManager>().musicSource = audio.GetComponent<AudioSource>();

            GameObject managers = Obj("GameManagers", null, typeof(PhotonView), typeof(GameController), typeof(ScoreManager),
                typeof(TimeManager), typeof(PhotonNetworkSingleMode), typeof(GifManager));
            GameController game = managers.GetComponent<GameController>();
            game.ScoreMG = managers.GetComponent<ScoreManager>();
            game.playerManager = Obj("Players", null).transform;
            game.cadaver = Prefab("Cadaver").GetComponent<Cadaver>();

            // The player slots' colours (by playerId).
            game.teams = new Team[PlayerSlots];
            for (int i = 0; i < PlayerSlots; i++)
            {
                game.teams[i] = new Team { color = TeamColors[i] };
            }

            // Where tanks appear, where bots and monsters wander and flee to: around the middle.
            Transform points = Obj("Points", null).transform;
            game.spawPos = new Transform[4];
            game.spawnManager = new List<Transform>();
            game.fleeManager = new List<Transform>();
            for (int i = 0; i < 4; i++)
            {
                float x = i % 2 == 0 ? -12f : 12f;
                float z = i < 2 ? -12f : 12f;
                game.spawPos[i] = Point("Spawn" + i, points, x, z);
                game.spawnManager.Add(Point("Wander" + i, points, x / 2f, z / 2f));
                game.fleeManager.Add(Point("Flee" + i, points, x * 1.5f, z * 1.5f));
            }

            // The galaxy stone in the middle, under a cover that hides with an animation; a tank
            // that stays on it becomes the super robot.
            game.mid_obj = Obj("Middle", null, typeof(Animator));
            game.powerObj = Obj("GalaxyStone", game.mid_obj.transform, typeof(SphereCollider), typeof(MapMarker), typeof(Gif_Obj)).GetComponent<Gif_Obj>();
            game.powerObj.transform.position = new Vector3(0f, 0.8f, 0f);
            game.powerObj.isLVType = true;

            BuildBattleUI(game);

            TimeManager time = managers.GetComponent<TimeManager>();
            time.roundTime_txt = Comp<Text>("RoundTime", game.ui.transform);
            // The end-of-round countdown: [1] the last seconds, [2] the galaxy stone's; both animate.
            time.EndGame = new GameObject[3];
            time.EndGame[0] = UI("RoundClock", game.ui.transform);
            time.EndGame[1] = Inactive(Comp<Animator>("Countdown", game.ui.transform)).gameObject;
            time.EndGame[2] = Inactive(Comp<Animator>("StoneCountdown", game.ui.transform)).gameObject;
            time.txtEndGame = Comp<Text>("Seconds", time.EndGame[1].transform);

            // Bots appear at these points and are kept under the controller.
            BotController bots = Comp<BotController>("Bots", null);
            bots.spaw1mPos = game.spawPos;

            PhotonNetworkSingleMode photon = managers.GetComponent<PhotonNetworkSingleMode>();
            photon.timeManager = time;
            photon.botController = bots;

            // The in-battle VIP offer: its benefits popup buys at once from the store.
            Obj("Store", null, typeof(ShopInit), typeof(VIPPurchaseInGameplayController));
            Inactive(Comp<UserVipController>("VipBenefits", game.ui.transform));

            // The treasure a tank can reach (TreaSureControl.CallHide disables its collider).
            Obj("Treasure", null, typeof(BoxCollider), typeof(TreaSureControl));
            BuildBattle(game);
        }

        static partial void BuildBattle(GameController game);

        static Transform Point(string name, Transform parent, float x, float z)
        {
            Transform point = Obj(name, parent).transform;
            point.position = new Vector3(x, 0.8f, z);
            return point;
        }

        static void BuildBattleUI(GameController game)
        {
            GameObject canvas = UI("Canvas", null, typeof(Canvas));
            UIGame ui = UI("UIGame", canvas.transform, typeof(UIGame)).GetComponent<UIGame>();
            game.ui = ui;
            GameObject map = UI("MiniMap", canvas.transform, typeof(MapCanvasController));
            ui.miniMap = map.GetComponent<MapCanvasController>();

            // The two joysticks: move, and aim and shoot (Player.Start binds them when active).
            ui.GamePlayUI_obj = UI("GamePlay", ui.transform);
            ui.controls = new SimpleJoystick[2];
            for (int i = 0; i < ui.controls.Length; i++)
            {
                ui.controls[i] = UI("Joystick" + i, ui.GamePlayUI_obj.transform, typeof(Image), typeof(SimpleJoystick)).GetComponent<SimpleJoystick>();
            }

            // The end-of-round screen: each counted stat's child 0 shows the points it gave.
            ui.gameOverMenu = Inactive(Comp<GameOver>("GameOver", ui.transform)).gameObject;
            GameOver over = ui.gameOverMenu.GetComponent<GameOver>();
            over.stone_txt = StatText("Stone", over.transform);
            over.destroyed_txt = StatText("Destroyed", over.transform);
            over.beDestroy_txt = StatText("BeDestroyed", over.transform);
            over.strike_txt = StatText("Strike", over.transform);
            over.bot_destroyed_txt = StatText("BotDestroyed", over.transform);
            ui.panelGameOver = ui.gameOverMenu;
            ui.btnOKQuitGame = Comp<Button>("Ok", over.transform);

            // The reward panel (BattleRewardWithVip.instance).
            BattleRewardWithVip reward = Comp<BattleRewardWithVip>("BattleReward", ui.transform);
            reward.rewardPanel = Inactive(Comp<RectTransform>("Panel", reward.transform)).gameObject;
            reward.boxSprs = Art<Sprite>(TreasureManager.nameBoxArr.Length);

            // The kill notice: the streak banner's parent is shown for kills; a sound per streak.
            ui.killObj = UI("Streak", UI("KillFrame", ui.transform).transform);
            ui.audioCombostr2 = Art<AudioClip>(UIGame.combostr2.Length);
            // The loading panel of Quit: child 0 of the bar is the percent text.
            ui.loading_panel_obj = Inactive(Comp<RectTransform>("Loading", ui.transform)).gameObject;
            ui.loadProcress = Comp<Image>("Bar", ui.loading_panel_obj.transform);
            Comp<Text>("Percent", ui.loadProcress.transform);
            // The reconnect panel of a lost connection: child 1's child 1 is its bar, with the percent text.
            ui.reconnectTrans = Inactive(Comp<RectTransform>("Reconnect", ui.transform));
            UI("Title", ui.reconnectTrans);
            Transform reconnectFrame = UI("Frame", ui.reconnectTrans).transform;
            UI("Back", reconnectFrame);
            Comp<Text>("Percent", Comp<Image>("Bar", reconnectFrame).transform);

            // The local player's buttons: three skills and the shield; a button's child 2 is its
            // shots or seconds left; the highlights of the three skills and the shield.
            Skill1Controler skill1 = SkillButton<Skill1Controler>("Skill1", ui.GamePlayUI_obj.transform);
            Skill2Controler skill2 = SkillButton<Skill2Controler>("Skill2", ui.GamePlayUI_obj.transform);
            Skill3Controler skill3 = SkillButton<Skill3Controler>("Skill3", ui.GamePlayUI_obj.transform);
            SkillButton<ShieldButton>("Shield", ui.GamePlayUI_obj.transform);
            game.Selected_Skill_eff = new GameObject[4];
            for (int i = 0; i < game.Selected_Skill_eff.Length; i++)
            {
                game.Selected_Skill_eff[i] = Inactive(Comp<RectTransform>("Selected" + i, ui.GamePlayUI_obj.transform)).gameObject;
            }
            ui.reloadBullet_Btn = Comp<Button>("Reload", ui.GamePlayUI_obj.transform);

            // The tutorial hints, in order: move and shoot, use a skill, reload.
            game.firstButtonNotify = UI("Hints", ui.transform).transform;
            for (int i = 0; i < 3; i++)
            {
                Inactive(Comp<RectTransform>("Hint" + i, game.firstButtonNotify));
            }

            // The galaxy stone widget: an image with "in 10 s" (0) and "out" (1).
            game.ShowProceesBot = Inactive(Comp<Image>("StoneWidget", ui.transform)).gameObject;
            Inactive(Comp<RectTransform>("StoneIn10s", game.ShowProceesBot.transform));
            Inactive(Comp<RectTransform>("StoneOut", game.ShowProceesBot.transform));

            // The in-match leaderboard, a row per slot.
            game.leaderboardItems = new LBitem[PlayerSlots];
            Transform board = UI("Leaderboard", ui.transform).transform;
            for (int i = 0; i < PlayerSlots; i++)
            {
                game.leaderboardItems[i] = Inactive(Comp<LBitem>("Row" + i, board));
            }

            // Battle notices by kind (a notice's child 0 animates its closing), and the flash of
            // each kind of drop picked up.
            NotifyManager notify = Comp<NotifyManager>("Notices", ui.transform);
            notify.bonusEffList_obj = new GameObject[5];
            notify.parent = UI("Shown", notify.transform).transform;
            notify.grandParent = notify.transform;
            notify.notifyItem = new Transform[9];
            for (int i = 0; i < notify.notifyItem.Length; i++)
            {
                notify.notifyItem[i] = Inactive(Comp<RectTransform>("Notice" + i, notify.parent));
                Comp<Animator>("Frame", notify.notifyItem[i]);
            }
        }

        static Text StatText(string name, Transform parent)
        {
            Text text = Comp<Text>(name, parent);
            Comp<Text>("Points", text.transform);
            return text;
        }

        // A battle button: its image, its animation, and child 2 the text of shots or seconds left.
        static T SkillButton<T>(string name, Transform parent) where T : Component
        {
            GameObject button = UI(name, parent, typeof(Image), typeof(Animator), typeof(Button), typeof(T));
            UI("Progress", button.transform, typeof(Image));
            UI("Delay", button.transform, typeof(Text));
            UI("Shots", button.transform, typeof(Text));
            return button.GetComponent<T>();
        }

        // The player's tank. Child 0 is the tank (its child 0 the model with the turret and the
        // muzzles, child 2 the super robot look, child 3 where EXP texts show); the HUD and the
        // effects are loaded and put under it by Player.Awake.
        static void BuildPlayer()
        {
            GameObject tank = Obj("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(PhotonView), typeof(MapMarker), typeof(Player));
            tank.tag = "Player";
            Player player = tank.GetComponent<Player>();
            player.mapMarker = tank.GetComponent<MapMarker>();
            player.bullet = Prefab("Bullet");
            player.chat_iCon_obj = Make(BuildChatIcon, true)[0];
            player.canvas_Exp_obj = Make(BuildExpText, true)[0];
            TankBody(tank, out player.tankObj, out player.turret, out player.shotPos);
        }

        // The "+n EXP" that rises over the tank; child 0 is the text.
        static void BuildExpText()
        {
            Comp<Text>("Text", UI("ExpText", null, typeof(Canvas)).transform);
        }

        static void TankBody(GameObject tank, out GameObject tankObj, out Transform turret, out Transform shotPos)
        {
            tankObj = Obj("Tank", tank.transform);
            Transform model = Obj("Model", tankObj.transform, typeof(MeshRenderer)).transform;
            turret = Obj("Turret", model, typeof(MeshRenderer)).transform;
            shotPos = Obj("ShotPos", turret).transform;
            for (int i = 0; i < 3; i++)
            {
                Obj("Muzzle" + i, shotPos).transform.localPosition = new Vector3(0.3f * (i - 1), 0.5f, 1f);
            }
            Obj("Shadow", tankObj.transform);
            Inactive(Comp<MeshRenderer>("Robot", tankObj.transform));
            Obj("ExpTexts", tankObj.transform);
        }

        // A bot of one tank type, moved by its NavMeshAgent on the master.
        static void BuildSmartBot()
        {
            GameObject tank = Obj("SmartBot", null, typeof(Rigidbody), typeof(BoxCollider), typeof(NavMeshAgent), typeof(PhotonView), typeof(MapMarker), typeof(SmartBot));
            tank.tag = "AIPlayer";
            SmartBot bot = tank.GetComponent<SmartBot>();
            bot.rb = tank.GetComponent<Rigidbody>();
            bot.nav = tank.GetComponent<NavMeshAgent>();
            bot.bullet = Prefab("Bullet");
            bot.chat_iCon_obj = Make(BuildChatIcon, true)[0];
            TankBody(tank, out bot.tankObj, out bot.turret, out bot.shotPos);
            bot.shootPosBody = bot.shotPos;
            // What it attacks, moves to and picks up the bot sets at run time: the prefab leaves them None.
            LeaveNone(typeof(SmartBot), "transAttack", "transMove", "transPick");
        }

        // A quick-chat bubble over a tank.
        static void BuildChatIcon()
        {
            DestroyMe bubble = Comp<DestroyMe>("ChatIcon", null);
            bubble.iconText = Comp<Text>("Text", bubble.transform);
        }

        // The floating HUD over a tank: the reload bar's image sits two levels under the frame
        // the tank hides, the skill icon under its own frame; the health number and the shots
        // left have texts of their own.
        static void BuildHUD()
        {
            HUDController hud = Comp<HUDController>("HUD", null);
            hud.label = Comp<Text>("Name", hud.transform);
            hud.healthSlider = Comp<Slider>("Health", hud.transform);
            hud.healthNum_txt = Comp<Text>("HealthNumber", hud.healthSlider.transform);
            hud.skillstatus_txt = Comp<Text>("Shots", hud.transform);
            hud.procress_img = Comp<Image>("Progress", Obj("Bar", Obj("Reload", hud.transform).transform).transform);
            hud.icon_skill_img = Comp<Image>("Icon", Inactive(Comp<RectTransform>("Skill", hud.transform)));
        }

        static void BuildTankEff()
        {
            Comp<TankEff>("TankEff", null);
        }

        // The local tank's aim arrow, in its own material (red while the gun reloads).
        static void BuildArrowTank()
        {
            ArrowTank arrow = Comp<ArrowTank>("ArrowTank", null);
            arrow.arrowRenderer = Comp<MeshRenderer>("Arrow", arrow.transform);
            arrow.arrowRenderer.material = Art<Material>(1)[0];
        }

        // A tank's normal bullet (Bullet.sphereCol: the radius the hit casts use).
        static void BuildBullet()
        {
            Bullet bullet = Obj("Bullet", null, typeof(SphereCollider), typeof(Bullet)).GetComponent<Bullet>();
            bullet.sphereCol = bullet.GetComponent<SphereCollider>();
        }

        // The skill shots of configGame.Supperbullets, by the index the tanks spawn them at:
        // 0 the bomb, 1 the fast bullet, 2 the slow zone, 3 the frozen bomb, 4 the laser, 5 the
        // flamethrower, 6 the grape shot.
        static GameObject[] SkillBullets()
        {
            return new GameObject[]
            {
                Make(() => SkillBullet("Bomb", true), true)[0],
                Make(() => SkillBullet("FastBullet", false), true)[0],
                Make(BuildSlowZone, true)[0],
                Make(BuildFrozenBomb, true)[0],
                Make(BuildLaser, true)[0],
                Make(BuildFlamethrower, true)[0],
                Make(() => SkillBullet("GrapeShot", false), true)[0]
            };
        }

        static void SkillBullet(string name, bool bomb)
        {
            Bullet bullet = Obj(name, null, typeof(SphereCollider), typeof(Bullet)).GetComponent<Bullet>();
            bullet.sphereCol = bullet.GetComponent<SphereCollider>();
            bullet.isSkillBullet = true;
            bullet.bomtype = bomb;
        }

        // The slow zone fades out with its child 0's animation. Its size is the level 1 radius of
        // the skill (SlowPlayerPos scales it for higher levels).
        static void BuildSlowZone()
        {
            GameObject zone = Obj("SlowZone", null, typeof(SphereCollider), typeof(SlowPlayerPos));
            zone.GetComponent<SphereCollider>().radius = 4f;
            Obj("Zone", zone.transform, typeof(Animator));
        }

        // The frozen area shows where the bomb lands: its trigger (bomTrigger) freezes the tanks
        // in the skill's level 1 radius.
        static void BuildFrozenBomb()
        {
            FrozenBomb bomb = Obj("FrozenBomb", null, typeof(MeshCollider), typeof(FrozenBomb)).GetComponent<FrozenBomb>();
            bomb.colliderMesh = bomb.GetComponent<MeshCollider>();
            bomb.effExposion = Inactive(Comp<ParticleSystem>("Explosion", bomb.transform)).gameObject;
            bomb.frozenEff = Inactive(Comp<bomTrigger>("FrozenArea", bomb.transform)).transform;
            bomb.frozenEff.gameObject.AddComponent<SphereCollider>().radius = 3f;
        }

        // The laser draws its beam; effTemp holds its two hit effects while they show. Its ray
        // hits the tanks' layer (Default).
        static void BuildLaser()
        {
            LazerBullet laser = Obj("Laser", null, typeof(LineRenderer), typeof(LazerBullet)).GetComponent<LazerBullet>();
            laser.activeLayer = new LayerMask { value = 1 };
            laser.explosionTouch_obj = new GameObject[2];
            laser.effTemp = new GameObject[2];
        }

        static void BuildFlamethrower()
        {
            Obj("Flamethrower", null, typeof(ParticleSystem), typeof(FireBullet));
        }

        // A drop of a destroyed tank (onTouchBonusobj.BonusType: 0 and 1 coins, 2 a gem, 3 a
        // treasure card, 4 energy).
        static void BuildDrop(string name, int type)
        {
            onTouchBonusobj drop = Obj(name, null, typeof(SphereCollider), typeof(onTouchBonusobj)).GetComponent<onTouchBonusobj>();
            drop.BonusType = type;
        }

        // The EXP orb a destroyed tank drops.
        static void BuildCadaver()
        {
            Cadaver orb = Obj("Cadaver", null, typeof(Rigidbody), typeof(SphereCollider), typeof(Cadaver)).GetComponent<Cadaver>();
            orb.rb = orb.GetComponent<Rigidbody>();
        }
    }
}
