// Part of the scene table: what the battle adds to the game scenes (the gift spawn points with the
// gift and its warning, the fish and the frog mother, a zone that blocks shields, the quick-chat
// icons), and the prefabs the creatures drop: "GiftScene" and the frog mother's brood "FrogChild".
using TankIO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        const int GiftPoints = 3;
        const int GiftTypes = 8;
        const int ChatIcons = 6;
        const int PassLayer = 20;

        static partial void BuildBattle(GameController game)
        {
            // Tanks drive onto the galaxy stone, the gifts and the zones: Player.Move stops at any
            // collider but those of layers 20 and 21.
            game.powerObj.gameObject.layer = PassLayer;

            // Gifts appear at a spawn point's child 1, after a warning shown there; the points are
            // at (-8, 0), (0, -8) and (8, 0).
            GifManager gifts = game.GetComponent<GifManager>();
            gifts.spawnPos = new Transform[GiftPoints];
            for (int i = 0; i < GiftPoints; i++)
            {
                gifts.spawnPos[i] = Point("GiftPoint" + i, gifts.transform, 8f * (i - 1), i == 1 ? -8f : 0f);
                Obj("Base", gifts.spawnPos[i]);
                Obj("Drop", gifts.spawnPos[i]);
            }
            gifts.GifListinfo = new bool[GiftPoints];
            gifts.Giftypeinfo = new int[GiftPoints];
            gifts.CreatedGif = new bool[GiftTypes];
            gifts.gif_obj = Make(BuildGift, true)[0].transform;
            gifts.alertPos_obj = Make(() => Obj("GiftAlert", null), true)[0].transform;

            // The fish comes up to bite tanks; it can be hit only then.
            FishController fish = Obj("Fish", null, typeof(BoxCollider), typeof(NavMeshAgent), typeof(Animator), typeof(PhotonView), typeof(FishController)).GetComponent<FishController>();
            fish.tag = "fish";
            fish.transform.position = new Vector3(18f, 0.8f, 0f);
            fish.nav = fish.GetComponent<NavMeshAgent>();
            fish.anim = fish.GetComponent<Animator>();
            fish.maxHealth = 100;
            fish.health = 100;
            fish.damage = 60;
            fish.swim_Eff_obj = new GameObject[2];
            HealthBar(fish.transform, out fish.healthSlider, out fish.healthNum_txt);
            // Where it swims and whom it bites it picks at run time: the scene leaves them None.
            LeaveNone(typeof(FishController), "transMove", "transAttack", "tarGet_tran");

            // The frog mother hops about and chases near tanks (she is the scene's frogMother).
            FrogControl frog = Obj("FrogMother", null, typeof(BoxCollider), typeof(NavMeshAgent), typeof(Animator), typeof(PhotonView), typeof(FrogControl)).GetComponent<FrogControl>();
            frog.tag = "frog";
            frog.transform.position = new Vector3(-18f, 0.8f, 0f);
            frog.nav = frog.GetComponent<NavMeshAgent>();
            frog.anim = frog.GetComponent<Animator>();
            frog.maxHealth = 300;
            frog.health = 300;
            HealthBar(frog.transform, out frog.healthSlider, out frog.healthNum_txt);
            // The tank she chases she picks at run time.
            LeaveNone(typeof(FrogControl), "transAttack");

            // A zone where shields are blocked.
            BoxCollider noShield = Obj("NoShieldZone", null, typeof(BoxCollider), typeof(turnOffShield)).GetComponent<BoxCollider>();
            noShield.gameObject.layer = PassLayer;
            noShield.transform.position = new Vector3(0f, 0.8f, 8f);
            noShield.size = new Vector3(4f, 2f, 4f);

            // The quick-chat buttons: each child's child 0 shows its phrase.
            iconManager chat = Comp<iconManager>("QuickChat", game.ui.transform);
            chat.iconMain = UI("Icons", chat.transform).transform;
            for (int i = 0; i < ChatIcons; i++)
            {
                Comp<Text>("Text", UI("Icon" + i, chat.iconMain, typeof(Image)).transform);
            }
        }

        static void HealthBar(Transform parent, out Slider slider, out Text number)
        {
            slider = Comp<Slider>("Health", parent);
            number = Comp<Text>("Number", slider.transform);
        }

        // A gift box: one model per type (Gif_Obj.CheckType shows the gift's).
        static void BuildGift()
        {
            Gif_Obj gift = Obj("Gift", null, typeof(SphereCollider), typeof(MapMarker), typeof(Gif_Obj)).GetComponent<Gif_Obj>();
            gift.gameObject.layer = PassLayer;
            gift.model_list = new GameObject[GiftTypes];
            for (int i = 0; i < GiftTypes; i++)
            {
                gift.model_list[i] = Inactive(Comp<MeshRenderer>("Model" + i, gift.transform)).gameObject;
            }
        }

        // The gift a creature drops (GiftInSceneController: a treasure card for the tank that takes it).
        static void BuildGiftScene()
        {
            Obj("GiftScene", null, typeof(SphereCollider), typeof(PhotonView), typeof(GiftInSceneController)).layer = PassLayer;
        }

        // A frog of the brood: it chases its tank and bursts on it. Bullets find it by the "frog"
        // tag of its body, whose parent carries the FrogChildControl.
        static void BuildFrogChild()
        {
            FrogChildControl child = Obj("FrogChild", null, typeof(BoxCollider), typeof(NavMeshAgent), typeof(Animator), typeof(PhotonView), typeof(FrogChildControl)).GetComponent<FrogChildControl>();
            child.nav = child.GetComponent<NavMeshAgent>();
            child.anim = child.GetComponent<Animator>();
            child.damage = 100;
            Obj("Body", child.transform, typeof(BoxCollider)).tag = "frog";
            HealthBar(child.transform, out child.healthSlider, out child.healthNum_txt);
            // The tank it chases it picks at run time.
            LeaveNone(typeof(FrogChildControl), "transAttack");
        }
    }
}
