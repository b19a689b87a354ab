/*
 * Exercises the menu's progress screens through GSStandIn. Most facts change the login record
 * through StartAs, register the answer to the event they expect, press the panel's buttons and run
 * 0.1 s of game time so the answer arrives. They then check both the request sent and what the
 * menu shows. Refusals are checked the other way round: no request recorded and the record
 * unchanged. Skill slots live in PlayerPrefs sk1 to sk3 and in MainMenu's static skill1 to skill3,
 * with -2 for an empty slot; DropSkill drives them as a drag would.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TankIO.Tests
{
    // Progress in the menu: skills and their slots, tanks and skins, gear up and boosters, the
    // level-up reward, achievements, gift codes and the lobby tutorial (jobs 10-19, 25, 52).
    public class ProgressTests : GameTest
    {
        /// <summary>
        /// Runs after GameTest's constructor, so the engine is already reset when this static count
        /// is cleared.
        /// </summary>
        public ProgressTests()
        {
            // A count the game keeps in a static across scene loads; a new run starts it at 0.
            BoosterController.tankUnlockCount = 0;
        }

        /// <summary>
        /// The game's manager, which holds the player's record (applicationUser), the config and
        /// the skin in use that the asserts read.
        /// </summary>
        static GameSparksManager Gsm
        {
            get { return GameSparksManager.Instance; }
        }

        /// <summary>
        /// A variant from the config: in the asserts below Tank(0, 0) is the tank with ID "0a" and
        /// Tank(0, 1) the one with ID "0b". An index past the config's lists throws.
        /// </summary>
        static MainTankType.ChildTankType Tank(int type, int variant)
        {
            return Gsm.configGame.mainTankTypes[type].childTankTypes[variant];
        }

        // Starts with the stand-in player's record changed.
        MainMenu StartAs(Action<JsonObject> change)
        {
            // The change is made on scriptData.player of the device-login answer, and StartGame
            // then logs in with it.
            ChangeLogin(login => change(login["scriptData"]["player"].AsObject()));
            return StartGame();
        }

        // The skills in the three slots, as the device kept them.
        static void PickSkills(int first, int second, int third)
        {
            // Must run before StartGame, because the menu reads these keys when it loads.
            PlayerPrefs.SetInt("sk1", first);
            PlayerPrefs.SetInt("sk2", second);
            PlayerPrefs.SetInt("sk3", third);
        }

        // A skill icon dragged onto the slots and released there.
        static void DropSkill(MainMenu menu, int id)
        {
            // Begin, drop on the slot area, end: FindObjectOfType takes the first dropItem it
            // finds, so the slots must be the only dropItem in the scene. Null pointer data is
            // passed to each handler.
            Draggable icon = menu.listSkillItem[id].GetComponent<Draggable>();
            icon.OnBeginDrag(null);
            ((dropItem)UnityEngine.Object.FindObjectOfType(typeof(dropItem))).OnDrop(null);
            icon.OnEndDrag(null);
        }

        /// <summary>
        /// Counts every send of the event, retries included, where Sent returns only the last one.
        /// </summary>
        static int SentCount(string key)
        {
            return GSStandIn.Sent.Count(r => r.EventKey == key);
        }

        /// <summary>
        /// 60 skill cards against the 50 that skill 2 needs. The unlock sends ID 2 and COUNT 50,
        /// and the menu then shows the answer's skillCard 10 (60 - 50).
        /// </summary>
        [Fact]
        public void UnlockingASkillWithCardsAddsItToTheList()
        {
            MainMenu menu = StartAs(player => player["skillCard"] = 60);
            Answer("LogEventRequest.OPENSKILL", "{\"scriptData\":{\"success\":1,\"Skill\":\"1|0\",\"skillCard\":10}}");
            SkillDetailPanel panel = menu.skillDetailPanel;

            // Skill 2 is locked in the default record, so its row shows the lock button.
            menu.listSkillItem[2].lockItemBtn.onClick.Invoke();
            Assert.True(panel.watchUnlockSkill.gameObject.activeSelf);
            panel.unlockSkillBtn.onClick.Invoke();
            // Cards held, then cards needed.
            Assert.Equal("60/50", panel.unlockSkinController.skinCard_txt.text);
            panel.unlockSkinController.unlock_btn.onClick.Invoke();
            Run(0.1f);

            Assert.Equal(2, Sent("OPENSKILL").GetInt("ID"));
            Assert.Equal(50, Sent("OPENSKILL").GetInt("COUNT"));
            Assert.Contains(Gsm.applicationUser.SkillUser, skill => skill.IDSkill == 2 && skill.LevelSkill == 1);
            Assert.NotNull(menu.listSkillItem[2].Item);
            // The row is moved among its siblings, not only refilled: it ends as child 2 of the
            // menu's transform.
            Assert.Same(menu.listSkillItem[2].transform, menu.transform.GetChild(2));
            Assert.Equal("10", menu.mySkillCard_txt.text);
            Assert.True(PopupController.instance.popupSuccessUnlockSkill.activeSelf);
            // BOMB is skill 2's name; EarlyUnlockBuysTheNextLockedSkillWithGems shows the same
            // name.
            Assert.Equal("BOMB", PopupController.instance.successUnlockSkillNameTxt.text);
            Assert.False(panel.unlockSkinController.gameObject.activeSelf);
            Assert.False(menu.panelLoading.activeSelf);
        }

        /// <summary>
        /// Early unlock offers the next locked skill, here 2 (BOMB), for 50 gems. The answer's gem
        /// 10 is the default 60 less 50.
        /// </summary>
        [Fact]
        public void EarlyUnlockBuysTheNextLockedSkillWithGems()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.EARLYUNLOCKSKILL", "{\"scriptData\":{\"success\":1,\"gem\":10}}");
            EarlyUnlockManager early = menu.earlyUnlockManager;

            // The panel picks its skill and price when it opens, before the press.
            early.OpenEarlyUnlock();
            Assert.Equal("BOMB", early.skillNameTxt.text);
            Assert.Equal("50", early.gemPriceTxt.text);
            early.PressUnlock();
            Run(0.1f);

            Assert.Equal(2, Sent("EARLYUNLOCKSKILL").GetInt("ID"));
            Assert.Equal(50, Sent("EARLYUNLOCKSKILL").GetInt("GEM"));
            Assert.Contains(Gsm.applicationUser.SkillUser, skill => skill.IDSkill == 2);
            Assert.NotNull(menu.listSkillItem[2].Item);
            Assert.Equal("10", menu.myGem_txt.text);
            Assert.True(PopupController.instance.popupSuccessUnlockSkill.activeSelf);
            Assert.False(menu.panelLoading.activeSelf);
        }

        /// <summary>
        /// With 30 gems and the default cards, neither path unlocks skill 2. The card button is
        /// disabled with a 10-card shortfall, and early unlock's 50 gems bring up the not-enough
        /// popup. Nothing is sent.
        /// </summary>
        [Fact]
        public void UnlockingASkillNeedsItsCardsOrItsGems()
        {
            MainMenu menu = StartAs(player => player["gem"] = 30);
            SkillDetailPanel panel = menu.skillDetailPanel;

            menu.listSkillItem[2].lockItemBtn.onClick.Invoke();
            Assert.False(panel.unlockSkillBtn.interactable);
            // The default record's skill cards are 10 short of the 50 needed.
            Assert.Equal("You need 10 more skill cards to unlock this skill.", panel.unlockTextContent.text);

            menu.earlyUnlockManager.OpenEarlyUnlock();
            menu.earlyUnlockManager.PressUnlock();
            Assert.True(PopupController.instance.popupNotEnoughValue.activeSelf);
            Assert.Equal("You do not have enough GEMS.", PopupController.instance.notEnoughValueTxt.text);

            // 0.1 s of game time gives any queued request time to be recorded before Sent is
            // checked.
            Run(0.1f);
            Assert.Null(Sent("OPENSKILL"));
            Assert.Null(Sent("EARLYUNLOCKSKILL"));
            Assert.DoesNotContain(Gsm.applicationUser.SkillUser, skill => skill.IDSkill == 2);
        }

        [Fact]
        public void EarlyUnlockIsOffOnceEverySkillIsOwned()
        {
            // Ten skills, IDs 0 to 9, written as "id-level" pairs joined by "|".
            MainMenu menu = StartAs(player => player["skills"] = string.Join("|", Enumerable.Range(0, 10).Select(id => id + "-1")));

            Assert.False(menu.earlyUnlockManager.earlyUnlockBtn.interactable);
        }

        /// <summary>
        /// Skill 0 at level 1 costs 200 coins. The answer's level 2, coin 1300 (1500 - 200) and
        /// skillCard 30 update the record, the row, the panel and the menu totals, and the next
        /// level's price becomes 500.
        /// </summary>
        [Fact]
        public void UpgradingASkillSpendsCoinsAndCardsAndRaisesItsLevel()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.UPGRADESKILLVER2", "{\"scriptData\":{\"success\":1,\"level\":2,\"coin\":1300,\"skillCard\":30}}");
            SkillDetailPanel panel = menu.skillDetailPanel;

            menu.listSkillItem[0].UpgradeBtn.onClick.Invoke();
            Assert.Equal("200", panel.textCoinNeed.text);
            panel.upgradeBtn.onClick.Invoke();
            // The loading panel covers the wait; it is hidden again when the answer arrives.
            Assert.True(menu.panelLoading.activeSelf);
            Run(0.1f);

            Assert.Equal(0, Sent("UPGRADESKILLVER2").GetInt("ID"));
            Assert.Equal(2, Gsm.applicationUser.SkillUser.Find(skill => skill.IDSkill == 0).LevelSkill);
            Assert.Equal(2, menu.listSkillItem[0].Item.LevelSkill);
            Assert.Equal("2", panel.lvSkill.text);
            Assert.Equal("500", panel.textCoinNeed.text);
            Assert.Equal("1,300", menu.myCoin_txt.text);
            Assert.Equal("30", menu.mySkillCard_txt.text);
            Assert.False(menu.panelLoading.activeSelf);
        }

        /// <summary>
        /// 100 coins and 15 cards. Skill 1 at level 2 is 5 cards short, so its button is disabled,
        /// and skill 3 at level 10 has no upgrade button at all. Skill 0 has the cards but not the
        /// 200 coins, so the press offers main panel 3 and sends nothing.
        /// </summary>
        [Fact]
        public void ASkillUpgradeNeedsTheCardsAndTheCoinsUpToTheTopLevel()
        {
            MainMenu menu = StartAs(player =>
            {
                player["coin"] = 100;
                player["skillCard"] = 15;
                player["skills"] = "0-1|1-2|3-10";
            });
            SkillDetailPanel panel = menu.skillDetailPanel;

            menu.listSkillItem[1].UpgradeBtn.onClick.Invoke();
            Assert.False(panel.upgradeBtn.interactable);
            Assert.Equal("You need 5 more skill cards to upgrade.", panel.textCardNeed.text);

            menu.listSkillItem[3].UpgradeBtn.onClick.Invoke();
            Assert.False(panel.upgradeBtn.gameObject.activeSelf);

            menu.listSkillItem[0].UpgradeBtn.onClick.Invoke();
            Assert.True(panel.upgradeBtn.interactable);
            panel.upgradeBtn.onClick.Invoke();
            Assert.True(PopupController.instance.popupConfirmNotEnoughCoinUpgradeSkill.activeSelf);
            // 100 is both the coins held and the shortfall from 200, so this assert does not tell
            // the two apart.
            Assert.Equal("100", PopupController.instance.notEnoughCoinValueTxt.text);
            PopupController.instance.notEnoughCoinYesBtn.onClick.Invoke();
            // Yes closes the skill panel and opens main panel 3.
            Assert.True(menu.main_panel_List[3].activeSelf);
            Assert.False(panel.gameObject.activeSelf);

            Run(0.1f);
            Assert.Null(Sent("UPGRADESKILLVER2"));
        }

        /// <summary>
        /// PressUpgradeFromListSkill and PressUpgrade send UPGRADESKILL, not UPGRADESKILLVER2. The
        /// answer's level 3 and coin 1000 are shown as they come.
        /// </summary>
        [Fact]
        public void TheCoinOnlyUpgradeRaisesASkill()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.UPGRADESKILL", "{\"scriptData\":{\"success\":1,\"level\":3,\"coin\":1000}}");
            SkillDetailPanel panel = menu.skillDetailPanel;

            panel.PressUpgradeFromListSkill(menu.listSkillItem[1].Item);
            panel.PressUpgrade();
            Run(0.1f);

            Assert.Equal(1, Sent("UPGRADESKILL").GetInt("ID"));
            Assert.Equal(3, Gsm.applicationUser.SkillUser.Find(skill => skill.IDSkill == 1).LevelSkill);
            Assert.Equal("3", panel.lvSkill.text);
            Assert.Equal("1,000", menu.myCoin_txt.text);
            Assert.False(menu.panelLoading.activeSelf);
        }

        /// <summary>
        /// Every UPGRADESKILLVER2 gets an error. The game sends it three times, the first send and
        /// two retries, then marks GameSparksManager disconnected and shows the disconnect popup.
        /// The skill keeps level 1.
        /// </summary>
        [Fact]
        public void AFailingSkillUpgradeRetriesTwiceThenShowsTheDisconnect()
        {
            MainMenu menu = StartGame();
            // SetError fails every send of this event, the retries included.
            GSStandIn.SetError("LogEventRequest.UPGRADESKILLVER2", GSStandIn.FromJson("{\"error\":\"timeout\"}"));

            menu.listSkillItem[0].UpgradeBtn.onClick.Invoke();
            menu.skillDetailPanel.upgradeBtn.onClick.Invoke();
            RunUntil(() => menu.popupDisconnect.activeSelf, 5f);

            Assert.Equal(3, SentCount("UPGRADESKILLVER2"));
            Assert.True(Gsm.IsDisconnect);
            Assert.False(menu.panelLoading.activeSelf);
            Assert.Equal(1, Gsm.applicationUser.SkillUser.Find(skill => skill.IDSkill == 0).LevelSkill);
        }

        /// <summary>
        /// Slots fill in the order skills are dropped, and a fourth drop onto three full slots
        /// changes nothing. Dropping a skill that already sits in a slot empties that slot: -2, its
        /// PlayerPrefs key deleted and the empty sprite back. RemoveSelectSkill takes a 1-based
        /// slot and leaves the other slots as they were.
        /// </summary>
        [Fact]
        public void SkillSlotsTakeThreeDroppedSkillsAndGiveThemBack()
        {
            MainMenu menu = StartAs(player => player["skills"] = "0-1|1-2|2-1|3-1");
            // Before any drop the first slot shows the empty picture; later asserts compare
            // against it.
            Sprite none = menu.selected_Img[0].sprite;

            DropSkill(menu, 1);
            DropSkill(menu, 2);
            DropSkill(menu, 3);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { MainMenu.skill1, MainMenu.skill2, MainMenu.skill3 });
            // The second slot, selected_Img[1], shows skill 2's active image from the config.
            Assert.Same(Gsm.configGame.skillInfomations[2].skillImageActive, menu.selected_Img[1].sprite);

            DropSkill(menu, 0);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { MainMenu.skill1, MainMenu.skill2, MainMenu.skill3 });

            DropSkill(menu, 2);
            Assert.False(PlayerPrefs.HasKey("sk2"));
            // Dropping skill 2 again clears slot 2 instead of moving it.
            Assert.Equal(-2, MainMenu.skill2);
            Assert.Same(none, menu.selected_Img[1].sprite);

            menu.RemoveSelectSkill(1);
            Assert.Equal(-2, MainMenu.skill1);
            Assert.Same(none, menu.selected_Img[0].sprite);
            Assert.Equal(3, MainMenu.skill3);
        }

        /// <summary>
        /// A second drop of skill 1 does not fill slot 2; it empties slot 1 instead.
        /// </summary>
        [Fact]
        public void ASkillDroppedTwiceTakesOneSlotOnly()
        {
            MainMenu menu = StartAs(player => player["skills"] = "0-1|1-2|2-1|3-1");

            DropSkill(menu, 1);
            Assert.Equal(1, MainMenu.skill1);

            DropSkill(menu, 1);
            Assert.False(PlayerPrefs.HasKey("sk2"));
            Assert.Equal(-2, MainMenu.skill1);
        }

        /// <summary>
        /// 6000 coins buy TWIN STRIKER (Tank(0, 1), ID 0b) for 5000. The answer's coin is 6000
        /// minus the sent PRICING, 1000, and the tank's first skin, 0b0, becomes the saved skin.
        /// </summary>
        [Fact]
        public void BuyingATankSpendsTheCoinsAndMakesItThePlayers()
        {
            MainMenu menu = StartAs(player => player["coin"] = 6000);
            Answer("LogEventRequest.BUYTANK", request => "{\"scriptData\":{\"success\":1,\"coin\":" + (6000 - request.GetInt("PRICING")) + "}}");
            TankInfoManager tanks = menu.tankInfoManager;

            menu.OpenTankInfo();
            tanks.PressSelectTank(1);
            Assert.Equal("TWIN STRIKER", tanks.tankNameTxt.text);
            tanks.PressBuyTank();
            Assert.Equal("Do you want to buy <color=#FF7A00>TWIN STRIKER</color> for 5,000 coins?", tanks.buyOrPurchaseTankPanel.contentTxt.text);
            tanks.buyOrPurchaseTankPanel.yesBtn.onClick.Invoke();
            Run(0.1f);

            GSData sent = Sent("BUYTANK");
            Assert.Equal("0b", sent.GetString("ID"));
            Assert.Equal(5000, sent.GetInt("PRICING"));
            // TYPE 1 is a purchase; a try sends 0, as TryingATankLendsItForTheNextBattle checks.
            Assert.Equal(1, sent.GetInt("TYPE"));
            Assert.True(Tank(0, 1).isMine);
            Assert.False(tanks.buyBtn.gameObject.activeSelf);
            Assert.True(tanks.upgradeBtn.gameObject.activeSelf);
            Assert.Equal("1,000", menu.myCoin_txt.text);
            Assert.True(PopupController.instance.popupSuccessBuyTank.activeSelf);
            Assert.Equal("TWIN STRIKER", PopupController.instance.successBuyTankNameTxt.text);
            Assert.Equal("0b0", PlayerPrefs.GetString("IDSKINUSE"));
        }

        /// <summary>
        /// A try costs 500 of the default 1500 coins. The tank counts as owned with tryCount 1 and
        /// its first skin in use, yet the buy button stays and the try button goes.
        /// </summary>
        [Fact]
        public void TryingATankLendsItForTheNextBattle()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.BUYTANK", request => "{\"scriptData\":{\"success\":1,\"coin\":" + (1500 - request.GetInt("PRICING")) + "}}");
            TankInfoManager tanks = menu.tankInfoManager;

            menu.OpenTankInfo();
            tanks.PressSelectTank(1);
            tanks.PressTryTank();
            Assert.Equal("Do you want to try <color=#FF7A00>TWIN STRIKER</color> in this battle?", tanks.buyOrPurchaseTankPanel.contentTxt.text);
            tanks.buyOrPurchaseTankPanel.yesBtn.onClick.Invoke();
            Run(0.1f);

            Assert.Equal(0, Sent("BUYTANK").GetInt("TYPE"));
            Assert.Equal(500, Sent("BUYTANK").GetInt("PRICING"));
            Assert.True(Tank(0, 1).isMine);
            Assert.Equal(1, Tank(0, 1).tryCount);
            Assert.Equal("1|1", PlayerPrefs.GetString("tankSkin0b"));
            Assert.Equal("0b0", Gsm.skinUsing.skinID);
            Assert.Equal("1,000", menu.myCoin_txt.text);
            Assert.True(tanks.buyBtn.gameObject.activeSelf);
            Assert.False(tanks.tryBtn.gameObject.activeSelf);
            Assert.False(tanks.buyOrPurchaseTankPanel.gameObject.activeSelf);
        }

        /// <summary>
        /// With the default record each purchase is refused before any request. There are too few
        /// tank cards to upgrade, 12 of 30 cards for skin 1, and too few coins for TWIN STRIKER.
        /// The panel's OK then opens main panel 3.
        /// </summary>
        [Fact]
        public void TheTankPanelChecksTheCoinsAndCardsFirst()
        {
            MainMenu menu = StartGame();
            TankInfoManager tanks = menu.tankInfoManager;
            PopupController popups = PopupController.instance;
            menu.OpenTankInfo();

            tanks.PressUpgradeTank();
            Assert.False(tanks.popupConfirmUpgradeTank.activeSelf);
            Assert.Equal("You do not have enough TANK CARDS.", popups.notEnoughValueTxt.text);

            tanks.PressSelectSkin(1);
            tanks.PressUnlockSkin();
            // 12 is the default record's tank cards.
            Assert.Equal("12/30", tanks.unlockSkinController.skinCard_txt.text);
            Assert.False(tanks.unlockSkinController.unlock_btn.interactable);

            tanks.PressSelectTank(1);
            tanks.PressBuyTank();
            Assert.Equal("You do not have enough COINS.", tanks.buyOrPurchaseTankPanel.contentTxt.text);
            // The dialog offers no Yes when the coins fall short.
            Assert.False(tanks.buyOrPurchaseTankPanel.yesBtn.gameObject.activeSelf);
            tanks.buyOrPurchaseTankPanel.OKbtn.onClick.Invoke();
            Assert.True(menu.main_panel_List[3].activeSelf);
            Assert.False(tanks.gameObject.activeSelf);

            Run(0.1f);
            Assert.Null(Sent("BUYTANK"));
            Assert.Null(Sent("UPGRADETANK"));
            Assert.Null(Sent("OPENSKINBYCARD"));
        }

        /// <summary>
        /// 20 tank cards cover the 13 needed. 1500 - 650 coins gives the 850 in the answer, and 20
        /// - 13 gives its 7 cards.
        /// </summary>
        [Fact]
        public void UpgradingATankSpendsCoinsAndCardsAndRaisesItsLevel()
        {
            MainMenu menu = StartAs(player => player["skinCard"] = 20);
            Answer("LogEventRequest.UPGRADETANK", "{\"scriptData\":{\"success\":1,\"lv\":3,\"coin\":850,\"EXP\":140,\"skinCard\":7}}");
            TankInfoManager tanks = menu.tankInfoManager;

            menu.OpenTankInfo();
            Assert.Equal("650", tanks.upgradeCoinTxt.text);
            Assert.Equal("13", tanks.upgradeCardTxt.text);
            tanks.PressUpgradeTank();
            Assert.True(tanks.popupConfirmUpgradeTank.activeSelf);
            // The first press only opens the confirm popup; the confirm sends the request.
            tanks.PressConfirmUpgradeTank();
            Run(0.1f);

            Assert.Equal("0a", Sent("UPGRADETANK").GetString("ID"));
            Assert.Equal(3, Tank(0, 0).Level);
            Assert.Equal("3", tanks.levelTxt.text);
            Assert.Equal("850", menu.myCoin_txt.text);
            Assert.Equal("7", menu.mySkinCard_txt.text);
            Assert.False(tanks.popupConfirmUpgradeTank.activeSelf);
            Assert.True(tanks.upgradeEffect.activeSelf);
        }

        /// <summary>
        /// Five levels at once for 282 gems, shown against an original 353. The answer's lv adds
        /// the sent LV of 5 to 2, so the tank goes from 2 to 7, and gem is 500 - 282 = 218.
        /// </summary>
        [Fact]
        public void InstantUpgradeRaisesATankFiveLevelsForGems()
        {
            MainMenu menu = StartAs(player => player["gem"] = 500);
            Answer("LogEventRequest.UPGRADETANKTOLV", request => "{\"scriptData\":{\"success\":1,\"lv\":" + (2 + request.GetInt("LV")) + ",\"EXP\":160,\"gem\":" + (500 - request.GetInt("GEM")) + "}}");
            menu.OpenTankInfo();
            InstantUpgradeController instant = menu.tankInfoManager.GetComponent<InstantUpgradeController>();

            instant.ShowInstantUpgradeContentPanel();
            Assert.Equal("282", instant.upgradeGemPriceTxt.text);
            Assert.Equal("353", instant.upgradeGemPriceOriginTxt.text);
            // The next-level number is read from a Text three levels below nextLevelContent's
            // Image child.
            Assert.Equal("7", instant.nextLevelContent.FindChild("Image").GetChild(0).GetChild(0).GetComponent<Text>().text);
            instant.upgradeSubmitBtn.onClick.Invoke();
            Run(0.1f);

            GSData sent = Sent("UPGRADETANKTOLV");
            Assert.Equal("0a", sent.GetString("ID"));
            Assert.Equal(5, sent.GetInt("LV"));
            Assert.Equal(282, sent.GetInt("GEM"));
            Assert.Equal(7, Tank(0, 0).Level);
            Assert.Equal("7", menu.tankInfoManager.levelTxt.text);
            Assert.Equal("218", menu.myGem_txt.text);
            Assert.False(instant.popupInstantPanel.activeSelf);
            Assert.True(menu.tankInfoManager.upgradeEffect.activeSelf);
        }

        /// <summary>
        /// Exactly 282 gems is refused: the price must be exceeded, not just met. The tank stays at
        /// level 2.
        /// </summary>
        [Fact]
        public void InstantUpgradeNeedsMoreGemsThanItsPrice()
        {
            MainMenu menu = StartAs(player => player["gem"] = 282);
            menu.OpenTankInfo();
            InstantUpgradeController instant = menu.tankInfoManager.GetComponent<InstantUpgradeController>();

            instant.ShowInstantUpgradeContentPanel();
            instant.upgradeSubmitBtn.onClick.Invoke();
            Run(0.1f);

            Assert.True(PopupController.instance.popupNotEnoughValue.activeSelf);
            Assert.Equal("You do not have enough GEMS.", PopupController.instance.notEnoughValueTxt.text);
            Assert.Null(Sent("UPGRADETANKTOLV"));
            Assert.Equal(2, Tank(0, 0).Level);
        }

        /// <summary>
        /// 40 tank cards cover the 30 that skin 1 of tank 0a needs. Selecting the locked skin shows
        /// it on the model but keeps 0a0 in use until the unlock. The unlock makes skin 1 the one
        /// in use and saves 0a1.
        /// </summary>
        [Fact]
        public void UnlockingASkinWithTankCardsThenPickingIt()
        {
            MainMenu menu = StartAs(player => player["skinCard"] = 40);
            Answer("LogEventRequest.OPENSKINBYCARD", "{\"scriptData\":{\"success\":1,\"skinCard\":10}}");
            TankInfoManager tanks = menu.tankInfoManager;
            MainTankType.ChildTankType.TankSkin desert = Tank(0, 0).tankSkins[1];

            menu.OpenTankInfo();
            tanks.PressSelectSkin(1);
            Assert.Equal("0a0", Gsm.skinUsing.skinID);
            // Single throws unless exactly one model is active.
            GameObject shown = tanks.setTankController.childTankObj.Single(model => model.activeSelf);
            // The shown model wears the desert skin's material although the skin in use is still
            // 0a0.
            Assert.Same(desert.mainMaterial, shown.GetComponentInChildren<MeshRenderer>().material);
            Assert.True(tanks.unlockSkinBtn.gameObject.activeSelf);
            tanks.PressUnlockSkin();
            Assert.Equal("40/30", tanks.unlockSkinController.skinCard_txt.text);
            tanks.unlockSkinController.unlock_btn.onClick.Invoke();
            Run(0.1f);

            GSData sent = Sent("OPENSKINBYCARD");
            Assert.Equal("0a", sent.GetString("IDTANK"));
            Assert.Equal(1, sent.GetInt("IDSKIN"));
            Assert.Equal(30, sent.GetInt("COUNT"));
            Assert.True(desert.isMine);
            Assert.Same(desert, Gsm.skinUsing);
            Assert.Equal("0a1", PlayerPrefs.GetString("IDSKINUSE"));
            Assert.Equal("10", menu.mySkinCard_txt.text);
            Assert.True(PopupController.instance.popupSuccessUnlockSkin.activeSelf);
            Assert.False(tanks.unlockSkinBtn.gameObject.activeSelf);

            // Picking an owned skin takes effect at once; no answer is registered for it.
            tanks.PressSelectSkin(0);
            Assert.Equal("0a0", Gsm.skinUsing.skinID);
            Assert.Equal("0a0", PlayerPrefs.GetString("IDSKINUSE"));
        }

        /// <summary>
        /// Refusals from the server: OPENSKILL with success 0 and OPENSKINBYCARD with success -2.
        /// Neither shows a success popup, the skill is not added, the saved skin stays and the
        /// loading panel closes.
        /// </summary>
        [Fact]
        public void AnUnlockTheServerRefusesShowsNoSuccessAndKeepsTheSkinInUse()
        {
            MainMenu menu = StartAs(player =>
            {
                player["skillCard"] = 60;
                player["skinCard"] = 40;
            });
            Answer("LogEventRequest.OPENSKILL", "{\"scriptData\":{\"success\":0}}");
            Answer("LogEventRequest.OPENSKINBYCARD", "{\"scriptData\":{\"success\":-2}}");
            // Read after the start, so the comparison is with the skin the login saved.
            string saved = PlayerPrefs.GetString("IDSKINUSE");

            menu.listSkillItem[2].lockItemBtn.onClick.Invoke();
            menu.skillDetailPanel.unlockSkillBtn.onClick.Invoke();
            menu.skillDetailPanel.unlockSkinController.unlock_btn.onClick.Invoke();
            Run(0.1f);
            Assert.False(PopupController.instance.popupSuccessUnlockSkill.activeSelf);
            Assert.DoesNotContain(Gsm.applicationUser.SkillUser, skill => skill.IDSkill == 2);

            menu.OpenTankInfo();
            menu.tankInfoManager.PressSelectSkin(1);
            menu.tankInfoManager.PressUnlockSkin();
            menu.tankInfoManager.unlockSkinController.unlock_btn.onClick.Invoke();
            Run(0.1f);
            Assert.False(PopupController.instance.popupSuccessUnlockSkin.activeSelf);
            Assert.Equal(saved, PlayerPrefs.GetString("IDSKINUSE"));
            Assert.False(menu.panelLoading.activeSelf);
        }

        /// <summary>
        /// Tanks 0a and 0b, with skins 0a0, 0a1 and 0b0. Only type 0 of the three type buttons
        /// shows, along with both of its variants and 0a's two skins. Picking a skin or variant
        /// sets and saves the skin in use, and fight sets the RANDOM room type.
        /// </summary>
        [Fact]
        public void GearUpShowsTheOwnedTanksSavesTheSkinAndGoesToTheFight()
        {
            // A skill in a slot, or the fight stops at the pick-a-skill warning.
            PlayerPrefs.SetInt("sk1", 1);
            MainMenu menu = StartAs(player =>
            {
                player["tanks"] = "0a-2|0b-1";
                player["skins"] = "0a0|0a1|0b0";
            });
            GearUpController gear = menu.gearUpController;

            gear.SetRoomType(0);
            // 0.5 s lets the gear-up panel fill its lists.
            Run(0.5f);
            Assert.True(gear.gameObject.activeSelf);
            Assert.Equal(new[] { true, false, false }, gear.tankType_obj.Select(type => type.activeSelf).ToArray());
            Assert.Equal(new[] { true, true }, gear.tankChild_obj.Select(variant => variant.activeSelf).ToArray());
            Assert.Equal(2, gear.skinItemUI.Count(skin => skin.gameObject.activeSelf));
            Assert.Equal("STRIKER", gear.txt_top.text);

            gear.skinItemUI[1].PressBtn();
            Assert.Equal("0a1", Gsm.skinUsing.skinID);
            Assert.Equal("0a1", PlayerPrefs.GetString("IDSKINUSE"));
            Assert.Equal("DESERT STRIKER", gear.txt_name.text);

            // Switching to variant 0b moves the skin in use to that tank's first skin, 0b0.
            gear.tankChild_obj[1].GetComponent<ChildTankTypeItem>().PressChangeChildTank();
            Run(0.1f);
            Assert.Equal("TWIN STRIKER", gear.txt_top.text);
            Assert.Equal("0b0", Gsm.skinUsing.skinID);

            gear.PressFightBtn();
            // Fight shows the load bar at once.
            Assert.True(menu.loading_bar.gameObject.activeSelf);
            Assert.Equal(PhotonNetworkManager.TypeOfRoom.RANDOM, PhotonNetworkManager.Instance.typeOfRoom);
        }

        [Fact]
        public void GearUpWithoutEnergyOpensTheEnergyPanel()
        {
            // Ten energy points (10 minutes each) still to come back after the login time.
            MainMenu menu = StartAs(player => player["nextUpdateEnergy"] = 1765000000000 + 10 * 600000L - 1);
            Assert.Equal(0, Gsm.applicationUser.energy);

            menu.gearUpController.SetRoomType(0);

            Assert.False(menu.gearUpController.gameObject.activeSelf);
            Assert.True(menu.outOfEnergyManager.gameObject.activeSelf);
        }

        /// <summary>
        /// Slots 1, 2 and 3 filled; itemSkill[0] is the first skill's booster. One skill step costs
        /// 50 and one tank step 51, so 101 is held back and 1500 - 101 shows 1,399. Each down
        /// refunds its step, back to 0 held and 1,500 shown.
        /// </summary>
        [Fact]
        public void BoostersRaiseAndLowerTheLevelsForCoins()
        {
            PickSkills(1, 2, 3);
            MainMenu menu = StartAs(player => player["skills"] = "0-1|1-2|2-1|3-1");
            GearUpController gear = menu.gearUpController;
            gear.SetRoomType(0);
            Run(0.5f);

            gear.OpenBooster();
            Run(0.1f);
            BoostItemSkill grapeShot = gear.Booster_obj.GetComponent<BoosterController>().itemSkill[0];
            BoostItemTank tank = gear.boostitemtank_cs;
            // The booster shows coins net of what it holds back.
            Assert.Equal("1,500", menu.boostCoin_txt.text);
            Assert.Equal("-50", grapeShot.costUp_txt.text);

            grapeShot.PressUpBTN();
            Assert.Equal(2, Gsm.boostSkillNum[0]);
            Assert.Equal("3", grapeShot.curLV_txt.text);
            tank.PressUPBTN();
            Assert.Equal(1, Gsm.boostLVTankNum);
            Assert.Equal("3", tank.curLV_txt.text);
            Assert.Equal(101, GameSparksManager.totalCoinCos);
            Assert.Equal("1,399", menu.boostCoin_txt.text);

            grapeShot.PressDownBTN();
            tank.PressDownBTN();
            Assert.Equal(1, Gsm.boostSkillNum[0]);
            Assert.Equal(0, Gsm.boostLVTankNum);
            Assert.Equal(0, GameSparksManager.totalCoinCos);
            Assert.Equal("1,500", menu.boostCoin_txt.text);
        }

        /// <summary>
        /// With two skills in slots the booster refuses with error_skill_obj, and a third dropped
        /// skill opens it. Out of 60 coins the tank step takes 51 and leaves 9. Neither the 50
        /// skill step nor the next tank step, shown as 66, goes through, and the cost that can't be
        /// paid turns red.
        /// </summary>
        [Fact]
        public void BoostersNeedThreeSkillsAndStopAtTheCoinsLeft()
        {
            PlayerPrefs.SetInt("sk1", 1);
            PlayerPrefs.SetInt("sk2", 2);
            MainMenu menu = StartAs(player =>
            {
                player["coin"] = 60;
                player["skills"] = "0-1|1-2|2-1|3-1";
            });
            GearUpController gear = menu.gearUpController;
            gear.SetRoomType(0);
            Run(0.5f);

            gear.OpenBooster();
            Assert.True(menu.error_skill_obj.activeSelf);
            Assert.False(gear.Booster_obj.activeSelf);

            DropSkill(menu, 3);
            gear.OpenBooster();
            Run(0.1f);
            BoostItemSkill grapeShot = gear.Booster_obj.GetComponent<BoosterController>().itemSkill[0];
            BoostItemTank tank = gear.boostitemtank_cs;
            tank.PressUPBTN();
            Assert.Equal("9", menu.boostCoin_txt.text);

            grapeShot.PressUpBTN();
            tank.PressUPBTN();
            // The refused presses leave both levels and the 51 held as they were.
            Assert.Equal(0, Gsm.boostSkillNum[0]);
            Assert.Equal(1, Gsm.boostLVTankNum);
            Assert.Equal(51, GameSparksManager.totalCoinCos);
            Assert.Equal("-66", tank.coinUp_txt.text);
            Assert.Equal(Color.red, grapeShot.costUp_txt.color);
        }

        /// <summary>
        /// The 51 held for one tank step is sent once, as CHANGECOIN -51, after the match starts.
        /// The answer's 1500 - 51 = 1449 becomes the coins, and the held amount goes back to 0.
        /// </summary>
        [Fact]
        public void TheBoostersCoinsArePaidOnceWhenTheMatchStarts()
        {
            PickSkills(1, 2, 3);
            MainMenu menu = StartAs(player => player["skills"] = "0-1|1-2|2-1|3-1");
            Answer("LogEventRequest.CHANGECOIN", request => "{\"scriptData\":{\"coin\":" + (1500 + request.GetInt("COIN")) + "}}");
            GearUpController gear = menu.gearUpController;
            gear.SetRoomType(0);
            Run(0.5f);
            gear.OpenBooster();
            Run(0.1f);
            gear.boostitemtank_cs.PressUPBTN();

            gear.PressFightBtn();
            RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SingleMode2" && GameController.GetInstance().localPlayer != null, 10f);
            // The extra second gives any second CHANGECOIN time to be sent, which the one-element
            // array would catch.
            Run(1f);

            Assert.Equal(new[] { -51 }, GSStandIn.Sent.Where(r => r.EventKey == "CHANGECOIN").Select(r => r.Data.GetInt("COIN").Value).ToArray());
            Assert.Equal(0, GameSparksManager.totalCoinCos);
            Assert.Equal(1449, Gsm.applicationUser.coin);
        }

        /// <summary>
        /// Three owned skills, all in the slots, and one tank: opening the booster skips it and
        /// starts the fight.
        /// </summary>
        [Fact]
        public void BoostersAreSkippedWithThreeSkillsAndOneTank()
        {
            PickSkills(1, 2, 3);
            MainMenu menu = StartAs(player => player["skills"] = "1-1|2-1|3-1");
            GearUpController gear = menu.gearUpController;
            gear.SetRoomType(0);
            Run(0.5f);

            gear.OpenBooster();

            Assert.True(menu.loading_bar.gameObject.activeSelf);
            Assert.Equal(PhotonNetworkManager.TypeOfRoom.RANDOM, PhotonNetworkManager.Instance.typeOfRoom);
        }

        /// <summary>
        /// The upgrade answer's EXP 200 reaches level 5. OK sends its reward of 500 coins, 10 gems,
        /// 25 skill cards and 10 tank cards as BONUSLEVELUP. The answer adds them to 850, 60, 40
        /// and 7, giving 1,350, 70, 65 and 17.
        /// </summary>
        [Fact]
        public void ALevelReachedOpensItsRewardAndOkClaimsIt()
        {
            MainMenu menu = StartAs(player => player["skinCard"] = 20);
            Answer("LogEventRequest.UPGRADETANK", "{\"scriptData\":{\"success\":1,\"lv\":3,\"coin\":850,\"EXP\":200,\"skinCard\":7}}");
            Answer("LogEventRequest.BONUSLEVELUP", request => "{\"scriptData\":{\"coin\":" + (850 + request.GetInt("COIN")) + ",\"gem\":" + (60 + request.GetInt("GEM"))
                + ",\"skillCard\":" + (40 + request.GetInt("SKILLCARD")) + ",\"skinCard\":" + (7 + request.GetInt("SKINCARD")) + "}}");
            LevelUpController levelUp = menu.levelUpController;

            menu.OpenTankInfo();
            menu.tankInfoManager.PressUpgradeTank();
            menu.tankInfoManager.PressConfirmUpgradeTank();
            Run(0.1f);
            Assert.True(levelUp.gameObject.activeSelf);
            Assert.Equal("5", levelUp.lv_txt.text);
            Assert.Equal(new[] { "500", "10", "25", "10" }, levelUp.rewardBonus_txt_list.Select(text => text.text).ToArray());

            levelUp.ok_btn.onClick.Invoke();
            Run(0.1f);

            GSData sent = Sent("BONUSLEVELUP");
            // GetInt returns a nullable int, so Value throws if a key is missing.
            Assert.Equal(new[] { 500, 10, 25, 10 }, new[] { sent.GetInt("COIN"), sent.GetInt("GEM"), sent.GetInt("SKILLCARD"), sent.GetInt("SKINCARD") }.Select(n => n.Value).ToArray());
            Assert.False(levelUp.gameObject.activeSelf);
            Assert.Equal("1,350", menu.myCoin_txt.text);
            Assert.Equal("70", menu.myGem_txt.text);
            Assert.Equal("65", menu.mySkillCard_txt.text);
            Assert.Equal("17", menu.mySkinCard_txt.text);
        }

        /// <summary>
        /// Opening achievements sends one more LOADACHIE than the start did and hides layer 0 until
        /// OnDisablePanel shows it again.
        /// </summary>
        [Fact]
        public void AchievementsLoadWhenTheirPanelOpens()
        {
            MainMenu menu = StartGame();
            // The start may load achievements already, so the count is taken after it.
            int loads = SentCount("LOADACHIE");

            menu.PressAchieBtn();
            Assert.Equal(loads + 1, SentCount("LOADACHIE"));
            Assert.False(menu.layer_objList[0].activeSelf);

            menu.OnDisablePanel();
            Assert.True(menu.layer_objList[0].activeSelf);
        }

        /// <summary>
        /// Row 1 of scrollList[2] takes entry "1" of the answer; its first three children show the
        /// name, level and progress.
        /// </summary>
        [Fact]
        public void AnAchievementRowShowsTheAnswersProgress()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.LOADACHIE", "{\"scriptData\":{\"achievements\":{\"0\":{\"name\":\"Reaper\",\"level\":2,\"progress\":120},"
                + "\"1\":{\"name\":\"Coin Collector\",\"level\":3,\"progress\":25600}}}}");

            menu.PressAchieBtn();
            Run(0.1f);

            Transform row = menu.scrollList[2].content.GetChild(1);
            Assert.Equal(new[] { "Coin Collector", "3", "25600" }, new[] { 0, 1, 2 }.Select(i => row.GetChild(i).GetComponent<Text>().text).ToArray());
        }

        /// <summary>
        /// The gift code's coin and gem are shown tinted, but they are added only when the popup's
        /// button closes it: 1500 + 500 = 2,000 and 60 + 10 = 70. An EXP of 0 hides its line, and
        /// the field is cleared.
        /// </summary>
        [Fact]
        public void AGiftCodeGivesItsRewards()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.USEGIFTCODE", "{\"scriptData\":{\"success\":1,\"coin\":500,\"gem\":10,\"EXP\":0}}");
            menu.panelGiftCode.SetActive(true);

            menu.inputCode.text = "TANKIO2024";
            menu.PressSendCode();
            Assert.True(menu.panelLoading.activeSelf);
            Run(0.1f);

            Assert.Equal("TANKIO2024", Sent("USEGIFTCODE").GetString("CODE"));
            Assert.True(PopupController.instance.popupEnterGiftCode.activeSelf);
            Assert.Equal("<color=#FBBB0AFF>500</color>", menu.giftcoin_txt.text);
            Assert.Equal("<color=#FBBB0AFF>10</color>", menu.giftgem_txt.text);
            Assert.False(menu.giftexp_txt.gameObject.activeSelf);
            Assert.Equal("", menu.inputCode.text);
            Assert.False(menu.panelLoading.activeSelf);

            menu.panelPopupGiftCodeBtn.onClick.Invoke();
            Assert.Equal("2,000", menu.myCoin_txt.text);
            Assert.Equal("70", menu.myGem_txt.text);
            Assert.False(menu.panelGiftCode.activeSelf);
            Assert.False(PopupController.instance.popupEnterGiftCode.activeSelf);
        }

        /// <summary>
        /// The client sends even an empty code. Success 0 shows the error popup and leaves the 1500
        /// coins.
        /// </summary>
        [Fact]
        public void AnEmptyGiftCodeIsSentAndTheRefusalShown()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.USEGIFTCODE", "{\"scriptData\":{\"success\":0}}");

            menu.inputCode.text = "";
            menu.PressSendCode();
            Run(0.1f);

            Assert.Equal("", Sent("USEGIFTCODE").GetString("CODE"));
            Assert.True(PopupController.instance.popupEnterGiftCodeError.activeSelf);
            Assert.False(PopupController.instance.popupEnterGiftCode.activeSelf);
            Assert.Equal(1500, Gsm.applicationUser.coin);
            Assert.False(menu.panelLoading.activeSelf);
        }

        /// <summary>
        /// Step 0 opens the tutorial with its solo button, sets tank 0a to level 15 and puts skills
        /// 0, 1 and 2 in the slots. Solo then starts a TUTORIAL| room.
        /// </summary>
        [Fact]
        public void TutorialStepZeroSetsUpATankAndSkillsThenPlaysTheTutorialMatch()
        {
            MainMenu menu = StartAs(player => player["tutorial"] = 0);
            TutorialVer2Controller tutorial = menu.tutorialVer2Controller;

            Assert.True(tutorial.gameObject.activeSelf);
            Assert.True(tutorial.soloBtn.gameObject.activeSelf);
            Assert.Equal(15, Tank(0, 0).Level);
            Assert.Equal(new[] { 0, 1, 2 }, new[] { PlayerPrefs.GetInt("sk1"), PlayerPrefs.GetInt("sk2"), PlayerPrefs.GetInt("sk3") });

            tutorial.soloBtn.onClick.Invoke();
            Assert.False(tutorial.gameObject.activeSelf);
            RunUntil(() => PhotonNetwork.inRoom, 5f);
            Assert.StartsWith("TUTORIAL|", PhotonNetwork.room.Name);
        }

        /// <summary>
        /// Step 1: try tank 0b through the tutorial, which leaves it at level 30 with tryCount 1
        /// and takes 500 of the 1500 coins. Then the options tab, home, solo and fight lead to a
        /// TUTORIAL| room.
        /// </summary>
        [Fact]
        public void TutorialStepOneTriesATankThenGoesToTheFight()
        {
            MainMenu menu = StartAs(player => player["tutorial"] = 1);
            TutorialVer2Controller tutorial = menu.tutorialVer2Controller;
            Assert.True(tutorial.tabMenuLeftTrans.gameObject.activeSelf);

            tutorial.ClickTryTank();
            Assert.Equal("Do you want to try <color=#FF7A00>SKULL KING</color> in this battle?", tutorial.popupTryTankContent.text);
            // PressYesTry is called with the tank panel on variant 1, and the try lands on Tank(0,
            // 1).
            menu.OpenTankInfo();
            menu.tankInfoManager.PressSelectTank(1);
            tutorial.PressYesTry();
            Assert.True(Tank(0, 1).isMine);
            Assert.Equal(1, Tank(0, 1).tryCount);
            Assert.Equal(30, Tank(0, 1).Level);
            Assert.Equal("0b0", Gsm.skinUsing.skinID);
            Assert.Equal("1,000", menu.myCoin_txt.text);

            tutorial.PressOptions(2);
            Assert.False(tutorial.tapBtnOptions[2].gameObject.activeSelf);
            Assert.True(tutorial.tapImgOptions[2].gameObject.activeSelf);
            tutorial.PressHomeTab();
            tutorial.soloBtn.onClick.Invoke();
            Assert.True(menu.gearUpController.gameObject.activeSelf);
            tutorial.fightBtn.onClick.Invoke();
            Assert.False(tutorial.gameObject.activeSelf);
            RunUntil(() => PhotonNetwork.inRoom, 5f);
            Assert.StartsWith("TUTORIAL|", PhotonNetwork.room.Name);
        }

        /// <summary>
        /// Step 2: the treasure button, then unlock on box slot 2, then open now at FREE, which
        /// sends 0 gems. The step becomes 3, the treasure panel opens and the coins end at 1800.
        /// </summary>
        [Fact]
        public void TutorialStepTwoUnlocksAndOpensABattleBoxForFree()
        {
            MainMenu menu = StartAs(player => player["tutorial"] = 2);
            Answer("LogEventRequest.STARTREDUCETIMEBOXBATTLE", "{\"scriptData\":{\"success\":1,\"boxBattleChild\":{\"ID\":2,\"Time\":1765010800000}}}");
            Answer("LogEventRequest.OPENBOXBATTLE", "{\"scriptData\":{\"success\":1,\"gem\":60,\"boxBattle\":{\"box0\":{\"ID\":1,\"Time\":-1},\"box2\":{\"ID\":-1,\"Time\":-1}},\"result\":\"0|300-3|5&2\"}}");
            Answer("LogEventRequest.CHANGETUTORIAL", "{\"scriptData\":{\"tutorial\":3}}");
            TutorialVer2Controller tutorial = menu.tutorialVer2Controller;
            Assert.True(tutorial.transfromTreasureGoldBtn.gameObject.activeSelf);

            tutorial.transfromTreasureGoldBtn.onClick.Invoke();
            Assert.True(tutorial.unlockBoxBtn.gameObject.activeSelf);
            tutorial.unlockBoxBtn.onClick.Invoke();
            Assert.Equal(2, Sent("STARTREDUCETIMEBOXBATTLE").GetInt("IDPOSBOX"));
            Assert.Equal("FREE", tutorial.openNowBtn.transform.GetChild(1).GetComponent<Text>().text);
            tutorial.openNowBtn.onClick.Invoke();
            Run(0.1f);

            Assert.Equal(2, Sent("OPENBOXBATTLE").GetInt("IDPOSBOX"));
            Assert.Equal(0, Sent("OPENBOXBATTLE").GetInt("GEM"));
            Assert.Equal(3, Sent("CHANGETUTORIAL").GetInt("TUTORIAL"));
            Assert.True(menu.treasureManager.gameObject.activeSelf);
            Assert.Equal(1800, Gsm.applicationUser.coin);

            tutorial.PressClame();
            Assert.True(tutorial.tabMenuLeftTrans.gameObject.activeSelf);
        }

        /// <summary>
        /// Step 3: upgrade tank 0a through the tutorial's buttons, then the options tab closes the
        /// tutorial. Step 4 and 10 box cards are sent, and the answer's 14 box cards become the
        /// total.
        /// </summary>
        [Fact]
        public void TutorialStepThreeUpgradesTheTankThenGivesChestKeys()
        {
            MainMenu menu = StartAs(player => player["tutorial"] = 3);
            Answer("LogEventRequest.UPGRADETANK", "{\"scriptData\":{\"success\":1,\"lv\":3,\"coin\":850,\"EXP\":140,\"skinCard\":0}}");
            Answer("LogEventRequest.CHANGETUTORIAL", "{\"scriptData\":{\"tutorial\":4}}");
            Answer("LogEventRequest.CHANGEBOXCARD", "{\"scriptData\":{\"boxCard\":\"14|0\"}}");
            TutorialVer2Controller tutorial = menu.tutorialVer2Controller;
            menu.OpenTankInfo();

            tutorial.tapBtnOptions[1].onClick.Invoke();
            tutorial.upgradeBtn.onClick.Invoke();
            Assert.True(menu.tankInfoManager.popupConfirmUpgradeTank.activeSelf);
            tutorial.upgradeOkBtn.onClick.Invoke();
            tutorial.tapBtnOptions[2].onClick.Invoke();
            Assert.False(tutorial.gameObject.activeSelf);
            Run(0.1f);

            Assert.Equal("0a", Sent("UPGRADETANK").GetString("ID"));
            Assert.Equal(4, Sent("CHANGETUTORIAL").GetInt("TUTORIAL"));
            Assert.Equal(10, Sent("CHANGEBOXCARD").GetInt("COUNT"));
            Assert.Equal(3, Tank(0, 0).Level);
            Assert.Equal(14, Gsm.applicationUser.boxCard);
            Assert.Equal(4, Gsm.applicationUser.tutorial);
        }
    }
}
