using UnityEngine;
using UnityEngine.UI;

using TankIO;

// The menu's popups: a result or a warning after a purchase, an unlock or a short balance. Each
// popup is a panel the scene holds; Show* fills its texts and opens it, and its close button
// calls ClosePopup with the panel.
public class PopupController : MonoBehaviour
{
    public static PopupController instance;

    // Not enough of something (gems, coins, cards).
    public GameObject popupNotEnoughValue;
    public Text notEnoughValueTxt;

    // Something bought for gems: value and an icon by type (0 coins, 1 gems, 2 energy, 3 chest keys).
    public GameObject popupSuccessBuySimple;
    public Text successBuySimpleValueTxt;
    public Image successBuySimpleImg;
    public Sprite[] successBuySimpleSprites;

    // Too few chest keys for the key chest; yes goes to the shop.
    public GameObject popupConfirmNotHaveEnoughTreasureCard;
    public Text treasureCardCountTxt;
    public Button treasureCardYesBtn;

    public GameObject popupSuccessUnlockSkill;
    public Image successUnlockSkillImg;
    public Text successUnlockSkillNameTxt;

    public GameObject popupSuccessUnlockSkin;
    public Image successUnlockSkinImg;
    public Text successUnlockSkinNameTxt;

    // Its child 0 holds "Model TankUnlock", the SetTankController that shows the tank.
    public GameObject popupSuccessBuyTank;
    public Text successBuyTankNameTxt;

    // Filled by MainMenu.PopupAfterSendCode.
    public GameObject popupEnterGiftCodeError;
    public GameObject popupEnterGiftCode;

    // Too few coins for a skill upgrade; yes goes to the coins in the shop.
    public GameObject popupConfirmNotEnoughCoinUpgradeSkill;
    public Text notEnoughCoinSkillNameTxt;
    public Text notEnoughCoinValueTxt;
    public Button notEnoughCoinYesBtn;

    // VIP bought with real money; yes starts the store purchase.
    public GameObject popupConfirmBuyVip;
    public Text confirmBuyVipNameTxt;
    public Text confirmBuyVipPriceTxt;
    public Button confirmBuyVipYesBtn;

    void Awake()
    {
        instance = this;
    }

    public void ShowPopupNotEnoughGem()
    {
        ShowPopupNotHaveEnoughValue(LocalizationText.GetText("gem"));
    }

    public void ShowPopupNotHaveEnoughValue(string value)
    {
        notEnoughValueTxt.text = LocalizationText.GetText("notEnoughValue").Replace("#NAME", value);
        popupNotEnoughValue.SetActive(true);
    }

    public void ShowSuccessBuySimplePopup(int value, int type)
    {
        successBuySimpleValueTxt.text = "+" + value.ToString("#,##0");
        successBuySimpleImg.sprite = successBuySimpleSprites[type];
        popupSuccessBuySimple.SetActive(true);
    }

    public void ShowConfirmNotHaveEnoughTreasureCard()
    {
        treasureCardCountTxt.text = GameSparksManager.Instance.applicationUser.boxCard + "/10";
        treasureCardYesBtn.onClick.RemoveAllListeners();
        treasureCardYesBtn.onClick.AddListener(delegate
        {
            popupConfirmNotHaveEnoughTreasureCard.SetActive(false);
            MainMenu.instand.PressOptions(3);
        });
        popupConfirmNotHaveEnoughTreasureCard.SetActive(true);
    }

    public void ShowSuccessUnlockSkill(int skillId)
    {
        SkillInfomation skill = GameSparksManager.Instance.configGame.skillInfomations[skillId];
        successUnlockSkillImg.sprite = skill.skillImageActive;
        successUnlockSkillNameTxt.text = skill.skillName.ToUpper();
        popupSuccessUnlockSkill.SetActive(true);
    }

    public void ShowSuccessUnlockSkin(MainTankType.ChildTankType.TankSkin skin)
    {
        successUnlockSkinImg.sprite = skin.skinAvatar;
        successUnlockSkinNameTxt.text = LanguagesController.GetSkinNameLocalziation(skin.skinName).ToUpper();
        popupSuccessUnlockSkin.SetActive(true);
    }

    public void ShowSuccessBuyTankPopup(MainTankType.ChildTankType tank)
    {
        successBuyTankNameTxt.text = tank.tankName.ToUpper();
        // Opening the popup moves the tank models under its model holder (SetTankController.OnEnable).
        popupSuccessBuyTank.SetActive(true);
        popupSuccessBuyTank.transform.GetChild(0).FindChild("Model TankUnlock").GetComponent<SetTankController>().SetTank(tank.tankSkins[0]);
    }

    public void ShowConfirmNotEnoughCoinWhenUpgradeSkillPopup(Skill skill, int coin)
    {
        notEnoughCoinSkillNameTxt.text = GameSparksManager.Instance.configGame.skillInfomations[skill.IDSkill].skillName.ToUpper();
        // The coins still missing.
        notEnoughCoinValueTxt.text = (coin - GameSparksManager.Instance.applicationUser.coin).ToString("#,##0");
        notEnoughCoinYesBtn.onClick.RemoveAllListeners();
        notEnoughCoinYesBtn.onClick.AddListener(delegate
        {
            popupConfirmNotEnoughCoinUpgradeSkill.SetActive(false);
            MainMenu.instand.skillDetailPanel.gameObject.SetActive(false);
            MainMenu.instand.PressAddCoin();
        });
        popupConfirmNotEnoughCoinUpgradeSkill.SetActive(true);
    }

    public void ShowConfirmBuyVipPopup(int vipId)
    {
        string storeId = VIPPurchaseController.instance.GetVipStoreIdFromVipId("Vip" + vipId);
        confirmBuyVipNameTxt.text = "VIP " + vipId;
        confirmBuyVipPriceTxt.text = ShopInit.instance.GetProductPrice(storeId);
        confirmBuyVipYesBtn.onClick.RemoveAllListeners();
        confirmBuyVipYesBtn.onClick.AddListener(delegate
        {
            popupConfirmBuyVip.SetActive(false);
            ShopInit.instance.BuyVipProduct(storeId);
        });
        popupConfirmBuyVip.SetActive(true);
    }

    // Close button of any popup.
    public void ClosePopup(GameObject popup)
    {
        popup.SetActive(false);
    }
}
