// Part of the scene table: the boot scene (build index 0), the loading screen with the objects that
// live on across scenes: the GameSparks SDK and the game's GameSparksManager.
using TankIO;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        static void BuildBoot()
        {
            GameObject services = Obj("GameSparksManager", null, typeof(GameSparksUnity), typeof(GameSparksManager));
            GameSparksManager gsm = services.GetComponent<GameSparksManager>();
            gsm.configGame = Data<ConfigGame>("ConfigGame");
            gsm.configGame.arenaSprite = new Sprite[gsm.configGame.arenaName.Length];
            gsm.configGame.Supperbullets = SkillBullets();
            gsm.appVersion = "1.16";
            gsm.copyRight = "Copyright © TankIO";
            gsm.tutorialCount = 4;
            gsm.avatarIcon = Art<Sprite>(12);
            gsm.earnEffect_obj = Prefab("EarnEffect");
            // The levels boosted for each of the three skills of the next battle.
            gsm.boostSkillNum = new int[3];

            GameObject canvas = UI("Canvas", null, typeof(Canvas));
            LoadingController loading = UI("Loading", canvas.transform, typeof(LoadingController)).GetComponent<LoadingController>();
            loading.verson_txt = Comp<Text>("Version", loading.transform);
            loading.toolstip_txt = Comp<Text>("Tip", loading.transform);
            loading.copyRight = Comp<Text>("CopyRight", loading.transform);
            Obj("Main Camera", null, typeof(Camera));
        }

        // A coin or gem flying to its counter, drawn by one animation per kind of coin.
        static void BuildEarnEffect()
        {
            iTweenPositionTo effect = UI("EarnEffect", null, typeof(Animator), typeof(iTweenPositionTo)).GetComponent<iTweenPositionTo>();
            effect.anim = effect.GetComponent<Animator>();
            effect.animList = Art<RuntimeAnimatorController>(2);
        }
    }
}
