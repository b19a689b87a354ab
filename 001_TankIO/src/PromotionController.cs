using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TankIO;

// The real-money packs of the shop (Unity IAP products) and the popups shown after login.
// One pack of each type is on offer at a time; the server validates a purchase by the pack id.
public class PromotionController : MonoBehaviour
{
    [Serializable]
    public class PromotionPack
    {
        public string type;             // "welcomPack", "coinPack", "gemPack", "skillPack", "skillCardPack", "skinCardPack", "tankPack"
        public string id;               // the pack id the server knows
        public string storeId;          // the Unity IAP product
        public int skillId = -1;        // the skill a skill pack gives
        public string tankId = "";      // the tank a tank pack gives
        public GameObject panel;        // the pack's popup, with its time left (TimeLeft_txt); a tank pack's is a ComboPanelController
        public Text priceTxt;           // the price and buy button of a pack that is not a tank pack
        public Button buyBtn;
    }

    public static PromotionController instance;

    private const string storePrefix = "com.quarito.tank.diep.io.";

    public List<PromotionPack> promotionPacks = new List<PromotionPack>()
    {
        new PromotionPack { type = "welcomPack", id = "welcomPack1", storeId = storePrefix + "welcomepack" },
        new PromotionPack { type = "coinPack", id = "coinPack1", storeId = storePrefix + "coinpack" },
        new PromotionPack { type = "gemPack", id = "gemPack1", storeId = storePrefix + "gempack" }
    };

    public List<PromotionPack> skillPacks = new List<PromotionPack>()
    {
        new PromotionPack { type = "skillPack", id = "skillPack4", storeId = storePrefix + "skillpack4", skillId = 4 },
        new PromotionPack { type = "skillPack", id = "skillPack6", storeId = storePrefix + "skillpack6", skillId = 6 }
    };

    public List<PromotionPack> cardPacks = new List<PromotionPack>()
    {
        new PromotionPack { type = "skillCardPack", id = "skillCardPack1", storeId = storePrefix + "skillcardpack" },
        new PromotionPack { type = "skinCardPack", id = "skinCardPack1", storeId = storePrefix + "skincardpack" }
    };

    public List<PromotionPack> tankPacks = new List<PromotionPack>()
    {
        new PromotionPack { type = "tankPack", id = "tankPack1a", storeId = ProductId.titanCombo, tankId = "1a" },
        new PromotionPack { type = "tankPack", id = "tankPack2a", storeId = ProductId.flashCombo, tankId = "2a" }
    };

    // Popups waiting to be shown one after another once the login data is in (rewards, then an offer).
    public List<GameObject> popupHaveToShowLst;

    // The menu's small promotion button: it shows the pack last offered.
    public PromoAndComboMini promoAndComboMini;

