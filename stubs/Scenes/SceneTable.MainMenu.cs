// Part of the scene table: the "MainMenu" scene. The menu's canvas holds MainMenu and its panels;
// the managers the menu talks to sit beside it. Only what the jobs reach through GetChild chains,
// array lengths and the objects that must be awake is listed; SceneFill gives the rest.
using System.Collections.Generic;
using TankIO;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        const int SkillCount = 10;
        const int RegionCount = 10;

        static void BuildMainMenu()
        {
            GameObject canvas = UI("Canvas", null, typeof(Canvas));
            MainMenu menu = UI("MainMenu", canvas.transform, typeof(MainMenu)).GetComponent<MainMenu>();
            Obj("Main Camera", null, typeof(Camera));

            GameObject managers = Obj("Managers", null,
                typeof(PhotonNetworkManager), typeof(PhotonNetworkMainMenu), typeof(FacebookManager),
                typeof(NotificationManager), typeof(CoinEffectManager), typeof(ShopInit), typeof(adsManager));
            GameObject popups = UI("Popups", canvas.transform, typeof(PopupController), typeof(PromotionController),
                typeof(DailyRewardController), typeof(LanguagesController), typeof(LeaderboardProgress),
                typeof(VIPPurchaseController), typeof(TreasureBoxBattleController));

            PopupController popup = popups.GetComponent<PopupController>();
            popup.popupSuccessBuyTank = Inactive(Comp<RectTransform>("PopupSuccessBuyTank", popups.transform)).gameObject;
            Preview("Model TankUnlock", Obj("Panel", popup.popupSuccessBuyTank.transform).transform);
            popup.successBuySimpleSprites = Art<Sprite>(4);

            menu.TankModelGroup_obj = Prefab("TankModelGroup");
            menu.ContentArenaGroup_obj = Prefab("ContentArenaGroup");

            // The loading bar: GetChild(1).GetChild(1) is the filled bar, its child 0 the percent text.
            menu.loading_bar1 = Comp<Image>("LoadingBar", menu.transform);
            Comp<Image>("Background", menu.loading_bar1.transform);
            Transform bar = Comp<Image>("Bar", menu.loading_bar1.transform).transform;
            Comp<Image>("Frame", bar);
            Comp<Text>("Percent", Comp<Image>("Fill", bar).transform);
            menu.loading_bar = Inactive(Comp<Image>("LoadingBattle", menu.transform));

            menu.selected_Img = new Image[3];
            menu.isBuyItem = new bool[6];
            menu.layer_objList = new GameObject[6];
            menu.main_panel_List = new GameObject[5];
            // The home tab is on in the scene, as the menu's first entry leaves it.
            menu.main_panel_List[2] = UI("HomeTab", menu.transform);
            menu.buttonOptions = new Transform[5];
            menu.imgOptions = new Transform[5];
            menu.scrollList = new ScrollRect[6];
            menu.upProfileNextIMG = new Image[2];
            menu.avatarIconSelects = new GameObject[12];
            for (int i = 0; i < menu.avatarIconSelects.Length; i++)
            {
                menu.avatarIconSelects[i] = Obj("Avatar" + i, menu.transform, typeof(Image));
            }

            menu.listSkillItem = new List<SkillItem>();
            for (int i = 0; i < SkillCount; i++)
            {
                SkillItem item = Comp<SkillItem>("Skill" + i, menu.transform);
                item.IDSkill = i;
                item.lockIconSkill = Obj("LockIcon", item.transform, typeof(Animator));
                menu.listSkillItem.Add(item);
            }

            // The rewarded-video buttons; the first one's child 3 is the coin offer.
            menu.videoAds_btn = new Button[3];
            for (int i = 0; i < menu.videoAds_btn.Length; i++)
            {
                menu.videoAds_btn[i] = Comp<Button>("VideoAds" + i, menu.transform);
                for (int j = 0; j < 4; j++)
                {
                    Obj("Part" + j, menu.videoAds_btn[i].transform);
                }
            }

            for (int i = 0; i < RegionCount; i++)
            {
                menu.regionPings.Add(new RegionPing { id = i, region = RegionNames[i], server = "localhost" });
            }
            menu.regionItems = new List<RegionItem>(new RegionItem[RegionCount]);

            // The arena browser: an image and a card per arena; a card's child 1 is its lock.
            menu.listImgOfArena = new List<Image>();
            menu.listTransfromOfArena = new List<Transform>();
            for (int i = 0; i < 5; i++)
            {
                menu.listImgOfArena.Add(Comp<Image>("ArenaImage" + (i + 1), menu.transform));
                Transform card = Obj("ArenaCard" + (i + 1), menu.transform).transform;
                Comp<Image>("Picture", card);
                Obj("Lock", card);
                menu.listTransfromOfArena.Add(card);
            }

            // The energy counter sits in a button (two levels up) that opens the energy refill.
            Transform energyButton = Comp<Button>("EnergyButton", menu.transform).transform;
            menu.myEnergy_img = Comp<Image>("Energy", Obj("EnergyFrame", energyButton).transform);
            menu.modelBox = Obj("ModelBox", menu.transform, typeof(Animator));

            // The rating dialog: a title and two buttons (right, left) with their labels; the
            // feedback form's input; the name prompt's message under child 1.
            Transform rating = Obj("Dialog", Inactive(Comp<RectTransform>("Rating", menu.transform))).transform;
            menu.ratingTrans = rating.parent;
            Comp<Text>("Title", rating);
            Comp<Text>("Label", Comp<Button>("Right", rating).transform);
            Comp<Text>("Label", Comp<Button>("Left", rating).transform);
            menu.feedBackRating = Inactive(Comp<RectTransform>("Feedback", menu.transform));
            Comp<InputField>("Message", Obj("Form", menu.feedBackRating).transform);
            menu.transformNotifyOKName = Inactive(Comp<RectTransform>("NotifyName", menu.transform));
            Comp<Image>("Background", menu.transformNotifyOKName);
            Comp<Text>("Message", menu.transformNotifyOKName);

            // The settings panel: on and off icons of sound, music and notifications, the six
            // quick-chat phrases.
            SettingMenu settings = Inactive(Comp<SettingMenu>("Settings", menu.transform));
            settings.onoffList_obj = new GameObject[6];
            settings.chatTextsInGame = new List<InputField>(new InputField[6]);

            // The popups queued after login, told apart by their tags; a daily champion's reward
            // slot shows its amount under GetChild(0).GetChild(0).
            DailyRewardController daily = popups.GetComponent<DailyRewardController>();
            daily.dailyReward_pop = UI("DailyReward", popups.transform);
            daily.dailyReward_pop.SetActive(false);
            daily.dailyReward_pop.tag = "DailyReward";
            daily.dayClaimed_objs = new GameObject[7];
            daily.dayToday_objs = new GameObject[7];
            menu.bonusRankController = Inactive(Comp<BonusRankController>("WeeklyReward", popups.transform));
            menu.bonusRankController.tag = "WeeklyReward";
            menu.bonusRankController.giftTransfs = new List<Transform>(new Transform[3]);
            menu.bonusRankController.giftTxts = new List<Text>(new Text[3]);
            menu.dailyChampionResultManager = Inactive(Comp<DailyChampionResultManager>("DailyChampion", popups.transform));
            menu.dailyChampionResultManager.tag = "DailyChampion";
            menu.dailyChampionResultManager.giftTransfs = new List<Transform>();
            for (int i = 0; i < 3; i++)
            {
                Transform slot = Obj("Gift" + i, menu.dailyChampionResultManager.transform).transform;
                Comp<Text>("Amount", Obj("Frame", slot).transform);
                menu.dailyChampionResultManager.giftTransfs.Add(slot);
            }

            // The treasure panel: a box model (with its animation) and a box picture per box id.
            menu.treasureManager = Inactive(Comp<TreasureManager>("Treasure", menu.transform));
            menu.treasureManager.mainBoxInGame = new List<Transform>();
            menu.treasureManager.treasureBoxList = new Transform[7];
            for (int i = 0; i < 7; i++)
            {
                menu.treasureManager.mainBoxInGame.Add(Obj("Box" + i, menu.treasureManager.transform, typeof(Animator)).transform);
            }

            BuildMenuProgress(menu, popups);
            BuildMenuStore(menu, popups);
            BuildMenuRooms(menu, popups, managers);
            BuildMenuSocial(menu, popups);

            // The notifications switch: under child 2, its background and (child 1) its knob's frame.
            menu.notificationObj = UI("Notification", menu.transform);
            Obj("Icon", menu.notificationObj.transform);
            Obj("Label", menu.notificationObj.transform);
            Transform notificationSwitch = Obj("Switch", menu.notificationObj.transform).transform;
            Comp<Image>("Background", notificationSwitch);
            Obj("Knob", Obj("Slide", notificationSwitch).transform);

            // The badges whose first child shows a rise or a fall.
            menu.myVip_spr = Comp<Image>("Vip", menu.transform);
            Comp<Text>("Label", menu.myVip_spr.transform);
            menu.vip_spr = Comp<Image>("ProfileVip", menu.transform);
            Comp<Text>("Label", menu.vip_spr.transform);
            menu.notifyTodayTxt = Comp<Text>("TodayRank", menu.transform);
            Comp<Image>("Arrow", menu.notifyTodayTxt.transform);
            menu.todayTextInLeaderboard_txt = Comp<Text>("TodayRankBoard", menu.transform);
            Comp<Image>("Arrow", menu.todayTextInLeaderboard_txt.transform);
        }

        // The panels of the menu's jobs, each in its own file: skills, tanks, gear up, boosters,
        // level up, achievements, gift code and the lobby tutorial; the shop, purchases, VIP,
        // promotions, chests, battle boxes and energy; friends, gifts, chat and leaderboards;
        // host rooms and the way into a match.
        static partial void BuildMenuProgress(MainMenu menu, GameObject popups);
        static partial void BuildMenuStore(MainMenu menu, GameObject popups);
        static partial void BuildMenuSocial(MainMenu menu, GameObject popups);
        static partial void BuildMenuRooms(MainMenu menu, GameObject popups, GameObject managers);

        // A blank model per tank of the config; SetTank paints the meshes under its child 0's child 0.
        static void BuildTankModelGroup()
        {
            TankModelGroup group = Comp<TankModelGroup>("TankModelGroup", null);
            group.childTankObj = new List<GameObject>();
            foreach (string id in TankIds)
            {
                GameObject model = Obj("Tank" + id, group.transform);
                Obj("Body", Obj("Model", model.transform).transform, typeof(MeshRenderer));
                group.childTankObj.Add(model);
            }
        }

        // A tank preview: it holds TankModelGroup's models itself and lists their tank ids in order.
        static SetTankController Preview(string name, Transform parent)
        {
            SetTankController preview = Comp<SetTankController>(name, parent);
            preview.childTankID = new List<string>(TankIds);
            preview.Parent_obj = preview.transform;
            return preview;
        }

        static void BuildContentArenaGroup()
        {
            ContentArenaGroup arenas = Comp<ContentArenaGroup>("ContentArenaGroup", null);
            arenas.shipsInArena = new Transform[5];
            for (int i = 0; i < arenas.shipsInArena.Length; i++)
            {
                arenas.shipsInArena[i] = Obj("Arena" + (i + 1), arenas.transform).transform;
            }
        }

        // The config's tank ids, in the order of TankModelGroup's models (each preview's childTankID).
        static readonly string[] TankIds = { "0a", "0b", "1a", "2a" };
        static readonly string[] RegionNames = { "eu", "us", "usw", "cae", "asia", "jp", "au", "sa", "in", "kr" };
    }
}
