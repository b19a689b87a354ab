// Part of the scene table: the offline tutorial scene "Tutorial" (TutorialGameManager): the trainer's
// talk, the joystick, the panels the steps show and hide, the galaxy stone in the middle, and the
// prefabs it instantiates: the player's tank (a model per level), the bots and their bullets.
using TankIO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        const int TutorialLevels = 5;
        // The tanks' height on the tutorial's ground.
        const float GroundY = 0.3f;

        static void BuildTutorial()
        {
            Obj("Main Camera", null, typeof(Camera), typeof(FollowTarget)).transform.position = new Vector3(0f, 14f, -10f);
            TutorialGameManager tutorial = Comp<TutorialGameManager>("Tutorial", null);
            tutorial.player = Make(BuildTutorialPlayer, true)[0];
            tutorial.bot = Make(BuildTutorialBot, true)[0];

            // The tank starts at point 1, south of the first mark; bots appear at these points and
            // wander between them. The first bots walk to a fixed place north of the mark.
            Transform points = Obj("Points", null).transform;
            tutorial.respawnPlayer = new Transform[4];
            tutorial.respawnPlayer[0] = GroundPoint("Spawn0", points, 6f, -6f);
            tutorial.respawnPlayer[1] = GroundPoint("Spawn1", points, -4f, -6f);
            tutorial.respawnPlayer[2] = GroundPoint("Spawn2", points, 6f, 6f);
            tutorial.respawnPlayer[3] = GroundPoint("Spawn3", points, -8f, 8f);
            tutorial.objStep2a = GroundPoint("FirstMark", points, -4f, -2f);

            // The galaxy stone, which tanks drive onto: its parent's child 2 holds its marker.
            Transform middle = Obj("Middle", null).transform;
            tutorial.tutorialRobotOfMatch = Comp<TutorialRobotOfMatch>("GalaxyStone", middle);
            BoxCollider stone = tutorial.tutorialRobotOfMatch.gameObject.AddComponent<BoxCollider>();
            stone.size = new Vector3(2f, 2f, 2f);
            stone.gameObject.layer = PassLayer;
            stone.transform.position = new Vector3(2f, GroundY, 0f);
            Obj("Light", middle);
            Obj("Marker", Obj("Markers", middle).transform);

            // The minimap (MapCanvasController.Instance) and the trainer's talk.
            Comp<MapCanvasController>("MiniMap", null);
            GameObject canvas = UI("Canvas", null, typeof(Canvas));
            tutorial.bossNotify = Inactive(Comp<RectTransform>("Trainer", canvas.transform)).gameObject;
            tutorial.bossNotifyTxt = Comp<Text>("Talk", tutorial.bossNotify.transform);

            // The joystick (hidden until the tank may move); its hand follows the stick's base.
            tutorial.joysticks = Inactive(Comp<RectTransform>("Joysticks", canvas.transform)).gameObject;
            tutorial.controls = UI("Joystick", tutorial.joysticks.transform, typeof(Image), typeof(SimpleJoystick)).GetComponent<SimpleJoystick>();
            Comp<MoveJoystick>("JoystickHand", canvas.transform);

            // The skill buttons' panel sits on a canvas of its own that the steps switch; the skill
            // button's child 0 is its hint. The cooldown fill of each skill (3 is the heavy shot),
            // and the places the selection moves to.
            tutorial.skillPanel = UI("Skills", UI("SkillCanvas", canvas.transform, typeof(Canvas)).transform);
            tutorial.btnSkill = Inactive(Comp<Button>("SkillButton", tutorial.skillPanel.transform)).gameObject;
            UI("Hint", tutorial.btnSkill.transform);
            tutorial.skillActive_img = new Image[4];
            tutorial.skillPos = new Transform[3];

            // The magazine: a bullet image per shot, and the reload clock that moves along them.
            tutorial.bulletPanel = UI("Bullets", canvas.transform);
            tutorial.bulletImgArray = new Image[8];
            for (int i = 0; i < tutorial.bulletImgArray.Length; i++)
            {
                tutorial.bulletImgArray[i] = Comp<Image>("Bullet" + i, tutorial.bulletPanel.transform);
            }
            tutorial.Clock = Comp<Image>("Clock", UI("ClockFrame", tutorial.bulletPanel.transform).transform);

            // The galaxy stone notices share one animated frame; notifyText's parent is the count.
            GameObject notices = UI("RobotNotices", canvas.transform, typeof(Animator));
            tutorial.notifyObjectRobot = UI("StoneSoon", notices.transform);
            tutorial.notifyObjectRobotReady = UI("StoneReady", notices.transform);
            tutorial.notifyObjectRobotCountTime = UI("StoneBack", notices.transform);
            tutorial.notifyObjectRobotCountTimeText = Comp<Text>("Seconds", tutorial.notifyObjectRobotCountTime.transform);
            tutorial.notifyText = Comp<Text>("Seconds", UI("StoneCount", notices.transform).transform);
        }

        static Transform GroundPoint(string name, Transform parent, float x, float z)
        {
            Transform point = Obj(name, parent).transform;
            point.position = new Vector3(x, GroundY, z);
            return point;
        }

        // The player's tank: a model per level (0 shown), each with its turret and its muzzles
        // (children 0-2 the three guns, 3-4 the twin guns), and the bullet of each level.
        static void BuildTutorialPlayer()
        {
            GameObject tank = Obj("TutorialPlayer", null, typeof(Rigidbody), typeof(TutorialPlayerController));
            tank.tag = "Player";
            tank.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
            TutorialPlayerController player = tank.GetComponent<TutorialPlayerController>();
            player.rb = tank.GetComponent<Rigidbody>();
            player.renderers = new GameObject[TutorialLevels];
            player.turret = new Transform[TutorialLevels];
            player.shotPos = new Transform[TutorialLevels];
            player.bullets = new GameObject[TutorialLevels];
            GameObject bullet = Make(BuildTutorialBullet, true)[0];
            for (int lv = 0; lv < TutorialLevels; lv++)
            {
                player.renderers[lv] = Obj("Model" + lv, tank.transform);
                player.renderers[lv].SetActive(lv == 0);
                TutorialTurret(player.renderers[lv].transform, out player.turret[lv], out player.shotPos[lv]);
                player.bullets[lv] = bullet;
            }
            player.superBullet = bullet;
        }

        static void TutorialTurret(Transform model, out Transform turret, out Transform shotPos)
        {
            turret = Obj("Turret", model).transform;
            shotPos = Obj("ShotPos", turret).transform;
            float[] x = { -0.3f, 0f, 0.3f, -0.15f, 0.15f };
            for (int i = 0; i < x.Length; i++)
            {
                Obj("Muzzle" + i, shotPos).transform.localPosition = new Vector3(x[i], 0.5f, 1f);
            }
        }

        // A bot: walked by its NavMeshAgent, it aims its body at the player and fires.
        static void BuildTutorialBot()
        {
            GameObject tank = Obj("TutorialBot", null, typeof(Rigidbody), typeof(NavMeshAgent), typeof(TutorialBotController));
            tank.tag = "ene";
            tank.AddComponent<BoxCollider>().size = new Vector3(1.2f, 2f, 1.2f);
            TutorialBotController bot = tank.GetComponent<TutorialBotController>();
            bot.rb = tank.GetComponent<Rigidbody>();
            bot.nav = tank.GetComponent<NavMeshAgent>();
            bot.turret = new Transform[1];
            bot.shotPos = new Transform[1];
            TutorialTurret(Obj("Model", tank.transform).transform, out bot.turret[0], out bot.shotPos[0]);
            bot.shootPosBody = Obj("Body", tank.transform).transform;
            bot.bullets = new GameObject[] { Make(BuildTutorialBullet, true)[0] };
        }

        static void BuildTutorialBullet()
        {
            GameObject bullet = Obj("TutorialBullet", null, typeof(Rigidbody), typeof(TutorialBulletController));
            bullet.tag = "bullet";
            bullet.AddComponent<SphereCollider>().radius = 0.2f;
            bullet.GetComponent<TutorialBulletController>().myRigidbody = bullet.GetComponent<Rigidbody>();
        }
    }
}
