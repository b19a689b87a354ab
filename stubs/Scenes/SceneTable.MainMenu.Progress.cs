// Part of the scene table: the progress panels of the "MainMenu" scene: the skill list with its
// three slots and the skill panel, the tank panel (buy, try, upgrade, instant upgrade, skins), gear
// up with the boosters, the level-up reward, the achievement list and the lobby tutorial. The early
// unlock and the gift code need nothing SceneFill does not give.
using System.Collections.Generic;
using TankIO;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        // The config's tank types, the most variants a type has and the most skins a variant has.
        const int TankTypeSlots = 3;
        const int TankVariantSlots = 2;
        const int TankSkinSlots = 3;

        static partial void BuildMenuProgress(MainMenu menu, GameObject popups)
        {
            UnlockSkinController unlockWithCards = BuildSkillPanels(menu, popups);
            BuildTankPanel(menu, popups, unlockWithCards);
            BuildGearUp(menu);

            // The level-up reward: each bonus text sits on its Image, which hides with it; the four
            // rewards (coins, gems, skill cards, tank cards).
            LevelUpController levelUp = Inactive(Comp<LevelUpController>("LevelUp", popups.transform));
            menu.levelUpController = levelUp;
            levelUp.HPBonus_txt = Comp<Text>("Value", Comp<Image>("HPBonus", levelUp.transform).transform);
            levelUp.speedBonus_txt = Comp<Text>("Value", Comp<Image>("DamageBonus", levelUp.transform).transform);
            levelUp.rewardBonus_txt_list = new List<Text>(new Text[4]);

            // The achievement list: under its content a row per achievement (kills, coins, galaxy
            // stones, first places, minutes alive), each with its name, level and progress.
            menu.scrollList[2] = Inactive(Comp<ScrollRect>("Achievements", menu.transform));
            menu.scrollList[2].content = Comp<RectTransform>("Content", menu.scrollList[2].transform);
            for (int i = 0; i < 5; i++)
            {
                Transform row = UI("Achievement" + i, menu.scrollList[2].content).transform;
                Comp<Text>("Name", row);
                Comp<Text>("Level", row);
                Comp<Text>("Progress", row);
            }

            BuildLobbyTutorial(menu);
        }

        static UnlockSkinController BuildSkillPanels(MainMenu menu, GameObject popups)
        {
            // The three skill slots, on the drop target of the dragged skill icons; an empty slot
            // shows the "none" sprite the menu keeps from the first one. Each skill of the list is
            // dragged by its icon.
            GameObject slots = UI("SkillSlots", menu.transform, typeof(dropItem));
            Sprite none = Art<Sprite>(1)[0];
            for (int i = 0; i < menu.selected_Img.Length; i++)
            {
                menu.selected_Img[i] = Comp<Image>("Slot" + i, slots.transform);
                menu.selected_Img[i].sprite = none;
            }
            foreach (SkillItem item in menu.listSkillItem)
            {
                item.gameObject.AddComponent<Draggable>().skillID = item.IDSkill;
            }

            // The skill panel, with its level-up animation, and the card-unlock popup it shares
            // with the tank panel.
            menu.skillDetailPanel = Inactive(Comp<SkillDetailPanel>("SkillDetail", menu.transform));
            menu.skillDetailPanel.anim = new Animator[1];
            UnlockSkinController unlockWithCards = Inactive(Comp<UnlockSkinController>("UnlockWithCards", popups.transform));
            menu.skillDetailPanel.unlockSkinController = unlockWithCards;
            return unlockWithCards;
        }

        static void BuildTankPanel(MainMenu menu, GameObject popups, UnlockSkinController unlockWithCards)
        {
            TankInfoManager tanks = Inactive(Comp<TankInfoManager>("TankInfo", menu.transform));
            menu.tankInfoManager = tanks;
            tanks.unlockSkinController = unlockWithCards;
            tanks.setTankController = Preview("Model", tanks.transform);

            // A slot per skin: its picture, then (child 1) the lock with the cards it needs.
            tanks.tankSkinItems = new List<TankSkinController>();
            for (int i = 0; i < TankSkinSlots; i++)
            {
                TankSkinController slot = Comp<TankSkinController>("Skin" + i, tanks.transform);
                slot.avatarSkinImg = Comp<Image>("Picture", slot.transform);
                Transform skinLock = Obj("Lock", slot.transform).transform;
                slot.processSkinImg = Comp<Image>("Cards", skinLock);
                slot.processSkinTxt = Comp<Text>("Count", skinLock);
                tanks.tankSkinItems.Add(slot);
            }

            // The buy, try and not-enough dialog: its yes and no buttons show their labels (child 0).
            BuyOrPurchaseTankPanel dialog = Inactive(Comp<BuyOrPurchaseTankPanel>("BuyTank", popups.transform));
            tanks.buyOrPurchaseTankPanel = dialog;
            dialog.yesBtn = Comp<Button>("Yes", dialog.transform);
            Comp<Text>("Label", dialog.yesBtn.transform);
            dialog.noBtn = Comp<Button>("No", dialog.transform);
            Comp<Text>("Label", dialog.noBtn.transform);

            // The instant upgrade, on the tank panel: two stat cards (now and after), each with the
            // level under "Image" two levels down and the stats by name under child 1.
            InstantUpgradeController instant = tanks.gameObject.AddComponent<InstantUpgradeController>();
            instant.tankinfo = tanks;
            instant.popupInstantPanel = UI("InstantUpgrade", popups.transform);
            instant.popupInstantPanel.SetActive(false);
            instant.currentLevelContent = InstantStatCard("Current", instant.popupInstantPanel.transform);
            instant.nextLevelContent = InstantStatCard("Next", instant.popupInstantPanel.transform);
        }

        static Transform InstantStatCard(string name, Transform parent)
        {
            Transform card = UI(name, parent).transform;
            Comp<Text>("Level", UI("Badge", UI("Image", card).transform).transform);
            Transform stats = UI("Stats", card).transform;
            foreach (string stat in new string[] { "bullet damage", "tank HP", "bullet speed", "interval", "tank speed" })
            {
                Comp<Text>(stat, stats);
            }
            return card;
        }

        static void BuildGearUp(MainMenu menu)
        {
            GearUpController gear = Inactive(Comp<GearUpController>("GearUp", menu.transform));
            menu.gearUpController = gear;
            gear.settankcontroller = Preview("Model", gear.transform);
            gear.setTankconroller2 = Preview("BoosterModel", gear.transform);

            // A slot per tank type, per variant of a type and per skin of a variant; a slot shows
            // it is picked by its own Image.
            gear.tankType_obj = new GameObject[TankTypeSlots];
            for (int i = 0; i < gear.tankType_obj.Length; i++)
            {
                gear.tankType_obj[i] = Obj("Type" + i, gear.transform, typeof(Image), typeof(TankParentItem));
            }
            gear.tankChild_obj = new GameObject[TankVariantSlots];
            for (int i = 0; i < gear.tankChild_obj.Length; i++)
            {
                gear.tankChild_obj[i] = Obj("Variant" + i, gear.transform, typeof(Image), typeof(ChildTankTypeItem));
            }
            gear.skinItemUI = new skinItem[TankSkinSlots];
            for (int i = 0; i < gear.skinItemUI.Length; i++)
            {
                gear.skinItemUI[i] = Obj("Skin" + i, gear.transform, typeof(Image), typeof(skinItem)).GetComponent<skinItem>();
            }
            // The owned skills' icons by skill id, and the three slots shown here and in the booster.
            gear.skillList_obj = new GameObject[SkillCount];
            gear.skill_img = new Image[3];
            gear.Booster_Skill_List_spr = new Image[3];

            // The booster: a row per skill slot and the tank's, each with its up and down buttons;
            // a skill's cost labels carry their coin icon (child 0).
            BoosterController booster = Inactive(Comp<BoosterController>("Booster", gear.transform));
            gear.Booster_obj = booster.gameObject;
            booster.itemSkill = new BoostItemSkill[3];
            for (int i = 0; i < booster.itemSkill.Length; i++)
            {
                BoostItemSkill row = Comp<BoostItemSkill>("Skill" + i, booster.transform);
                row.UPDOWN_btn = new Button[2];
                row.costUp_txt = Comp<Text>("CostUp", row.transform);
                Comp<Image>("Coin", row.costUp_txt.transform);
                row.cosDown_txt = Comp<Text>("CostDown", row.transform);
                Comp<Image>("Coin", row.cosDown_txt.transform);
                booster.itemSkill[i] = row;
            }
            gear.boostitemtank_cs = Inactive(Comp<BoostItemTank>("Tank", booster.transform));
            gear.boostitemtank_cs.UPDOWN_BTN = new Button[2];
        }

        static void BuildLobbyTutorial(MainMenu menu)
        {
            // The overlay, whose own Image dims the menu. The tab guides (one per menu tab, shown
            // together) have their icon under child 0; the battle-box guides their label under
            // child 1.
            TutorialVer2Controller tutorial = UI("LobbyTutorial", menu.transform, typeof(Image), typeof(TutorialVer2Controller)).GetComponent<TutorialVer2Controller>();
            tutorial.gameObject.SetActive(false);
            menu.tutorialVer2Controller = tutorial;
            tutorial.tabMenuLeftTrans = Inactive(Comp<RectTransform>("Tabs", tutorial.transform));
            tutorial.tapBtnOptions = new Button[5];
            tutorial.tapImgOptions = new Image[5];
            for (int i = 0; i < tutorial.tapBtnOptions.Length; i++)
            {
                tutorial.tapBtnOptions[i] = Comp<Button>("Tab" + i, tutorial.tabMenuLeftTrans);
                Comp<Image>("Icon", tutorial.tapBtnOptions[i].transform);
            }
            tutorial.unlockBoxBtn = Inactive(Comp<Button>("UnlockBox", tutorial.transform));
            tutorial.openNowBtn = Inactive(Comp<Button>("OpenNow", tutorial.transform));
            foreach (Button guide in new Button[] { tutorial.unlockBoxBtn, tutorial.openNowBtn })
            {
                Comp<Image>("Icon", guide.transform);
                Comp<Text>("Label", guide.transform);
            }
        }
    }
}
