/*
 * Exercises the store side of the menu: gem shop buys, chest keys, gem boxes, store purchases
 * through ShopInit, rewarded videos, VIP, promotion packs, the free, key and battle chests, and
 * energy. Each test starts through a login shaped by ChangeLogin and registers replies with Answer
 * before acting. It drives buttons by invoking onClick or calling the menu's methods, steps time
 * with Run, then asserts on GSStandIn's recorded requests, applicationUser and visible texts.
 * Store purchases come two ways: BuyProduct, whose failure is logged with the product id, and
 * ProcessPurchase with a receipt built by Paid, which the server must validate before anything is
 * granted. Server times are millisecond offsets from LoginTime.
 */
using System.Linq;
using System.Text.Json;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace TankIO.Tests
{
    // The store: shop, ads, purchases, VIP, promotions, chests, battle boxes and energy (jobs 20-24, 27-29).
    public class StoreTests : GameTest
    {
        /// <summary>
        /// Prefix shared by the store product ids; a product id is this prefix plus a suffix such
        /// as "500gem", "vip2" or "unlimitenergy".
        /// </summary>
        const string Store = "com.quarito.tank.diep.io.";
        // The server's time in the login answer, ms.
        const long LoginTime = 1765000000000L;

        /// <summary>
        /// Shorthand for GameSparksManager.Instance, read after each action because the tests check
        /// its applicationUser, configGame and currentMilitime.
        /// </summary>
        static GameSparksManager Gsm
        {
            get { return GameSparksManager.Instance; }
        }

        /// <summary>
        /// Overrides only the player's gems in the login answer, for buys that cost more than the
        /// default 60.
        /// </summary>
        MainMenu StartWithGems(int gems)
        {
            ChangeLogin(login => login["scriptData"]["player"]["gem"] = gems);
            return StartGame();
        }

        // A Google Play receipt as Unity IAP gives it: the purchase data and its signature in the payload.
        static PurchaseEventArgs Paid(string storeId)
        {
            // The payload nests the purchase data as a JSON string together with its signature;
            // the gem pack test checks that the orderId reaches SIGNEDDATA and the signature
            // reaches SIGNATURE.
            string payload = JsonSerializer.Serialize(new { json = "{\"orderId\":\"GPA.1234\",\"productId\":\"" + storeId + "\"}", signature = "c2lnbmVk" });
            string receipt = JsonSerializer.Serialize(new { Store = "GooglePlay", TransactionID = "GPA.1234", Payload = payload });
            // The receipt is attached to a consumable product and wrapped in the event type that
            // ShopInit.ProcessPurchase takes.
            return new PurchaseEventArgs(new Product(new ProductDefinition(storeId, ProductType.Consumable), receipt));
        }

        // The card's animation says when it ends (an animation event), as its clip would.
        static void CardAnimationEnds(TreasureItem item)
        {
            // EndAni sits on the card's first child, next to its Animator; before it is called,
            // PressClose only speeds the reveal, and after it PressClose moves on.
            item.transform.GetChild(0).GetComponent<CheckAniTreasu>().EndAni();
        }

        /// <summary>
        /// boxBattle is a JSON object keyed box0, box1, box2, each holding a box ID and an end Time
        /// in ms, or -1 for a box not started.
        /// </summary>
        MainMenu StartWithBattleBoxes(int gems, string boxes)
        {
            ChangeLogin(login =>
            {
                login["scriptData"]["player"]["gem"] = gems;
                login["scriptData"]["player"]["boxBattle"] = System.Text.Json.Nodes.JsonNode.Parse(boxes);
            });
            return StartGame();
        }

        // The energy is full 25 minutes after the login, at one point every 10 minutes: 7 of 10.
        const long EnergyFull = LoginTime + 1500000L;

        /// <summary>
        /// Starts with the given gems and energy due full at EnergyFull, so refill and free-point
        /// tests begin from 7 points with 3 missing.
        /// </summary>
        MainMenu StartWithSevenEnergy(int gems)
        {
            ChangeLogin(login =>
            {
                login["scriptData"]["player"]["gem"] = gems;
                login["scriptData"]["player"]["nextUpdateEnergy"] = EnergyFull;
            });
            return StartGame();
        }

        /// <summary>
        /// The cheapest coin pack costs exactly the default 60 gems, so this buy succeeds with
        /// nothing left over.
        /// </summary>
        [Fact]
        public void BuyingCoinsWithGemsSpendsThemAndShowsTheCoins()
        {
            MainMenu menu = StartGame();
            // The reply adds the sent amounts to the login's 1500 coins and 60 gems: 1500 + 1000 =
            // 2500 coins and 60 - 60 = 0 gems.
            Answer("LogEventRequest.PURCHASE", request => "{\"scriptData\":{\"success\":1,\"coin\":" + (1500 + request.GetInt("COIN")) + ",\"gem\":" + (60 + request.GetInt("GEM")) + "}}");
            menu.PressOptions(3);

            menu.shopMenu.PressBuyCoin(0);
            Run(0.1f);

            // COIN is sent positive and GEM negative, so one event carries both the gain and the
            // cost.
            Assert.Equal(1000, Sent("PURCHASE").GetInt("COIN"));
            Assert.Equal(-60, Sent("PURCHASE").GetInt("GEM"));
            Assert.Equal("2,500", menu.myCoin_txt.text);
            Assert.Equal("0", menu.myGem_txt.text);
            Assert.True(PopupController.instance.popupSuccessBuySimple.activeSelf);
            Assert.Equal("+1,000", PopupController.instance.successBuySimpleValueTxt.text);
            // The success popup shows the gained coins as "+1,000", and the loading panel is
            // hidden once the reply is handled.
            Assert.False(menu.panelLoading.activeSelf);
        }

        [Fact]
        public void BuyingChestKeysWithGemsAsksThenAddsTheKeys()
        {
            MainMenu menu = StartWithGems(500);
            // The reply builds boxCard as "count|type" from the login's 4 keys plus BOXCARDCOUNT,
            // and gems as 500 minus the sent GEM.
            Answer("LogEventRequest.BUYBOXCARD", request => "{\"scriptData\":{\"success\":1,\"boxCard\":\"" + (4 + request.GetInt("BOXCARDCOUNT")) + "|0\",\"gem\":" + (500 - request.GetInt("GEM")) + "}}");

            // Option 1 opens a confirm dialog for 50 keys; the dialog's child 4 holds the question
            // and child 2 the yes button.
            menu.shopMenu.ConfirmBuyBoxSkin(1);
            Transform dialog = menu.shopMenu.convertBuyBoxSkin.GetChild(0);
            Assert.Equal("Buy <color=orange>50</color> chest keys?", dialog.GetChild(4).GetComponent<Text>().text);
            dialog.GetChild(2).GetComponent<Button>().onClick.Invoke();
            Run(0.1f);

            // 50 keys cost 150 gems, leaving 4 + 50 = 54 keys and 500 - 150 = 350 gems, and the
            // dialog closes.
            Assert.Equal(50, Sent("BUYBOXCARD").GetInt("BOXCARDCOUNT"));
            Assert.Equal(150, Sent("BUYBOXCARD").GetInt("GEM"));
            Assert.Equal(54, Gsm.applicationUser.boxCard);
            Assert.Equal(350, Gsm.applicationUser.gem);
            Assert.False(menu.shopMenu.convertBuyBoxSkin.gameObject.activeSelf);
            Assert.Equal("+50", PopupController.instance.successBuySimpleValueTxt.text);
        }

        [Fact]
        public void BuyingABoxWithGemsShowsItsContentsThenOpensIt()
        {
            MainMenu menu = StartWithGems(500);
            // The reply's gem comes as the string "201", and its result's first entry gives 900
            // coins.
            Answer("LogEventRequest.OPENBOXGEM", "{\"scriptData\":{\"success\":1,\"result\":\"0|900-3|12&0\",\"gem\":\"201\"}}");
            BoxShopController boxShop = menu.treasureManager.boxShopController;

            // Box 4 is the epic box, priced 299 gems with a coin range of 800 to 1,600; its list
            // entry is shown.
            menu.shopMenu.PressBuyBoxGem(4);
            Assert.Equal("EPIC BOX", boxShop.nameBox_txt.text);
            Assert.Equal("800 - 1,600", boxShop.coinRec_txt.text);
            Assert.Equal("299", boxShop.prize_txt.text);
            Assert.True(boxShop.transformListBox[4].gameObject.activeSelf);
            // Buying sends IDBOX 4 with the price as GEM and opens the treasure screen on box 4,
            // whose first card reads 900.
            boxShop.btnBuy.onClick.Invoke();
            Run(0.1f);

            Assert.Equal(4, Sent("OPENBOXGEM").GetInt("IDBOX"));
            Assert.Equal(299, Sent("OPENBOXGEM").GetInt("GEM"));
            Assert.True(menu.treasureManager.gameObject.activeSelf);
            Assert.True(menu.treasureManager.mainBoxInGame[4].gameObject.activeSelf);
            Assert.Equal("900", menu.treasureManager.treasureItemList[0].countReceiveNormalText.text);
            Assert.Equal(201, Gsm.applicationUser.gem);
            // Coins become 1500 + 900 = 2400, and skill cards rise by the 12 in the result's
            // second entry.
            Assert.Equal(2400, Gsm.applicationUser.coin);
            Assert.Equal(52, Gsm.applicationUser.skillCard);
        }

        /// <summary>
        /// Three gem buys, each above the default 60 gems, must all stop at the not-enough popup
        /// before any request.
        /// </summary>
        [Fact]
        public void ShopBuysWithTooFewGemsShowTheNotEnoughPopupAndSendNothing()
        {
            MainMenu menu = StartGame();
            GameObject notEnough = PopupController.instance.popupNotEnoughValue;

            // Coin pack 1 shows the popup at once; it is closed by hand so the next check starts
            // clean.
            menu.shopMenu.PressBuyCoin(1);
            Assert.True(notEnough.activeSelf);
            notEnough.SetActive(false);

            // Keys option 0 shows the popup without ever opening the confirm dialog.
            menu.shopMenu.ConfirmBuyBoxSkin(0);
            Assert.True(notEnough.activeSelf);
            Assert.False(menu.shopMenu.convertBuyBoxSkin.gameObject.activeSelf);
            notEnough.SetActive(false);

            // Box 5's details open without a check; only its buy button checks the gems, names the
            // currency and leaves the treasure screen closed.
            menu.shopMenu.PressBuyBoxGem(5);
            menu.treasureManager.boxShopController.btnBuy.onClick.Invoke();
            Run(0.1f);
            Assert.True(notEnough.activeSelf);
            Assert.Equal("You do not have enough GEMS.", PopupController.instance.notEnoughValueTxt.text);
            Assert.False(menu.treasureManager.gameObject.activeSelf);
            Assert.DoesNotContain(GSStandIn.Sent, r => r.EventKey == "PURCHASE" || r.EventKey == "BUYBOXCARD" || r.EventKey == "OPENBOXGEM");
        }

        /// <summary>
        /// BuyProduct ends in a logged failure here, and a second tap while the first purchase is
        /// pending adds no second purchase.
        /// </summary>
        [Fact]
        public void AStorePurchaseIsAnsweredUnpaidAndASecondTapWaitsForIt()
        {
            MainMenu menu = StartGame();
            menu.PressOptions(3);
            // Shop pack 1's price label reads $0.99 once the shop tab is open.
            Assert.Equal("$0.99", menu.shopMenu.gemsBuyLst[1].transform.FindChild("Text_price (1)").GetComponent<Text>().text);

            // Two taps in a row log a single failure for the 500gem product.
            ShopInit.instance.BuyProduct(1);
            ShopInit.instance.BuyProduct(1);
            Run(0.1f);
            Assert.Single(EngineHost.Log, line => line == "Purchase failed: " + Store + "500gem");

            // A tap after that failure starts a new purchase and logs a second failure.
            ShopInit.instance.BuyProduct(1);
            Run(0.1f);
            Assert.Equal(2, EngineHost.Log.Count(line => line == "Purchase failed: " + Store + "500gem"));
            // No validation is sent and gems stay at 60, since a failed purchase grants nothing.
            Assert.Null(Sent("VALIDATEPURCHASEGEM"));
            Assert.Equal(60, Gsm.applicationUser.gem);
        }

        /// <summary>
        /// A paid receipt is only granted after VALIDATEPURCHASEGEM succeeds, and a gem pack also
        /// sends REMOVEADS.
        /// </summary>
        [Fact]
        public void APaidGemPackIsValidatedByTheServerAndRemovesTheAds()
        {
            MainMenu menu = StartGame();
            // The validation reply adds the sent GEM to 60; REMOVEADS is answered with RemoveAds
            // 1.
            Answer("LogEventRequest.VALIDATEPURCHASEGEM", request => "{\"scriptData\":{\"success\":1,\"gem\":" + (60 + request.GetInt("GEM")) + "}}");
            Answer("LogEventRequest.REMOVEADS", "{\"scriptData\":{\"RemoveAds\":1}}");

            // ProcessPurchase returns Complete right away; the gems arrive with the server's reply
            // during Run.
            PurchaseProcessingResult result = ShopInit.instance.ProcessPurchase(Paid(Store + "960gem"));
            Run(0.1f);

            Assert.Equal(PurchaseProcessingResult.Complete, result);
            GSData sent = Sent("VALIDATEPURCHASEGEM");
            // The 960gem product is sent as ID "2" granting 1000 gems, together with the receipt's
            // signature, its purchase data and the whole receipt.
            Assert.Equal("2", sent.GetString("ID"));
            Assert.Equal(1000, sent.GetInt("GEM"));
            Assert.Equal("c2lnbmVk", sent.GetString("SIGNATURE"));
            Assert.Contains("GPA.1234", sent.GetString("SIGNEDDATA"));
            Assert.StartsWith("{\"Store\":\"GooglePlay\"", sent.GetString("RECEIPT"));
            // 60 + 1000 = 1060 shows as "1,060", and the success popup reads "+1,000".
            Assert.Equal("1,060", menu.myGem_txt.text);
            Assert.Equal("+1,000", PopupController.instance.successBuySimpleValueTxt.text);
            Assert.NotNull(Sent("REMOVEADS"));
            Assert.Equal(1, Gsm.applicationUser.RemoveAds);
        }

        /// <summary>
        /// A receipt the server refuses must leave every balance unchanged.
        /// </summary>
        [Fact]
        public void AReceiptTheServerRefusesGrantsNothing()
        {
            MainMenu menu = StartGame();
            // success 0 refuses the receipt, so gems stay at 60 and no success popup opens, though
            // the loading panel still hides.
            Answer("LogEventRequest.VALIDATEPURCHASEGEM", "{\"scriptData\":{\"success\":0}}");
            Answer("LogEventRequest.REMOVEADS", "{\"scriptData\":{\"RemoveAds\":1}}");

            ShopInit.instance.ProcessPurchase(Paid(Store + "60gem"));
            Run(0.1f);

            Assert.Equal(60, Gsm.applicationUser.gem);
            Assert.False(PopupController.instance.popupSuccessBuySimple.activeSelf);
            Assert.False(menu.panelLoading.activeSelf);
        }
        /// <summary>
        /// The shop's coin video pays once and then locks its button for two minutes.
        /// </summary>
        [Fact]
        public void TheShopsCoinVideoPaysThirtyCoinsThenWaitsTwoMinutes()
        {
            MainMenu menu = StartGame();
            // Every CHANGECOIN reply here adds the sent COIN to 1500.
            Answer("LogEventRequest.CHANGECOIN", request => "{\"scriptData\":{\"coin\":" + (1500 + request.GetInt("COIN")) + "}}");
            menu.PressOptions(3);
            // Shop button 0 is the coin video; it starts enabled.
            Button coinVideo = menu.shopMenu.list_Btn[0];
            Assert.True(coinVideo.interactable);

            // Watching pays 30 coins, disables the button, hides child 3 and shows a 00:02:00
            // countdown in child 4.
            coinVideo.onClick.Invoke();
            Run(0.1f);

            Assert.Equal(30, Sent("CHANGECOIN").GetInt("COIN"));
            Assert.Equal("1,530", menu.myCoin_txt.text);
            Assert.False(coinVideo.interactable);
            Assert.False(coinVideo.transform.GetChild(3).gameObject.activeSelf);
            Assert.Equal("00:02:00", coinVideo.transform.GetChild(4).GetComponent<Text>().text);

            // After 110 s the button is still locked; it comes back within the next 15 s, about
            // 120 s after the video, with child 3 shown again.
            Run(110f);
            Assert.False(coinVideo.interactable);
            RunUntil(() => coinVideo.interactable, 15f);
            Assert.True(coinVideo.transform.GetChild(3).gameObject.activeSelf);
            Assert.False(coinVideo.transform.GetChild(4).gameObject.activeSelf);
        }

        /// <summary>
        /// CallVideoAds(0) pays only while the shop is open, and not twice within ten seconds.
        /// </summary>
        [Fact]
        public void TheCoinVideoPaysOnlyWithTheShopOpenAndOnceInTenSeconds()
        {
            MainMenu menu = StartGame();
            Answer("LogEventRequest.CHANGECOIN", request => "{\"scriptData\":{\"coin\":" + (1500 + request.GetInt("COIN")) + "}}");

            // With the shop closed, video 0 sends no CHANGECOIN.
            ShopInit.instance.CallVideoAds(0);
            Run(0.1f);
            Assert.Null(Sent("CHANGECOIN"));

            menu.PressOptions(3);
            // Two calls a tenth of a second apart pay only once.
            ShopInit.instance.CallVideoAds(0);
            Run(0.1f);
            ShopInit.instance.CallVideoAds(0);
            Run(0.1f);
            Assert.Single(GSStandIn.Sent, r => r.EventKey == "CHANGECOIN");

            // After 10 more seconds, a third call pays again.
            Run(10f);
            ShopInit.instance.CallVideoAds(0);
            Run(0.1f);
            Assert.Equal(2, GSStandIn.Sent.Count(r => r.EventKey == "CHANGECOIN"));
        }

        /// <summary>
        /// Videos 1, 2 and 3 pay one gem, one energy point and 15 coins.
        /// </summary>
        [Fact]
        public void VideosForAGemEnergyAndFifteenCoinsGrantThem()
        {
            MainMenu menu = StartWithSevenEnergy(60);
            Answer("LogEventRequest.CHANGEGEM", request => "{\"scriptData\":{\"gem\":" + (60 + request.GetInt("GEM")) + "}}");
            // The ADDENERGY reply sets the full time 600000 ms, ten minutes, earlier, leaving 15
            // minutes to full, which shows 8 points instead of 7.
            Answer("LogEventRequest.ADDENERGY", "{\"scriptData\":{\"energy\":" + (EnergyFull - 600000L) + "}}");
            Answer("LogEventRequest.CHANGECOIN", request => "{\"scriptData\":{\"coin\":" + (1500 + request.GetInt("COIN")) + "}}");

            // All three videos are called back to back and share one Run; each sends its own
            // event.
            ShopInit.instance.CallVideoAds(1);
            ShopInit.instance.CallVideoAds(2);
            ShopInit.instance.CallVideoAds(3);
            Run(0.1f);

            Assert.Equal(1, Sent("CHANGEGEM").GetInt("GEM"));
            Assert.Equal("61", menu.myGem_txt.text);
            Assert.NotNull(Sent("ADDENERGY"));
            Assert.StartsWith("8 ", menu.myEnergy_txt.text);
            Assert.Equal(15, Sent("CHANGECOIN").GetInt("COIN"));
            Assert.Equal("1,515", menu.myCoin_txt.text);
        }

        /// <summary>
        /// VIP is bought through the store: an unpaid purchase leaves vip at 0, while a validated
        /// receipt sets it and shows its days.
        /// </summary>
        [Fact]
        public void VipIsBoughtThroughTheStoreAndItsDaysShowInTheMenu()
        {
            MainMenu menu = StartGame();
            UserVipController benefits = menu.shopMenu.userVipController;

            // VIP 2's benefits show a 10% box bonus and a 40% coin bonus at $0.99.
            menu.shopMenu.PressBuyVip(2);
            Assert.Equal("VIP 2 BENEFITS", benefits.boxName_txt.text);
            Assert.Equal("10%", benefits.boxBonus_txt.text);
            Assert.Equal("40%", benefits.coinBonus_txt.text);
            Assert.Equal("$0.99", benefits.prize_txt.text);
            // Buy opens a confirm naming VIP 2; its yes goes to the store, which logs a failure
            // here.
            benefits.buyBtn.onClick.Invoke();
            Assert.Equal("VIP 2", PopupController.instance.confirmBuyVipNameTxt.text);
            PopupController.instance.confirmBuyVipYesBtn.onClick.Invoke();
            Run(0.1f);
            Assert.Contains("Purchase failed: " + Store + "vip2", EngineHost.Log);
            Assert.Equal(0, Gsm.applicationUser.vip);

            // The expiry is 30 days past the current server time: 30 × 24 × 3600 × 1000 =
            // 2,592,000,000 ms.
            long expiry = Gsm.currentMilitime + 30L * 24 * 3600 * 1000;
            Answer("LogEventRequest.VALIDATEPURCHASEVIP", "{\"scriptData\":{\"success\":1,\"vip\":\"2|" + expiry + "\"}}");
            // A paid vip2 receipt sends DAYS 30 and the store id, and the reply's "2|expiry" sets
            // vip 2.
            ShopInit.instance.ProcessPurchase(Paid(Store + "vip2"));
            Run(0.1f);

            Assert.Equal(30, Sent("VALIDATEPURCHASEVIP").GetInt("DAYS"));
            Assert.Equal(Store + "vip2", Sent("VALIDATEPURCHASEVIP").GetString("STOREID"));
            Assert.Equal(2, Gsm.applicationUser.vip);
            // With VIP the menu shows the VIP sprite and the energy label reads UNLIMITED.
            Assert.True(menu.myVip_spr.gameObject.activeSelf);
            Assert.Equal("UNLIMITED", menu.myEnergy_txt.text);
            menu.PressOpenVip();
            // Time has moved on since the expiry was taken, so the time left starts at 29D 23H
            // 59M.
            Run(0.1f);
            Assert.StartsWith("Time left: 29D 23H 59M", menu.vipManager.timeLeft_txt.text);
        }

        /// <summary>
        /// In a battle, the VIP offer skips the confirm popup and goes straight to the store.
        /// </summary>
        [Fact]
        public void TheVipOfferInABattleBuysAtOnceAndTheStoreAnswersUnpaid()
        {
            // EnterBattle returns a battle whose UI holds the VipBenefits panel as a child.
            UserVipController benefits = EnterBattle(1, 2, 3).ui.transform.FindChild("VipBenefits").GetComponent<UserVipController>();

            // The battle's VIP button shows the benefits; buy goes to the store, with no confirm popup.
            benefits.SetUserVipID(2);
            Assert.Equal("$0.99", benefits.prize_txt.text);
            // The buy button closes the panel and goes to the store, whose logged failure leaves
            // vip at 0.
            benefits.buyBtn.onClick.Invoke();
            Run(0.1f);
            Assert.False(benefits.gameObject.activeSelf);
            Assert.Contains("Purchase failed: " + Store + "vip2", EngineHost.Log);
            Assert.Equal(0, Gsm.applicationUser.vip);
        }

        /// <summary>
        /// Exactly one promotion panel is open after login, and its buy button goes to the store.
        /// </summary>
        [Fact]
        public void APromotionPackOpensAfterLoginAndItsBuyButtonGoesToTheStore()
        {
            MainMenu menu = StartGame();
            PromotionController promotions = PromotionController.instance;
            // The four pack lists are searched together; Single fails unless exactly one panel is
            // active.
            PromotionController.PromotionPack shown = promotions.promotionPacks.Concat(promotions.skillPacks).Concat(promotions.cardPacks).Concat(promotions.tankPacks)
                .Single(pack => pack.panel.activeSelf);

            Assert.Equal("$0.99", shown.priceTxt.text);
            shown.buyBtn.onClick.Invoke();
            Run(0.1f);

            // The failure line carries the shown pack's storeId, so the button bought that pack.
            Assert.Contains("Purchase failed: " + shown.storeId, EngineHost.Log);
        }

        [Fact]
        public void TheOfferedTankPackShowsOnTheMiniButtonAndItsComboPanelBuysIt()
        {
            MainMenu menu = StartGame();
            PromotionController promotions = PromotionController.instance;
            PromoAndComboMini mini = promotions.promoAndComboMini;
            // ReGetLastRandomPanel returns the panel shown for the tankPack kind, here the combo
            // panel.
            ComboPanelController combo = promotions.ReGetLastRandomPanel("tankPack").GetComponent<ComboPanelController>();

            // The mini button shows the tankPack icon, the offered tank name TITAN and the tank
            // icon.
            Assert.Equal("tankPack", mini.iconImg.sprite.name);
            Assert.Equal("TITAN", mini.valueTxt.text);
            Assert.True(mini.tankIconImg.gameObject.activeSelf);
            // The combo panel's tank sprite is the same object as
            // mainTankTypes[1].childTankTypes[0]'s.
            Assert.Same(Gsm.configGame.mainTankTypes[1].childTankTypes[0].sprite, combo.tankImg.sprite);
            Assert.Equal("TITAN", combo.tankNameTxt.text);
            Assert.Equal("$0.99", combo.priceText.text);
            combo.purchaseBtn.onClick.Invoke();
            Run(0.1f);

            // Purchase goes to the store with ProductId.titanCombo.
            Assert.Contains("Purchase failed: " + ProductId.titanCombo, EngineHost.Log);
        }

        /// <summary>
        /// A paid tank pack grants its tank and then the next tank pack takes its place.
        /// </summary>
        [Fact]
        public void APaidTankPackGivesTheTankAndTheNextTankPackTakesItsPlace()
        {
            MainMenu menu = StartGame();
            PromotionController promotions = PromotionController.instance;
            // The offered tank pack starts as tankPack1a.
            Assert.Equal("tankPack1a", TankPack.id);
            // Validation grants tankID "1a"; removePromotionPackage answers with the next pack id,
            // tankPack2a.
            Answer("LogEventRequest.VALIDATEPURCHASEPROMOTION", "{\"scriptData\":{\"success\":1,\"coin\":1500,\"gem\":60,\"skillCard\":40,\"skinCard\":12,\"tankID\":\"1a\",\"skillID\":-1}}");
            Answer("LogEventRequest.removePromotionPackage", "{\"scriptData\":{\"packID\":\"tankPack2a\"}}");

            ShopInit.instance.ProcessPurchase(Paid(ProductId.titanCombo));
            Run(0.1f);

            // Validation sends the current pack id and the combo's store id.
            Assert.Equal("tankPack1a", Sent("VALIDATEPURCHASEPROMOTION").GetString("PACKID"));
            Assert.Equal(ProductId.titanCombo, Sent("VALIDATEPURCHASEPROMOTION").GetString("STOREID"));
            // Tank 1a is marked owned, and the success popup names TITAN.
            Assert.True(Gsm.configGame.mainTankTypes[1].childTankTypes[0].isMine);
            Assert.True(PopupController.instance.popupSuccessBuyTank.activeSelf);
            Assert.Equal("TITAN", PopupController.instance.successBuyTankNameTxt.text);
            // The bought pack is then removed with its pack and tank ids; TankPack.id moves to
            // tankPack2a, whose panel is the one now shown.
            Assert.Equal("tankPack1a", Sent("removePromotionPackage").GetString("packID"));
            Assert.Equal("1a", Sent("removePromotionPackage").GetString("tankID"));
            Assert.Equal("tankPack2a", TankPack.id);
            Assert.Same(promotions.tankPacks[1].panel, promotions.ReGetLastRandomPanel("tankPack"));
        }

        /// <summary>
        /// The free chest's cards are revealed one per PressClose, then claimed together, starting
        /// a 30-minute wait.
        /// </summary>
        [Fact]
        public void TheFreeChestOpensAndItsRewardsAreRevealedOneByOneThenClaimed()
        {
            MainMenu menu = StartGame();
            TreasureManager treasure = menu.treasureManager;
            // The free chest reads READY after login.
            Assert.Equal("READY", treasure.boxFreeText.text);
            // The reply's box time, 30 minutes past the current server time, is the next free
            // opening; its result gives 120 coins and 15 EXP.
            Answer("LogEventRequest.OPENBOXFREE", "{\"scriptData\":{\"success\":1,\"result\":\"0|120-2|15&6\",\"box\":" + (Gsm.currentMilitime + 30 * 60 * 1000) + "}}");

            menu.PressOpenTreasureBoxFree();
            Run(0.1f);

            Assert.NotNull(Sent("OPENBOXFREE"));
            // Box 6 is the wooden box; only the first card shows at first, reading 120 COINS.
            Assert.Equal("WOODEN BOX", treasure.nameBoxTxt.text);
            Assert.True(treasure.mainBoxInGame[6].gameObject.activeSelf);
            TreasureItem coins = treasure.treasureItemList[0];
            TreasureItem exp = treasure.treasureItemList[1];
            Assert.True(coins.gameObject.activeSelf);
            Assert.False(exp.gameObject.activeSelf);
            Assert.Equal("120", coins.countReceiveNormalText.text);
            Assert.Equal("COINS", coins.receiveNameGiftText.text);

            // PressClose during a card's animation only speeds its Animator to 3.
            treasure.PressClose();
            Assert.Equal(3f, coins.transform.GetChild(0).GetComponent<Animator>().speed);
            CardAnimationEnds(coins);
            // After the animation ends, PressClose hides the coins card and shows the EXP card
            // reading 15.
            treasure.PressClose();
            Assert.False(coins.gameObject.activeSelf);
            Assert.True(exp.gameObject.activeSelf);
            Assert.Equal("15", exp.countReceiveNormalText.text);

            CardAnimationEnds(exp);
            // After the last card ends, PressClose shows every card and the CLAIM button.
            treasure.PressClose();
            Assert.True(coins.gameObject.activeSelf);
            Assert.True(exp.gameObject.activeSelf);
            Assert.True(treasure.btnReward.activeSelf);
            Assert.Equal("CLAIM", treasure.btnReward.transform.GetChild(0).GetComponent<Text>().text);

            // Once the final animation ends and 2 s pass, PressClose claims: coins become 1500 +
            // 120 = 1620, the screen closes and the chest counts down from about 29 minutes.
            CardAnimationEnds(exp);
            Run(2f);
            treasure.PressClose();
            Run(0.1f);
            Assert.False(treasure.gameObject.activeSelf);
            Assert.Equal("1,620", menu.myCoin_txt.text);
            Assert.Equal(145, Gsm.applicationUser.EXP);
            Assert.StartsWith("00:29:", treasure.boxFreeText.text);

            // A second tap during the countdown sends no second OPENBOXFREE.
            menu.PressOpenTreasureBoxFree();
            Run(0.1f);
            Assert.Single(GSStandIn.Sent, r => r.EventKey == "OPENBOXFREE");
        }

        /// <summary>
        /// Ten keys open the key chest, whose type decides its name, coin range and odds.
        /// </summary>
        [Fact]
        public void TenKeysOpenTheKeyChestShownWithItsContentsAndOdds()
        {
            // 12 keys and box type 1 are set; 10 keys are needed to open.
            ChangeLogin(login =>
            {
                login["scriptData"]["player"]["boxCard"] = 12;
                login["scriptData"]["player"]["typeBoxCard"] = 1;
            });
            MainMenu menu = StartGame();
            BoxController keyChest = menu.treasureManager.boxController;
            Answer("LogEventRequest.OPENBOX", "{\"scriptData\":{\"success\":1,\"result\":\"0|150-3|3&1\",\"boxCard\":\"2|1\"}}");

            menu.PressOpenTreasureBox();
            // Type 1 is the silver box, 100 to 200 coins, with odds from 60% in the first tier to
            // 3% in the last.
            Assert.Equal("SILVER BOX", keyChest.nameBox_txt.text);
            Assert.Equal("100 - 200", keyChest.coinRec_txt.text);
            Assert.Equal("12/10", keyChest.boxCardCount_txt.text);
            Assert.Equal("60%", keyChest.boxProbilityArr[0].GetComponentInChildren<Text>().text);
            Assert.Equal("3%", keyChest.boxProbilityArr[3].GetComponentInChildren<Text>().text);
            // Opening sends OPENBOX; the reply's boxCard "2|1" leaves 12 - 10 = 2 keys, and its
            // result gives 1500 + 150 = 1650 coins and 3 skill cards.
            keyChest.open_btn.onClick.Invoke();
            Run(0.1f);

            Assert.NotNull(Sent("OPENBOX"));
            Assert.False(keyChest.gameObject.activeSelf);
            Assert.True(menu.treasureManager.mainBoxInGame[1].gameObject.activeSelf);
            Assert.Equal("150", menu.treasureManager.treasureItemList[0].countReceiveNormalText.text);
            Assert.Equal(2, Gsm.applicationUser.boxCard);
            Assert.Equal("2/10", menu.treasureManager.textInScene.text);
            Assert.Equal(1650, Gsm.applicationUser.coin);
            Assert.Equal(43, Gsm.applicationUser.skillCard);
        }

        [Fact]
        public void VipLevelsImproveTheKeyChestOdds()
        {
            // The same silver box with vip 2 and vipExpired -1 in the login.
            ChangeLogin(login =>
            {
                login["scriptData"]["player"]["typeBoxCard"] = 1;
                login["scriptData"]["player"]["vip"] = 2;
                login["scriptData"]["player"]["vipExpired"] = -1;
            });
            MainMenu menu = StartGame();
            BoxController keyChest = menu.treasureManager.boxController;

            menu.PressOpenTreasureBox();

            string[] odds = keyChest.boxProbilityArr.Select(tier => tier.GetComponentInChildren<Text>().text).ToArray();
            // VIP 2 shifts the odds of the four tiers to 54, 23, 11 and 12 percent.
            Assert.Equal(new[] { "54%", "23%", "11%", "12%" }, odds);
        }

        [Fact]
        public void AKeyChestWithTooFewKeysOffersTheShopInstead()
        {
            // The default login has 4 keys, shown as 4/10.
            MainMenu menu = StartGame();
            BoxController keyChest = menu.treasureManager.boxController;

            menu.PressOpenTreasureBox();
            Assert.Equal("4/10", keyChest.boxCardCount_txt.text);
            keyChest.open_btn.onClick.Invoke();
            Run(0.1f);

            // With too few keys, open shows a popup with the count, closes the treasure screen and
            // sends nothing; its yes opens menu tab 3.
            Assert.True(PopupController.instance.popupConfirmNotHaveEnoughTreasureCard.activeSelf);
            Assert.Equal("4/10", PopupController.instance.treasureCardCountTxt.text);
            Assert.False(menu.treasureManager.gameObject.activeSelf);
            Assert.Null(Sent("OPENBOX"));
            PopupController.instance.treasureCardYesBtn.onClick.Invoke();
            Assert.True(menu.main_panel_List[3].activeSelf);
        }

        /// <summary>
        /// An idle battle box starts unlocking from its popup and then counts down in its slot.
        /// </summary>
        [Fact]
        public void ABattleBoxIsUnlockedAndCountsDownInItsSlot()
        {
            MainMenu menu = StartGame();
            TreasureBoxBattleController slots = TreasureBoxBattleController.instance;
            BoxBattleController popup = slots.boxBattleController;
            // Idle silver box slot 0 shows its full unlock time of one hour.
            Assert.Equal("01:00:00", slots.boxStateTxts[0].text);
            // The reply sets the slot's end time one hour past the current server time.
            Answer("LogEventRequest.STARTREDUCETIMEBOXBATTLE", "{\"scriptData\":{\"success\":1,\"boxBattleChild\":{\"ID\":1,\"Time\":" + (Gsm.currentMilitime + 3600000) + "}}}");

            slots.boxBtns[0].onClick.Invoke();
            Assert.True(popup.gameObject.activeSelf);
            Assert.Equal("SILVER BOX", popup.nameBox_txt.text);
            Assert.Equal("UNLOCK 01:00:00", popup.openBox_txt.text);
            popup.open_btn.onClick.Invoke();
            // Two seconds later the slot counts down from an hour, reading 00:59:5x, and the popup
            // is closed.
            Run(2f);

            // The slot position is sent as IDPOSBOX 0.
            Assert.Equal(0, Sent("STARTREDUCETIMEBOXBATTLE").GetInt("IDPOSBOX"));
            Assert.False(popup.gameObject.activeSelf);
            Assert.StartsWith("00:59:5", slots.boxStateTxts[0].text);
        }

        /// <summary>
        /// An unlocking battle box can open at once for gems, at one gem per started ten minutes
        /// left.
        /// </summary>
        [Fact]
        public void AnUnlockingBattleBoxOpensAtOnceForAGemPerTenMinutesLeft()
        {
            // Slot 0 holds box 1 ending 25 minutes after the login time.
            MainMenu menu = StartWithBattleBoxes(100, "{\"box0\":{\"ID\":1,\"Time\":" + (LoginTime + 25 * 60 * 1000) + "}}");
            TreasureBoxBattleController slots = TreasureBoxBattleController.instance;
            BoxBattleController popup = slots.boxBattleController;
            Answer("LogEventRequest.OPENBOXBATTLE", request => "{\"scriptData\":{\"success\":1,\"gem\":" + (100 - request.GetInt("GEM")) + ",\"boxBattle\":{\"box0\":{\"ID\":-1,\"Time\":-1}},\"result\":\"0|150-1|2&1\"}}");

            slots.boxBtns[0].onClick.Invoke();
            // 25 minutes left cost 3 gems, since 25 minutes span three ten-minute steps.
            Assert.Equal("3", popup.gemNeeded_txt.text);
            Assert.StartsWith("Unlocking\nOpens in 00:24:", popup.timeUpgrade_txt.text);
            popup.buy_btn.onClick.Invoke();
            Run(0.1f);

            // Buy sends slot 0 with GEM 3 and opens box 1's treasure screen; the emptied slot gets
            // ID -1 and a disabled button.
            Assert.Equal(0, Sent("OPENBOXBATTLE").GetInt("IDPOSBOX"));
            Assert.Equal(3, Sent("OPENBOXBATTLE").GetInt("GEM"));
            Assert.True(menu.treasureManager.mainBoxInGame[1].gameObject.activeSelf);
            Assert.Equal("150", menu.treasureManager.treasureItemList[0].countReceiveNormalText.text);
            Assert.Equal(99, Gsm.applicationUser.gem);
            Assert.Equal(-1, Gsm.applicationUser.boxBattle[0].IDBox);
            Assert.False(slots.boxBtns[0].interactable);
        }

        [Fact]
        public void AReadyBattleBoxOpensForFree()
        {
            // Slot 2 holds box 0, which ended a minute before login, so it already shows OPEN.
            MainMenu menu = StartWithBattleBoxes(60, "{\"box2\":{\"ID\":0,\"Time\":" + (LoginTime - 60000) + "}}");
            TreasureBoxBattleController slots = TreasureBoxBattleController.instance;
            BoxBattleController popup = slots.boxBattleController;
            Answer("LogEventRequest.OPENBOXBATTLE", "{\"scriptData\":{\"success\":1,\"gem\":60,\"boxBattle\":{\"box2\":{\"ID\":-1,\"Time\":-1}},\"result\":\"0|60&0\"}}");
            Assert.Equal("OPEN", slots.boxStateTxts[2].text);

            slots.boxBtns[2].onClick.Invoke();
            Assert.Equal("OPEN", popup.openBox_txt.text);
            // Opening a ready box sends GEM 0; the result's 60 coins give 1500 + 60 = 1560 on the
            // bronze box screen.
            popup.open_btn.onClick.Invoke();
            Run(0.1f);

            Assert.Equal(2, Sent("OPENBOXBATTLE").GetInt("IDPOSBOX"));
            Assert.Equal(0, Sent("OPENBOXBATTLE").GetInt("GEM"));
            Assert.Equal("BRONZE BOX", menu.treasureManager.nameBoxTxt.text);
            Assert.Equal(1560, Gsm.applicationUser.coin);
        }

        [Fact]
        public void BattleBoxesUnlockOneAtATimeAndOpenNowOnlyWithTheGems()
        {
            // Only 2 gems; slot 0 is unlocking with 25 minutes left, and slot 1 holds an unstarted
            // box with Time -1.
            MainMenu menu = StartWithBattleBoxes(2, "{\"box0\":{\"ID\":1,\"Time\":" + (LoginTime + 25 * 60 * 1000) + "},\"box1\":{\"ID\":2,\"Time\":-1}}");
            TreasureBoxBattleController slots = TreasureBoxBattleController.instance;
            BoxBattleController popup = slots.boxBattleController;

            slots.boxBtns[0].onClick.Invoke();
            // Opening slot 0 now costs 3 gems, more than the 2 held, so the not-enough popup
            // replaces the box popup.
            popup.buy_btn.onClick.Invoke();
            Assert.True(PopupController.instance.popupNotEnoughValue.activeSelf);
            Assert.False(popup.gameObject.activeSelf);

            // While slot 0 unlocks, slot 1 cannot start: the popup says another box is unlocking,
            // hides open and asks 18 gems.
            slots.boxBtns[1].onClick.Invoke();
            Assert.Equal("<color=red><size=35>Another box is unlocking.</size></color>", popup.timeUpgrade_txt.text);
            Assert.Equal("18", popup.gemNeeded_txt.text);
            Assert.False(popup.open_btn.gameObject.activeSelf);
            popup.buy_btn.onClick.Invoke();
            Run(0.1f);

            // Neither event is sent, and both slots keep their boxes.
            Assert.Null(Sent("OPENBOXBATTLE"));
            Assert.Null(Sent("STARTREDUCETIMEBOXBATTLE"));
            Assert.Equal(1, Gsm.applicationUser.boxBattle[0].IDBox);
            Assert.Equal(2, Gsm.applicationUser.boxBattle[1].IDBox);
        }

        [Fact]
        public void AVideoCutsHalfAnHourOffAnUnlockingBattleBox()
        {
            // Slot 0 ends an hour after login, so the popup first asks 6 gems.
            long end = LoginTime + 60 * 60 * 1000;
            MainMenu menu = StartWithBattleBoxes(60, "{\"box0\":{\"ID\":1,\"Time\":" + end + "}}");
            TreasureBoxBattleController slots = TreasureBoxBattleController.instance;
            BoxBattleController popup = slots.boxBattleController;
            // The reply moves the end back by the sent SECOND, converted to ms.
            Answer("LogEventRequest.REDUCETIMEOPENBOXBATTLE", request => "{\"scriptData\":{\"success\":1,\"boxBattleChild\":{\"ID\":1,\"Time\":" + (end - request.GetInt("SECOND") * 1000L) + "}}}");

            slots.boxBtns[0].onClick.Invoke();
            Assert.Equal("6", popup.gemNeeded_txt.text);
            // A video cuts 1800 s: the end is then 30 minutes away, so the cost drops to 3 gems
            // and the slot counts from 00:29.
            popup.viewAds_btn.onClick.Invoke();
            Run(1.1f);

            Assert.Equal(0, Sent("REDUCETIMEOPENBOXBATTLE").GetInt("IDPOSBOX"));
            Assert.Equal(1800, Sent("REDUCETIMEOPENBOXBATTLE").GetInt("SECOND"));
            Assert.Equal("3", popup.gemNeeded_txt.text);
            Assert.StartsWith("00:29:", slots.boxStateTxts[0].text);
        }

        /// <summary>
        /// A refill fills the 3 missing points at 2 gems each.
        /// </summary>
        [Fact]
        public void RefillingTheEnergyCostsTwoGemsAPoint()
        {
            MainMenu menu = StartWithSevenEnergy(60);
            OutOfEnergyManager energy = menu.outOfEnergyManager;
            // The reply returns gem as a string, 60 minus the sent GEM.
            Answer("LogEventRequest.REFILLALLENERGY", request => "{\"scriptData\":{\"energy\":0,\"gem\":\"" + (60 - request.GetInt("GEM")) + "\"}}");

            energy.OpenOutOfEnergy();
            // 3 missing points × 2 gems shows 6 on the refill button.
            Assert.Equal("6", energy.refillBtn.GetChild(2).GetComponent<Text>().text);
            energy.Press5Refill();
            Run(0.1f);

            // Gems become 60 - 6 = 54 and energy shows 10; the success popup reads "+10" and the
            // refill button is disabled.
            Assert.Equal(6, Sent("REFILLALLENERGY").GetInt("GEM"));
            Assert.Equal("54", menu.myGem_txt.text);
            Assert.Equal("10", menu.myEnergy_txt.text);
            Assert.Equal("+10", PopupController.instance.successBuySimpleValueTxt.text);
            Assert.False(energy.refillBtn.GetComponent<Button>().interactable);
            Assert.False(menu.panelLoading.activeSelf);
        }

        [Fact]
        public void TheFreeEnergyButtonAddsAPoint()
        {
            MainMenu menu = StartWithSevenEnergy(60);
            // The reply moves the full time ten minutes earlier, leaving 15 minutes, which gives 8
            // points.
            Answer("LogEventRequest.ADDENERGY", "{\"scriptData\":{\"energy\":" + (EnergyFull - 600000L) + "}}");

            menu.outOfEnergyManager.OpenOutOfEnergy();
            menu.outOfEnergyManager.PressFree1();
            Run(0.1f);

            Assert.NotNull(Sent("ADDENERGY"));
            Assert.Equal(8, Gsm.applicationUser.energy);
            Assert.StartsWith("8 ", menu.myEnergy_txt.text);
        }

        /// <summary>
        /// Asking a friend for energy sends a request for that friend alone and uses one of five
        /// asks.
        /// </summary>
        [Fact]
        public void FriendsAreAskedForEnergyOneRequestEach()
        {
            MainMenu menu = StartWithSevenEnergy(60);
            OutOfEnergyManager energy = menu.outOfEnergyManager;
            // A SOCIAL message gives two friends, f1 named Ann and f2 named Bob, before the energy
            // popup opens.
            GSStandIn.PushMessage("SOCIAL", GSStandIn.FromJson("{\"friends\":{\"0\":{\"ID\":\"f1\",\"name\":\"Ann\",\"avatar\":\"1|1\",\"EXP\":10},\"1\":{\"ID\":\"f2\",\"name\":\"Bob\",\"avatar\":\"1|2\",\"EXP\":10}}}"));
            Run(0.1f);
            Answer("LogEventRequest.REQUESTENERGYGIFT", "{}");

            energy.OpenOutOfEnergy();
            energy.PressAskFriends();
            Assert.True(energy.askFriendsTransfrom.gameObject.activeSelf);
            RequestEnergyController bob = energy.listRequestEnergy[1].GetComponent<RequestEnergyController>();
            Assert.Equal("Bob", bob.nameTxt.text);
            Assert.Equal("5/5", energy.askFriends_txt.text);
            // Asking Bob sends a LIST with f2 only and COUNT 4, shows 4/5 and disables his button,
            // while Ann's stays enabled.
            bob.requestBtn.onClick.Invoke();
            Run(0.1f);

            Assert.Contains("f2", Sent("REQUESTENERGYGIFT").GetGSData("LIST").JSON);
            Assert.DoesNotContain("f1", Sent("REQUESTENERGYGIFT").GetGSData("LIST").JSON);
            Assert.Equal(4, Sent("REQUESTENERGYGIFT").GetInt("COUNT"));
            Assert.Equal("4/5", energy.askFriends_txt.text);
            Assert.False(bob.requestBtn.interactable);
            Assert.True(energy.listRequestEnergy[0].GetComponent<RequestEnergyController>().requestBtn.interactable);
        }

        /// <summary>
        /// Unlimited energy, once bought, replaces the refill and blocks buying itself again.
        /// </summary>
        [Fact]
        public void UnlimitedEnergyBoughtEndsTheRefillAndItsOwnPurchase()
        {
            // With 5 gems, the 6-gem refill shows the not-enough popup without a request.
            MainMenu menu = StartWithSevenEnergy(5);
            OutOfEnergyManager energy = menu.outOfEnergyManager;
            energy.OpenOutOfEnergy();
            energy.Press5Refill();
            Assert.True(PopupController.instance.popupNotEnoughValue.activeSelf);
            Assert.Null(Sent("REFILLALLENERGY"));

            // The unlimited-energy reply carries energy -10; afterwards the user's energy reads 10
            // and the label UNLIMITED.
            Answer("LogEventRequest.UNLIMITEDENERGY", "{\"scriptData\":{\"energy\":-10}}");
            Answer("LogEventRequest.REMOVEADS", "{\"scriptData\":{\"RemoveAds\":1}}");
            ShopInit.instance.ProcessPurchase(Paid(Store + "unlimitenergy"));
            Run(0.1f);
            Assert.Equal("UNLIMITED", menu.myEnergy_txt.text);
            Assert.Equal(10, Gsm.applicationUser.energy);

            // Refill now opens a notice naming UNLIMITED ENERGY, and BuyProduct(14) logs that the
            // item is unlocked without any purchase failure.
            energy.Press5Refill();
            Assert.True(menu.PopupSendRequest.gameObject.activeSelf);
            Assert.Equal("UNLIMITED ENERGY", menu.popupSendRequestTxt.text);
            ShopInit.instance.BuyProduct(14);
            Run(0.1f);
            Assert.Contains("This item is unlocked", EngineHost.Log);
            Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Purchase failed"));
            Assert.Null(Sent("REFILLALLENERGY"));
        }
    }
}
