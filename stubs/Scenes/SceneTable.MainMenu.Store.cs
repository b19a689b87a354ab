// Part of the scene table: the store panels of the "MainMenu" scene: the shop tab, VIP, the
// promotion packs and the small promotion button, the chests (free, key and bought ones, with the
// reward reveal), the battle boxes and the out-of-energy panel.
// The box contents and odds and the VIP bonuses are the inspector values of those panels.
using System.Collections.Generic;
using TankIO;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        static partial void BuildMenuStore(MainMenu menu, GameObject popups)
        {
            // The shop tab; the coin ad pays only while the shop's parent, the tab, is open.
            menu.main_panel_List[3] = Inactive(Comp<RectTransform>("ShopTab", menu.transform)).gameObject;
            ShopMenu shop = UI("Shop", menu.main_panel_List[3].transform, typeof(ShopMenu)).GetComponent<ShopMenu>();
            menu.shopMenu = shop;

            // The free-coin ad button is the menu's first video button: child 3 the offer, child 4
            // the cooldown.
            shop.list_Btn = new Button[] { menu.videoAds_btn[0] };
            Comp<Text>("Cooldown", menu.videoAds_btn[0].transform);

            // The gem packs, each with its store price.
            shop.gemsBuyLst = new GameObject[6];
            for (int i = 0; i < shop.gemsBuyLst.Length; i++)
            {
                shop.gemsBuyLst[i] = UI("Gems" + i, shop.transform);
                Comp<Text>("Text_price (1)", shop.gemsBuyLst[i].transform);
            }

            // The chest-key confirm: under its dialog, child 2 the yes button, child 4 the message.
            shop.convertBuyBoxSkin = Inactive(Comp<RectTransform>("ConfirmKeys", popups.transform));
            Transform keysDialog = UI("Dialog", shop.convertBuyBoxSkin).transform;
            Comp<Text>("Title", keysDialog);
            Comp<Image>("Icon", keysDialog);
            Comp<Button>("Yes", keysDialog);
            Comp<Button>("No", keysDialog);
            Comp<Text>("Message", keysDialog);

            shop.userVipController = Inactive(Comp<UserVipController>("VipBenefits", popups.transform));

            // VIP levels 1 to 3: box odds +5 % a level, EXP and coins +20 % a level (as the match
            // rewards and the chest odds count them); prices shown when the store has none.
            menu.vipManager = Inactive(Comp<VipManager>("Vip", menu.transform));
            menu.vipManager.boxBonusArr = new int[] { 5, 10, 15 };
            menu.vipManager.EXPBonusArr = new int[] { 20, 40, 60 };
            menu.vipManager.coinBonusArr = new int[] { 20, 40, 60 };
            menu.vipManager.prizeArr = new float[] { 4.99f, 9.99f, 19.99f };

            BuildPromotions(menu, popups);
            BuildTreasure(menu, popups);

            // The out-of-energy panel: the refill button's child 2 shows its gem price; the rows of
            // the friends to ask are copies of an inactive row.
            OutOfEnergyManager energy = Inactive(Comp<OutOfEnergyManager>("OutOfEnergy", menu.transform));
            menu.outOfEnergyManager = energy;
            energy.refillBtn = Comp<Button>("Refill", energy.transform).transform;
            Comp<Text>("Label", energy.refillBtn);
            Comp<Image>("Gem", energy.refillBtn);
            Comp<Text>("Price", energy.refillBtn);
            energy.askFriendBtn = Comp<Button>("AskFriends", energy.transform).transform;
            energy.get1Energy = Comp<Button>("FreeEnergy", energy.transform).transform;
            energy.askFriendsTransfrom = Inactive(Comp<RectTransform>("AskFriendsPanel", energy.transform));
            energy.content = UI("Content", energy.askFriendsTransfrom).transform;
            energy.requestEnergyItem = Inactive(Comp<RequestEnergyController>("RequestEnergyRow", energy.askFriendsTransfrom)).gameObject;
        }

        static void BuildPromotions(MainMenu menu, GameObject popups)
        {
            // The packs' popups, each with its time left; a tank pack's popup is its combo view,
            // with the children it finds (the price under the buy button).
            PromotionController promotions = popups.GetComponent<PromotionController>();
            foreach (List<PromotionController.PromotionPack> packs in new[] { promotions.promotionPacks, promotions.skillPacks, promotions.cardPacks, promotions.tankPacks })
            {
                foreach (PromotionController.PromotionPack pack in packs)
                {
                    pack.panel = Inactive(Comp<RectTransform>(pack.id, popups.transform)).gameObject;
                    Comp<Text>("TimeLeft_txt", pack.panel.transform);
                }
            }
            foreach (PromotionController.PromotionPack pack in promotions.tankPacks)
            {
                pack.panel.AddComponent<ComboPanelController>();
                foreach (string text in new[] { "NameTank_", "TypeBonus", "Due_txt", "Dued_text" })
                {
                    Comp<Text>(text, pack.panel.transform);
                }
                Comp<Text>("Price_txt", Comp<Button>("Buy_btn", pack.panel.transform).transform);
                Comp<Image>("Tank_img", pack.panel.transform);
            }

            // The menu's small promotion button: under its child 0 the time left, the title and
            // the pack's background, with the tank's picture on it; a background per pack type.
            PromoAndComboMini mini = Comp<PromoAndComboMini>("PromotionMini", menu.transform);
            Transform face = UI("Face", mini.transform).transform;
            mini.timeLeftTxt = Comp<Text>("TimeLeft", face);
            mini.valueTxt = Comp<Text>("Value", face);
            mini.iconImg = Comp<Image>("Promotion", face);
            mini.tankIconImg = Comp<Image>("Tank", mini.iconImg.transform);
            folders["BackgroundPromotionIcon"] = new[] { "welcomPack", "coinPack", "gemPack", "skillPack", "skillCardPack", "skinCardPack", "tankPack" };
        }

        static void BuildTreasure(MainMenu menu, GameObject popups)
        {
            TreasureManager treasure = menu.treasureManager;

            // A picture per reward type (coins, gems, EXP, skill cards, tank cards, keys), and the
            // reward cards: each card's child 0 plays its animation and says when it ends.
            treasure.spriteBasics = new List<Sprite>(Art<Sprite>(6));
            treasure.treasureItemList = new List<TreasureItem>();
            for (int i = 0; i < 6; i++)
            {
                TreasureItem item = Inactive(Comp<TreasureItem>("Reward" + i, treasure.transform));
                UI("Card", item.transform, typeof(Animator), typeof(CheckAniTreasu));
                treasure.treasureItemList.Add(item);
            }
            treasure.btnReward = UI("Claim", treasure.transform);
            treasure.btnReward.SetActive(false);
            Comp<Text>("Label", treasure.btnReward.transform);

            // The chest on the home panel: the keys held, and a badge (the count's parent) with the
            // key chests they open.
            Transform chest = UI("Chest", menu.transform).transform;
            treasure.textInScene = Comp<Text>("Keys", chest);
            treasure.processInScene = Comp<Image>("KeysBar", chest);
            treasure.textCountInScene = Comp<Text>("Count", Comp<Image>("Badge", chest).transform);

            // The key chest's contents, the box bought with gems (a picture per box id) and the
            // battle-box popup (the battle-box slots on the popups find it and the key chest's tables).
            BoxController box = Inactive(Comp<BoxController>("KeyChest", popups.transform));
            treasure.boxController = box;
            treasure.boxShopController = Inactive(Comp<BoxShopController>("BoxShop", popups.transform));
            treasure.boxShopController.transformListBox = new Transform[7];
            Inactive(Comp<BoxBattleController>("BattleBox", popups.transform));

            // Per box id 0-5 (bronze to legendary): the lowest and highest of each reward, and the
            // odds of the four reward tiers (each a label with its percent below).
            box.coinArr = new short[] { 50, 100, 100, 200, 200, 400, 400, 800, 800, 1600, 1600, 3200 };
            box.gemArr = new short[] { 0, 0, 1, 2, 2, 4, 4, 8, 8, 16, 16, 32 };
            box.EXPArr = new short[] { 5, 10, 10, 20, 20, 40, 40, 80, 80, 160, 160, 320 };
            box.skinCardArr = new short[] { 0, 0, 1, 2, 2, 4, 4, 8, 8, 16, 16, 32 };
            box.skillCardArr = new short[] { 1, 2, 2, 4, 4, 8, 8, 16, 16, 32, 32, 64 };
            box.probilityArr = new float[]
            {
                70, 20, 9, 1,
                60, 25, 12, 3,
                50, 30, 15, 5,
                40, 30, 20, 10,
                30, 30, 25, 15,
                20, 30, 30, 20
            };
            box.boxProbilityArr = new Transform[4];
            for (int i = 0; i < box.boxProbilityArr.Length; i++)
            {
                box.boxProbilityArr[i] = UI("Tier" + i, box.transform).transform;
                Comp<Text>("Percent", box.boxProbilityArr[i]);
            }
        }
    }
}