    // The pack on offer of each type.
    private Dictionary<string, PromotionPack> offeredPacks = new Dictionary<string, PromotionPack>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Back from a match the player's data is already loaded.
        if (GameSparksManager.Instance.connected)
        {
            OfferPacks();
        }
    }

    public void ListenDataLoaded()
    {
        OfferPacks();
        List<PromotionPack> offered = new List<PromotionPack>(offeredPacks.Values);
        if (offered.Count > 0)
        {
            popupHaveToShowLst.Add(offered[UnityEngine.Random.Range(0, offered.Count)].panel);
        }
        ShowFirstPopup();
    }

    // s: the tag of the popup just closed; the next one in the queue opens.
    public void ShowNextPopupWhenStartGame(string s)
    {
        for (int i = 0; i < popupHaveToShowLst.Count; i++)
        {
            if (popupHaveToShowLst[i].tag == s)
            {
                popupHaveToShowLst.RemoveAt(i);
                break;
            }
        }
        ShowFirstPopup();
    }

    private void ShowFirstPopup()
    {
        if (popupHaveToShowLst.Count > 0)
        {
            popupHaveToShowLst[0].SetActive(true);
        }
    }

    // The popup of the pack of this type on offer, null if none.
    public GameObject ReGetLastRandomPanel(string panelTag)
    {
        PromotionPack pack;
        if (offeredPacks.TryGetValue(panelTag, out pack))
        {
            return pack.panel;
        }
        return null;
    }

    public List<string> GetListProductStoreId()
    {
        List<string> storeIds = new List<string>();
        storeIds.AddRange(GetPromotionStoreIdLst());
        storeIds.AddRange(GetSkillComboStoreIdLst());
        storeIds.AddRange(GetCardComboStoreIdLst());
        storeIds.AddRange(GetTankComboStoreIdLst());
        return storeIds;
    }

    public List<string> GetPromotionStoreIdLst()
    {
        return GetStoreIds(promotionPacks);
    }

    public List<string> GetSkillComboStoreIdLst()
    {
        return GetStoreIds(skillPacks);
    }

    public List<string> GetCardComboStoreIdLst()
    {
        return GetStoreIds(cardPacks);
    }

    public List<string> GetTankComboStoreIdLst()
    {
        return GetStoreIds(tankPacks);
    }

    private List<string> GetStoreIds(List<PromotionPack> packs)
    {
        List<string> storeIds = new List<string>();
        foreach (PromotionPack pack in packs)
        {
            storeIds.Add(pack.storeId);
        }
        return storeIds;
    }

    // The id of the promotion sold as this store product.
    public string GetPromotionIdWithType(string type)
    {
        return GetPackId(promotionPacks, type);
    }

    // The id of the card pack sold as this store product.
    public string GetCardPackIdWithType(string type)
    {
        return GetPackId(cardPacks, type);
    }

    private string GetPackId(List<PromotionPack> packs, string storeId)
    {
        foreach (PromotionPack pack in packs)
        {
            if (pack.storeId == storeId)
            {
                return pack.id;
            }
        }
        return null;
    }

    // A skill got by cards or gems: the skill pack selling it is replaced by the server's next one.
    public void ReCheckSkillPackIfPlayerUnlockBuyCard(int skillId)
    {
        PromotionPack pack;
        if (offeredPacks.TryGetValue("skillPack", out pack) && pack.skillId == skillId && HasSkill(skillId))
        {
            GameSparksManager.Instance.RemoveAndReGetNewPromotionPack(pack.id, pack.type);
        }
    }

    // A tank bought: the tank pack selling it is replaced by the server's next one.
    public void ReCheckTankIfPlayerBuyInShop(string tankId)
    {
        PromotionPack pack;
        if (offeredPacks.TryGetValue("tankPack", out pack) && pack.tankId == tankId)
        {
            GameSparksManager.Instance.RemoveAndReGetNewPromotionPack(pack.id, pack.type, tankId);
        }
    }

    // The server's pack of this type now on offer (none if packId is unknown or empty); its popup
    // takes the place of the old one if that was open.
    public void ShowPack(string packType, string packId)
    {
        bool wasOpen = false;
        PromotionPack old;
        if (offeredPacks.TryGetValue(packType, out old))
        {
            wasOpen = old.panel.activeSelf;
            old.panel.SetActive(false);
            offeredPacks.Remove(packType);
        }
        if (packType == "skillPack")
        {
            SkillPack.id = null;
        }
        else if (packType == "tankPack")
        {
            TankPack.id = null;
        }

        PromotionPack pack = FindPack(packType, packId);
        if (pack == null)
        {
            Debug.Log("No " + packType + " on offer");
            return;
        }
        Offer(pack);
        pack.panel.SetActive(wasOpen);
    }

    private List<List<PromotionPack>> AllPacks()
    {
        return new List<List<PromotionPack>>() { promotionPacks, skillPacks, cardPacks, tankPacks };
    }

    private PromotionPack FindPack(string packType, string packId)
    {
        foreach (List<PromotionPack> packs in AllPacks())
        {
            foreach (PromotionPack pack in packs)
            {
                if (pack.type == packType && pack.id == packId)
                {
                    return pack;
                }
            }
        }
        return null;
    }

    // Of each type, the first pack the player can still use: not a skill or a tank already owned.
    private void OfferPacks()
    {
        offeredPacks.Clear();
        SkillPack.id = null;
        TankPack.id = null;
        foreach (List<PromotionPack> packs in AllPacks())
        {
            foreach (PromotionPack pack in packs)
            {
                if (!offeredPacks.ContainsKey(pack.type) && CanOffer(pack))
                {
                    Offer(pack);
                }
            }
        }
    }

    private bool CanOffer(PromotionPack pack)
    {
        if (pack.skillId >= 0)
        {
            return !HasSkill(pack.skillId);
        }
        if (pack.tankId != "")
        {
            MainTankType.ChildTankType tank = FindTank(pack.tankId);
            return tank != null && !tank.isMine;
        }
        return true;
    }

    private MainTankType.ChildTankType FindTank(string tankId)
    {
        foreach (MainTankType mainTankType in GameSparksManager.Instance.configGame.mainTankTypes)
        {
            foreach (MainTankType.ChildTankType childTankType in mainTankType.childTankTypes)
            {
                if (childTankType.tankID == tankId)
                {
                    return childTankType;
                }
            }
        }
        return null;
    }

    private bool HasSkill(int skillId)
    {
        foreach (Skill skill in GameSparksManager.Instance.applicationUser.SkillUser)
        {
            if (skill.IDSkill == skillId)
            {
                return true;
            }
        }
        return false;
    }

    // The pack's popup shows its price and buys it; the menu's small promotion button shows it, and
    // follows its time left.
    private void Offer(PromotionPack pack)
    {
        offeredPacks[pack.type] = pack;
        Text priceTxt = pack.priceTxt;
        Button buyBtn = pack.buyBtn;
        string title = "";
        Sprite tankIcon = null;
        if (pack.type == "skillPack")
        {
            SkillPack.id = pack.id;
        }
        else if (pack.type == "tankPack")
        {
            TankPack.id = pack.id;
            // The combo view: the tank's name and picture, its price and buy button.
            ComboPanelController combo = pack.panel.GetComponent<ComboPanelController>();
            combo.Initilization();
            MainTankType.ChildTankType tank = FindTank(pack.tankId);
            combo.tankNameTxt.text = tank.tankName.ToUpper();
            combo.tankImg.sprite = tank.sprite;
            priceTxt = combo.priceText;
            buyBtn = combo.purchaseBtn;
            title = combo.tankNameTxt.text;
            tankIcon = tank.sprite;
        }
        priceTxt.text = ShopInit.instance.GetProductPrice(pack.storeId);
        buyBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.AddListener(delegate
        {
            ShopInit.instance.BuyProduct(pack.storeId);
        });
        promoAndComboMini.ShowMiniPromotion(pack.type, pack.panel.transform.FindChild("TimeLeft_txt").GetComponent<Text>(), title, tankIcon);
    }
}
