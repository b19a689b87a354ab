/*
 * Fills the instant-upgrade popup with two stat cards for the player's current tank, one at its
 * current level and one at up to five levels higher with level 30 as the ceiling. It also shows
 * the bonus experience and a discounted gem price, and it wires the confirm button. Showing the
 * panel captures the tank and its level in the button listener. Confirming recomputes the level
 * gain and price, charges gems through GameSparksManager and sends a Fabric event, or else shows
 * the not-enough-gem popup.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using TankIO;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;


public class InstantUpgradeController : MonoBehaviour
{	
	public GameObject popupInstantPanel;
	public Transform currentLevelContent;
	public Transform nextLevelContent;
	public Text upgradeGemPriceTxt;
	public Text upgradeGemPriceOriginTxt;

	public Button upgradeSubmitBtn;
 	
 	/// <summary>
 	/// Localized label prefixes, each ending in ": ". SetInstantLocalization fills them, and both
 	/// card builders prepend them to the stat values.
 	/// </summary>
 	private string bulletReloadLabel;
	private string damageLabel;
	private string fireRateLabel;
	private string hpLabel;
	private string tankSpeedLabel;

	public TankIO.TankInfoManager tankinfo;

	public Text expGiveAfterUpgradeTxt;
	public Text deltaLevelInThisInstantTxt;


	/// <summary>
	/// Number of levels one instant upgrade grants. Near the top the gain shrinks so the result
	/// never passes level 30.
	/// </summary>
	private const byte STEP_UPGRAGE_LEVEL = 5;
	private void SetInstantLocalization()
	{
		this.bulletReloadLabel = LocalizationText.GetText("bulletReload") + ": ";
		this.damageLabel = LocalizationText.GetText("damage").ToUpper() + ": ";
		this.fireRateLabel = LocalizationText.GetText("fireRate") + ": ";
		this.hpLabel = LocalizationText.GetText("hp") + ": ";
		this.tankSpeedLabel = LocalizationText.GetText("tankSpeed") + ": ";
	}

	/// <summary>
	/// The labels must be loaded before the cards are built, because the card text starts with
	/// those prefixes.
	/// </summary>
	public void ShowInstantUpgradeContentPanel()
	{
		popupInstantPanel.SetActive(true);
		MainTankType.ChildTankType myTank = MainMenu.instand.tankInfoManager.ChildTankType;
		SetInstantLocalization();
		CreateOriginPanelContentInfo(currentLevelContent, myTank, myTank.Level);
		CreateNexLevelPanelContentInfo(nextLevelContent, myTank, myTank.Level);

		// Example: level 20 gains 5 levels, while level 27 gains 30 - 27 = 3.
		byte deltaLevel = 0;
		if ((byte)(myTank.Level + STEP_UPGRAGE_LEVEL) > 30)
		{
			deltaLevel = (byte)(30 - myTank.Level);
		}else
		{
			deltaLevel = STEP_UPGRAGE_LEVEL;
		}
		expGiveAfterUpgradeTxt.text = LocalizationText.GetText("upgradeGiveExp").Replace("#NUMBER", GetBonusXp(myTank.Level, deltaLevel).ToString());
		deltaLevelInThisInstantTxt.text = LocalizationText.GetText("instantUpgradeLevelDes").Replace("#BRL", "\n").Replace("#NUMBER", deltaLevel.ToString());

		// Two price series, with bases 500 and 10, are summed. Example from level 1 gaining 2: the
		// 500 series gives 1150/17 ≈ 67.6, rounded to 68. The 10 series gives 23/17 ≈ 1.35,
		// rounded to 1. The full price is 69.
		int originUpgradePrice = GetUpgradePrice(myTank.Level, deltaLevel, 500) + GetUpgradePrice(myTank.Level, deltaLevel, 10);
		// A 20% discount, with the fraction dropped by the cast: 69 * 0.8 = 55.2 becomes 55.
		int modifiedPrice = (int)(originUpgradePrice * 0.8f); // Make discount
		
		// "N0" with the invariant culture prints comma thousands separators and no decimals, so
		// 1234 shows as "1,234".
		upgradeGemPriceTxt.text = modifiedPrice.ToString("N0", CultureInfo.InvariantCulture);
		upgradeGemPriceOriginTxt.text = originUpgradePrice.ToString("N0", CultureInfo.InvariantCulture);
		// Clearing old listeners first stops repeated openings from stacking handlers, which would
		// charge once per stacked handler on a single click.
		upgradeSubmitBtn.onClick.RemoveAllListeners();
		upgradeSubmitBtn.onClick.AddListener(() => AddConfirmButtonEvent(myTank, myTank.Level));
	}

	/// <summary>
	/// Gets the bonus xp.
	/// </summary>
	/// <returns>The bonus xp.</returns>
	/// <param name="tankCurrentLevel">Tank current level.</param>
	/// <param name="levelRange">Level range.</param>
	private int GetBonusXp(int tankCurrentLevel, int levelRange)
	{
		// Adds one table entry per gained level, from index tankCurrentLevel up to
		// tankCurrentLevel + levelRange - 1. For example, level 27 with a range of 3 reads indices
		// 27, 28 and 29.
		int result = 0;
		for (int i = 0; i < levelRange; i++)
		{
			result += ApplicationUser.BonusXPForUpgradeTank[tankCurrentLevel + i];
		}
		return result;
	}
	/// <summary>
	/// Creates the origin panel content info.
	/// </summary>
	/// <param name="panelContent">Panel content.</param>
	/// <param name="myTank">My tank.</param>
	/// <param name="tankLevel">Tank level.</param>
	private void CreateOriginPanelContentInfo(Transform panelContent, MainTankType.ChildTankType myTank, byte tankLevel)
	{
		int currentTankHp = MainTankType.ChildTankType.GetHP(myTank, tankLevel);
		int originBulletDamage = MainTankType.ChildTankType.GetBulletDamage(myTank, tankLevel);
		int originFirerate = MainTankType.ChildTankType.GetFirerate(myTank, tankLevel);
		float originBulletReload = MainTankType.ChildTankType.GetBulletReload(myTank, tankLevel);
		float currentTankSpeed = MainTankType.ChildTankType.GetTankSpeed(myTank, tankLevel);
		// The blue bonus suffix comes from the player account level, not the tank level. The HP
		// bonus is multiplied by 10.
		string bonusBulletDamage = " <color=#1EC0D9>+" + ApplicationUser.BonusDamageForOneLevel[GameSparksManager.Instance.applicationUser.Level] + "</color>";
		string bonusTankHp = " <color=#1EC0D9>+" + ApplicationUser.BonusHPForOneLevel[GameSparksManager.Instance.applicationUser.Level] * 10 + "</color>";
		// Expects the card's second child to hold text objects with these exact names, and the
		// "Image" child's first grandchild to hold the level label.
		panelContent.GetChild(1).FindChild("bullet damage").GetComponent<Text>().text = damageLabel + "<color=#FCBC0B>" + originBulletDamage + "</color>" + bonusBulletDamage;
		panelContent.GetChild(1).FindChild("tank HP").GetComponent<Text>().text = hpLabel + "<color=#FCBC0B>" + currentTankHp + "</color>" + bonusTankHp;
		panelContent.FindChild("Image").GetChild(0).GetChild(0).GetComponent<Text>().text = tankLevel.ToString();
		panelContent.GetChild(1).FindChild("bullet speed").GetComponent<Text>().text = bulletReloadLabel + originBulletReload;

		panelContent.GetChild(1).FindChild("interval").GetComponent<Text>().text = fireRateLabel + originFirerate;
		panelContent.GetChild(1).FindChild("tank speed").GetComponent<Text>().text = tankSpeedLabel + currentTankSpeed.ToString("F2");
	}
	/// <summary>
	/// Creates the tank info with next level.
	/// </summary>
	private void CreateNexLevelPanelContentInfo(Transform panelContent, MainTankType.ChildTankType myTank, byte tankLevel)
	{
		int currentTankHp = MainTankType.ChildTankType.GetHP(myTank, tankLevel);
		int originBulletDamage = MainTankType.ChildTankType.GetBulletDamage(myTank, tankLevel);
		int originFirerate = MainTankType.ChildTankType.GetFirerate(myTank, tankLevel);
		float originBulletReload = MainTankType.ChildTankType.GetBulletReload(myTank, tankLevel);
		float currentTankSpeed = MainTankType.ChildTankType.GetTankSpeed(myTank, tankLevel);

		string bonusBulletDamage = " <color=#1EC0D9>+" + ApplicationUser.BonusDamageForOneLevel[GameSparksManager.Instance.applicationUser.Level] + "</color>";
		string bonusTankHp = " <color=#1EC0D9>+" + ApplicationUser.BonusHPForOneLevel[GameSparksManager.Instance.applicationUser.Level] * 10 + "</color>";

		// Only damage and HP are read at the raised level. Reload, fire rate and speed are written
		// from the values at the starting level.
		tankLevel += STEP_UPGRAGE_LEVEL;
		if (tankLevel >= 30)
			tankLevel = 30;
		int nextTankHp = MainTankType.ChildTankType.GetHP(myTank, tankLevel);
		int nextBulletDamage = MainTankType.ChildTankType.GetBulletDamage(myTank, tankLevel);
		panelContent.GetChild(1).FindChild("bullet damage").GetComponent<Text>().text = damageLabel + "<color=#80DF18>" + nextBulletDamage + "</color>" + bonusBulletDamage;
		panelContent.GetChild(1).FindChild("tank HP").GetComponent<Text>().text = hpLabel + "<color=#80DF18>" + nextTankHp + "</color>" + bonusTankHp;
		panelContent.FindChild("Image").GetChild(0).GetChild(0).GetComponent<Text>().text = tankLevel.ToString();
		panelContent.GetChild(1).FindChild("bullet speed").GetComponent<Text>().text = bulletReloadLabel + originBulletReload;

		panelContent.GetChild(1).FindChild("interval").GetComponent<Text>().text = fireRateLabel + originFirerate;
		panelContent.GetChild(1).FindChild("tank speed").GetComponent<Text>().text = tankSpeedLabel + currentTankSpeed.ToString("F2");
	}

	/// <summary>
	/// The price uses the level captured when the panel was shown, while deltaLevel is recomputed
	/// from the tank's level at click time.
	/// </summary>
	private void AddConfirmButtonEvent(MainTankType.ChildTankType myTank, byte tankLevel)
	{
		byte deltaLevel = 0;
		byte nextLevel = (byte)(myTank.Level + STEP_UPGRAGE_LEVEL);
		if (nextLevel > 30)
		{
			deltaLevel = (byte)(30 - myTank.Level);
		}else
		{
			deltaLevel = STEP_UPGRAGE_LEVEL;
		}

		int originUpgradePrice = GetUpgradePrice(tankLevel, deltaLevel, 500) + GetUpgradePrice(tankLevel, deltaLevel, 10);
		int modifiedPrice = (int)(originUpgradePrice * 0.8f);
		var gem = GameSparksManager.Instance.applicationUser.gem;
		// The upgrade goes ahead only when gems are strictly greater than the price. Equal or
		// fewer gems leads to the not-enough-gem popup.
		if (gem > modifiedPrice)
		{
			popupInstantPanel.SetActive(false);
			GameSparksManager.Instance.UpgradeTankToLV(myTank, deltaLevel, modifiedPrice, 2);
			tankinfo.DelayTimeAddEffect();
			Dictionary<string, object> parameters = new Dictionary<string, object>() 
			{ 
				{ "Tank Name", myTank.tankName}, 
				{ "To Level", myTank.Level + deltaLevel} 
			};
			FabricTrackEvent.SendLogEventCustom("Instant Upgrade", parameters, false);
		}else
		{
			PopupController.instance.ShowPopupNotEnoughGem();
		}
	}

	/// <summary>
	/// Sums originNum * 1.3^(fromLevel - 1 + i) over each gained level, rounds the sum, divides it
	/// by 17 and rounds again. Midpoints go away from zero. Zero levels yield 0.
	/// </summary>
	private int GetUpgradePrice(int fromLevel, int numLevelUp, int originNum) {
		double sum = 0;
		double price = 0;
		for (int i = 0; i < numLevelUp; i++)
		{
			sum += Math.Pow(1.3d, ((fromLevel - 1) + i))*originNum;
		}

		price = Math.Round(sum, MidpointRounding.AwayFromZero)/17;

		return (int)Math.Round(price,MidpointRounding.AwayFromZero);
	}
}
