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
            gsm.appVersion = "1.16";
            gsm.copyRight = "Copyright © TankIO";

            GameObject canvas = UI("Canvas", null, typeof(Canvas));
            LoadingController loading = UI("Loading", canvas.transform, typeof(LoadingController)).GetComponent<LoadingController>();
            loading.verson_txt = Comp<Text>("Version", loading.transform);
            loading.toolstip_txt = Comp<Text>("Tip", loading.transform);
            loading.copyRight = Comp<Text>("CopyRight", loading.transform);
            Obj("Main Camera", null, typeof(Camera));
        }
    }
}
