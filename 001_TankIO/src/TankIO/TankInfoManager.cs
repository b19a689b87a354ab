using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    // The tank panel: one tank variant with its stats and skins, and what the player can do with
    // it: buy it, try it for a battle, upgrade it, unlock a skin with tank cards, pick a skin.
    public class TankInfoManager : MonoBehaviour
    {
        public BuyOrPurchaseTankPanel buyOrPurchaseTankPanel;
        public GameObject popupConfirmUpgradeTank;
        // The card-unlock popup SkillDetailPanel shares.
        public UnlockSkinController unlockSkinController;
        public SetTankController setTankController;
        // The skin slots; a slot past the tank's skins shows empty.
        public List<TankSkinController> tankSkinItems;
        public GameObject upgradeEffect;

        public Text tankNameTxt;
        public Text skinNameTxt;
        public Text levelTxt;
        public Text hpTxt;
        public Text damageTxt;
        public Text fireRateTxt;
        public Text bulletReloadTxt;
        public Text tankSpeedTxt;

        public Button buyBtn;
        public Text buyPriceTxt;
        public Button tryBtn;
        public Text tryPriceTxt;
        public Button upgradeBtn;
        public Button instantUpgradeBtn;
        public Button unlockSkinBtn;
        // The price of one level, in popupConfirmUpgradeTank.
        public Text upgradeCoinTxt;
        public Text upgradeCardTxt;

        private const byte maxTankLevel = 30;

        private MainTankType.ChildTankType childTankType;
        private MainTankType.ChildTankType.TankSkin tankSkin;

        public MainTankType.ChildTankType ChildTankType
        {
            get
            {
                return childTankType;
            }

            set
            {
                childTankType = value;
                OnChangeChildTankType();
            }
        }

        public MainTankType.ChildTankType.TankSkin TankSkin
        {
            get
            {
                return tankSkin;
            }

            set
            {
                tankSkin = value;
                OnChangeTankSkin();
            }
        }

        void OnEnable()
        {
            // The panel opens on the tank of the skin in use.
            string skinID = GameSparksManager.Instance.skinUsing.skinID;
            ChildTankType = GameSparksManager.Instance.configGame.mainTankTypes[int.Parse(skinID[0].ToString())].childTankTypes[(byte)skinID[1] - 97];
        }

        void OnChangeChildTankType()
        {
            byte level = childTankType.Level;
            tankNameTxt.text = childTankType.tankName.ToUpper();
            levelTxt.text = level.ToString();
            hpTxt.text = LocalizationText.GetText("hp") + ": " + MainTankType.ChildTankType.GetHP(childTankType, level);
            damageTxt.text = LocalizationText.GetText("damage").ToUpper() + ": " + MainTankType.ChildTankType.GetBulletDamage(childTankType, level);
            fireRateTxt.text = LocalizationText.GetText("fireRate") + ": " + MainTankType.ChildTankType.GetFirerate(childTankType, level);
            bulletReloadTxt.text = LocalizationText.GetText("bulletReload") + ": " + MainTankType.ChildTankType.GetBulletReload(childTankType, level);
            tankSpeedTxt.text = LocalizationText.GetText("tankSpeed") + ": " + MainTankType.ChildTankType.GetTankSpeed(childTankType, level).ToString("F2");

            // A tank on trial is the player's for its battles only.
            bool owned = childTankType.isMine && childTankType.tryCount <= 0;
            // PlayerPrefs "tankSkin"+id: "trials left|trials running".
            int trialsLeft = int.Parse(PlayerPrefs.GetString("tankSkin" + childTankType.tankID, "2|0").Split('|')[0]);
            buyBtn.gameObject.SetActive(!owned);
            buyPriceTxt.text = childTankType.buyPricing.ToString("#,##0");
            tryBtn.gameObject.SetActive(!childTankType.isMine && trialsLeft > 0);
            tryPriceTxt.text = childTankType.tryPricing.ToString("#,##0");
            upgradeBtn.gameObject.SetActive(owned && level < maxTankLevel);
            instantUpgradeBtn.gameObject.SetActive(owned && level < maxTankLevel);
            upgradeCoinTxt.text = UpgradeCoin(level).ToString("#,##0");
            upgradeCardTxt.text = UpgradeCard(level).ToString("#,##0");

            for (int i = 0; i < tankSkinItems.Count; i++)
            {
                int index = i;
                tankSkinItems[i].mainPressBtn.onClick.RemoveAllListeners();
                if (i < childTankType.tankSkins.Count)
                {
                    tankSkinItems[i].Item = childTankType.tankSkins[i];
                    tankSkinItems[i].mainPressBtn.onClick.AddListener(delegate { PressSelectSkin(index); });
                }
                else
                {
                    tankSkinItems[i].Item = null;
                }
            }

            // The skin in use when it is one of this tank's, else the tank's first skin.
            MainTankType.ChildTankType.TankSkin skinUsing = GameSparksManager.Instance.skinUsing;
            TankSkin = childTankType.tankSkins.Contains(skinUsing) ? skinUsing : childTankType.tankSkins[0];
        }

        void OnChangeTankSkin()
        {
            skinNameTxt.text = LanguagesController.GetSkinNameLocalziation(tankSkin.skinName).ToUpper();
            setTankController.SetTank(tankSkin);
            foreach (TankSkinController item in tankSkinItems)
            {
                item.selectSkinImg.enabled = item.Item == tankSkin;
            }
            // The first skin comes with the tank; the others open with tank cards on an owned tank.
            unlockSkinBtn.gameObject.SetActive(childTankType.isMine && !tankSkin.isMine && tankSkin != childTankType.tankSkins[0]);
        }

        // Tank list button: the index counts the variants of every tank type in config order.
        public void PressSelectTank(int index)
        {
            foreach (MainTankType mainTankType in GameSparksManager.Instance.configGame.mainTankTypes)
            {
                if (index < mainTankType.childTankTypes.Count)
                {
                    ChildTankType = mainTankType.childTankTypes[index];
                    return;
                }
                index -= mainTankType.childTankTypes.Count;
            }
        }

        // Skin slot: shows the skin, and uses it when the player owns it and its tank.
        public void PressSelectSkin(int index)
        {
            TankSkin = childTankType.tankSkins[index];
            if (childTankType.isMine && tankSkin.isMine)
            {
                GameSparksManager.Instance.skinUsing = tankSkin;
                PlayerPrefs.SetString("IDSKINUSE", tankSkin.skinID);
            }
        }

        public void PressBuyTank()
        {
            if (GameSparksManager.Instance.applicationUser.coin >= childTankType.buyPricing)
            {
                string content = LocalizationText.GetText("buyTankConfirm").Replace("#NAME", ColoredTankName()).Replace("#NUMBER", childTankType.buyPricing.ToString("#,##0"));
                buyOrPurchaseTankPanel.PressBuyTank(childTankType, LocalizationText.GetText("buy"), content);
            }
            else
            {
                ShowNotEnoughCoin();
            }
        }

        public void PressTryTank()
        {
            if (GameSparksManager.Instance.applicationUser.coin >= childTankType.tryPricing)
            {
                string content = LocalizationText.GetText("tryTankConfirm").Replace("#NAME", ColoredTankName());
                buyOrPurchaseTankPanel.PressTryTank(childTankType, LocalizationText.GetText("tryThisTank"), content);
            }
            else
            {
                ShowNotEnoughCoin();
            }
        }

        public void PressUpgradeTank()
        {
            if (GameSparksManager.Instance.applicationUser.coin < UpgradeCoin(childTankType.Level))
            {
                ShowNotEnoughCoin();
            }
            else if (GameSparksManager.Instance.applicationUser.skinCard < UpgradeCard(childTankType.Level))
            {
                PopupController.instance.ShowPopupNotHaveEnoughValue(LocalizationText.GetText("tankCard"));
            }
            else
            {
                popupConfirmUpgradeTank.SetActive(true);
            }
        }

        // Yes of popupConfirmUpgradeTank; the answer closes the popup.
        public void PressConfirmUpgradeTank()
        {
            GameSparksManager.Instance.UpgradeTank(childTankType, 2);
            DelayTimeAddEffect();
        }

        public void PressUnlockSkin()
        {
            unlockSkinController.SetUnlockSkin(tankSkin);
        }

        // After an upgrade request: the effect plays once the answer has raised the level.
        public void DelayTimeAddEffect()
        {
            StartCoroutine(IEAddEffect(childTankType, childTankType.Level));
        }

        IEnumerator IEAddEffect(MainTankType.ChildTankType tank, byte levelBefore)
        {
            // The answer closes the loading panel the request opened.
            while (MainMenu.instand.panelLoading.activeSelf)
            {
                yield return null;
            }
            if (tank == childTankType && tank.Level > levelBefore)
            {
                upgradeEffect.SetActive(false);
                upgradeEffect.SetActive(true);
            }
        }

        void ShowNotEnoughCoin()
        {
            string content = LocalizationText.GetText("notEnoughValue").Replace("#NAME", LocalizationText.GetText("coin"));
            buyOrPurchaseTankPanel.PressNotEnoughtCoin(LocalizationText.GetText("opps"), content, LocalizationText.GetText("ok"));
        }

        string ColoredTankName()
        {
            return "<color=#FF7A00>" + childTankType.tankName.ToUpper() + "</color>";
        }

        // One level up from level costs 500 coins and 10 tank cards, times 1.3 a level: the two
        // series InstantUpgradeController prices in gems.
        static int UpgradeCoin(byte level)
        {
            return (int)Math.Round(500 * Math.Pow(1.3, level - 1), MidpointRounding.AwayFromZero);
        }

        static int UpgradeCard(byte level)
        {
            return (int)Math.Round(10 * Math.Pow(1.3, level - 1), MidpointRounding.AwayFromZero);
        }
    }
}
