/*
 * Drives the tank row of the boost screen. The player steps a tank's level up or down; each step
 * reserves or returns coins in the shared GameSparksManager.totalCoinCos tally. The HP, damage and
 * cost labels are rebuilt from the saved level plus the boosted levels. LoadTankInfo must run
 * first, because it caches the base label text and the saved level that the button handlers build
 * on. After each step, BoosterController.instant.OnChangeboost refreshes every row, which calls
 * back into onChangeBoost here to colour the next cost and set the shared lock flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TankIO;

public class BoostItemTank : MonoBehaviour {

	public MainTankType.ChildTankType childTankTypeForThisPlayer;

	public Text bulletreload_txt;
	public float bulletReloadNum;

	public Text dame_txt;
	public int dameNum;

	public Text firerate_txt;
	public float firerateNum;

	public Text health_txt;
	public int healthNum;

	/// <summary>
	/// Index 0 is the level-up button and index 1 the level-down button; the handlers enable and
	/// disable them as the boost reaches its bounds.
	/// </summary>
	public Button[] UPDOWN_BTN;

	/// <summary>
	/// Levels added on top of the saved tank level in this session; curTankLV minus this value
	/// gives the saved level, which the gain labels use as their base.
	/// </summary>
	public int CurrentBoostLV;

	public Text costUp_txt;
	public Text cosDown_txt;
	public Text curLV_txt;
	public Text coinUp_txt;
    public Text coinDown_txt;

	public Text tankName_txt;
	public int curTankLV;

	/// <summary>
	/// Rounded cost of the next level up and of the level most recently bought; cosdown_num reads 0
	/// once no boost is left.
	/// </summary>
	public float cosup_num;
	public float cosdown_num;

    /// <summary>
    /// Base HP and damage label text plus the player-level bonus suffixes, cached by LoadTankInfo
    /// so each press only swaps the green gain part between them.
    /// </summary>
    private string healOrigin;
    private string damageOrigin;
    private string healBonusProfile;
    private string damageBonusProfile;

    public TextController textFly;

	public void PressUPBTN(){

		// Records that a button was used, which stops onChangeBoost from jumping straight to the
		// fight when coins run short.
		BoosterController.lockPass = true;

		// Cost of the next level is ceil(30 × 1.3^level), checked against coins not yet reserved
		// by any boost; for curTankLV 5, 30 × 3.713 = 111.4, rounded up to 112.
		float boostCost = Mathf.Ceil(GetCoinNeedToBoost(curTankLV));
        if (boostCost > GameSparksManager.Instance.applicationUser.coin - GameSparksManager.totalCoinCos) {
			coinUp_txt.text = "-"+boostCost.ToString ("N0");
			// Unaffordable: only the cost label changes; level, tally and shown balance stay as
			// they were.
			return;
		}

		if (CurrentBoostLV < GameSparksManager.Instance.configGame.MaximumBoostLV) {
			CurrentBoostLV++;
            curTankLV++;
			UPDOWN_BTN [1].interactable = true;

			GameSparksManager.Instance.boostLVTankNum++;

            curLV_txt.text = curTankLV.ToString();
            // Both terms share the same base value and differ by CurrentBoostLV levels, so the
            // gain is value × 0.1 per boosted level; HP 200 boosted twice shows +40.
            string hpGainText = string.Format(" <color=#80DF18>+{0}</color>", (GetAdditionValue(curTankLV, childTankTypeForThisPlayer.HP) - GetAdditionValue(curTankLV - CurrentBoostLV, childTankTypeForThisPlayer.HP)).ToString("N0"));
            string damageGainText = string.Format(" <color=#80DF18>+{0}</color>", (GetAdditionValue(curTankLV, childTankTypeForThisPlayer.bulletDamage) - GetAdditionValue(curTankLV - CurrentBoostLV, childTankTypeForThisPlayer.bulletDamage)).ToString("N0"));
            health_txt.text = healOrigin + hpGainText + healBonusProfile;
            dame_txt.text = damageOrigin + damageGainText + damageBonusProfile;

            // After the step, the up cost is for the new level and the down cost is for the level
            // just bought, which equals boostCost above.
            cosup_num = Mathf.Ceil(GetCoinNeedToBoost(curTankLV));
            cosdown_num = Mathf.Ceil(GetCoinNeedToBoost(curTankLV -1));

            coinUp_txt.text = "-" + cosup_num.ToString ("N0");
            coinDown_txt.text = cosdown_num.ToString ("N0");

            // Reserve the price of the level just bought; PressDownBTN releases the same amount
            // when that step is undone.
            GameSparksManager.totalCoinCos += (int)cosdown_num;


			// At the cap the cost label shows the localized max text and the up button is locked.
			if (CurrentBoostLV == GameSparksManager.Instance.configGame.MaximumBoostLV) {

				coinUp_txt.text = LocalizationText.GetText ("max");
				UPDOWN_BTN [0].interactable = false;
			}


		}

		// Shown balance is the real coin count less every reservation made on this screen.
		MainMenu.instand.boostCoin_txt.text = (GameSparksManager.Instance.applicationUser.coin -  GameSparksManager.totalCoinCos).ToString ("N0");

		// Refresh every boost row so each recolours its cost against the new balance.
		BoosterController.instant.OnChangeboost ();

	}

	/// <summary>
	/// Recolours the next-level cost against the unreserved balance and sets
	/// BoosterController.isLockTank; a row already at the boost cap is left unchanged.
	/// </summary>
	public void onChangeBoost(){
		if (CurrentBoostLV == GameSparksManager.Instance.configGame.MaximumBoostLV) {
			
		}
		else if (cosup_num > GameSparksManager.Instance.applicationUser.coin - GameSparksManager.totalCoinCos) {
			coinUp_txt.color = Color.red;
			BoosterController.isLockTank = true;

			// Starts the fight only when lockCount is 3 or more, nothing is reserved and no up or
			// down button has been pressed since the controller last cleared lockPass.
			if (BoosterController.lockCount >= 3 && GameSparksManager.totalCoinCos == 0 && !BoosterController.lockPass) {
				MainMenu.instand.gearUpController.PressFightBtn ();
			}
		}else {
			BoosterController.isLockTank = false;
			coinUp_txt.color = Color.white;
		}
	}

	public void PressDownBTN(){
		// Nothing to undo at zero boost levels, so the press is ignored.
		if (CurrentBoostLV > 0) {
			BoosterController.lockPass = true;

			CurrentBoostLV--;
            curTankLV--;
            Debug.Log(CurrentBoostLV);

			GameSparksManager.Instance.boostLVTankNum--;

            UPDOWN_BTN[0].interactable = true;

			curLV_txt.text = curTankLV.ToString();

            string hpGainText = string.Format(" <color=#80DF18>+{0}</color>", (GetAdditionValue(curTankLV, childTankTypeForThisPlayer.HP) - GetAdditionValue(curTankLV - CurrentBoostLV, childTankTypeForThisPlayer.HP)).ToString("N0"));
            string damageGainText = string.Format(" <color=#80DF18>+{0}</color>", (GetAdditionValue(curTankLV, childTankTypeForThisPlayer.bulletDamage) - GetAdditionValue(curTankLV - CurrentBoostLV, childTankTypeForThisPlayer.bulletDamage)).ToString("N0"));
            health_txt.text = healOrigin + hpGainText + healBonusProfile;
            dame_txt.text = damageOrigin + damageGainText + damageBonusProfile;

			// After the step back, cosup_num is the price of the level just removed and is
			// released from the tally below. Example: saved level 5 boosted once reserved 112;
			// stepping down gives curTankLV 5, cosup_num 112, and cosdown_num 0 because level 4
			// lies below the saved level.
			cosdown_num = Mathf.Ceil (GetCoinNeedToBoost (curTankLV-1));
			cosup_num = Mathf.Ceil (GetCoinNeedToBoost (curTankLV));


			coinDown_txt.text = cosdown_num.ToString ("N0");
			coinUp_txt.text = "-" + cosup_num.ToString ("N0");

            GameSparksManager.totalCoinCos -= (int)cosup_num;


            // A zero down cost means the tank is back at its saved level, so the gain suffix is
            // dropped and the down button locked.
            if (cosdown_num == 0)
            {

                health_txt.text = healOrigin + healBonusProfile;
                dame_txt.text = damageOrigin + damageBonusProfile;
                coinUp_txt.text = "-" + Mathf.Ceil(GetCoinNeedToBoost(curTankLV)).ToString ("N0");
                coinDown_txt.text = "0";
                UPDOWN_BTN[1].interactable = false;
            }




            MainMenu.instand.boostCoin_txt.text = (GameSparksManager.Instance.applicationUser.coin -  GameSparksManager.totalCoinCos).ToString ("N0");
			BoosterController.instant.OnChangeboost ();
		}
	}

	public void LoadTankInfo(MainTankType.ChildTankType tanktype){

		string strBullRel = LocalizationText.GetText ("bulletReload");
		string strDame = LocalizationText.GetText ("damage").ToUpper();
		string strFireRate = LocalizationText.GetText ("fireRate");
		string strHealth = LocalizationText.GetText ("hp");

		string strMax = LocalizationText.GetText ("max");

		this.childTankTypeForThisPlayer = tanktype;

		// Player-level bonuses come from per-level tables indexed by the user's level; the HP
		// bonus is shown at ten times its table value.
		this.healBonusProfile = string.Format(" <color=#1EC0D9>+{0}</color>", ApplicationUser.BonusHPForOneLevel[GameSparksManager.Instance.applicationUser.Level]*10);
		this.damageBonusProfile = string.Format(" <color=#1EC0D9>+{0}</color>", ApplicationUser.BonusDamageForOneLevel[GameSparksManager.Instance.applicationUser.Level]);

        curTankLV = childTankTypeForThisPlayer.Level;
        curLV_txt.text = curTankLV.ToString();


		bulletReloadNum = childTankTypeForThisPlayer.reloadBulletTime;
		bulletreload_txt.text = strBullRel +": "+ bulletReloadNum.ToString () + " s";

		// Base damage adds 10% of the raw value for each level above 1 and is truncated; damage 20
		// at level 3 gives 20 + 4 = 24. HP below uses the same rule.
		dameNum = childTankTypeForThisPlayer.bulletDamage;
        dameNum += (int)GetAdditionValue(curTankLV - 1, dameNum);

        damageOrigin = strDame + ": <color=#FCBC0B>" + dameNum.ToString() + "</color>";
        dame_txt.text = damageOrigin + damageBonusProfile;

		firerateNum = ShopManager.fireRate (childTankTypeForThisPlayer.maxBulletNum, childTankTypeForThisPlayer.bulletInterval, childTankTypeForThisPlayer.reloadBulletTime);
		firerate_txt.text = strFireRate +": "+ firerateNum.ToString ("F0") + " RPM";

		healthNum = childTankTypeForThisPlayer.HP;
        healthNum += (int)GetAdditionValue(curTankLV - 1, healthNum);

        healOrigin = strHealth + ": <color=#FCBC0B>" + healthNum + "</color>";
        health_txt.text = healOrigin + healBonusProfile;

        // A freshly loaded tank has no boost, so nothing can be returned yet and the down button
        // starts locked.
        coinDown_txt.text = "0";

		float boostCost = Mathf.Ceil(GetCoinNeedToBoost(curTankLV));
		cosup_num = boostCost;
		coinUp_txt.text = "-"+boostCost.ToString ("N0") ;

        tankName_txt.text = childTankTypeForThisPlayer.tankName;
		UPDOWN_BTN [1].interactable = false;
		UPDOWN_BTN [0].interactable = true;

		// Level 30 or more shows the max label in red and locks the up button regardless of coins.
		if (tanktype.Level >= 30) {
			
            UPDOWN_BTN[0].interactable = false;
            coinUp_txt.text = strMax;
            coinUp_txt.color = Color.red;
        } else {
            coinUp_txt.color = Color.white;
        }

		// Sets the lock flag and cost colour for the freshly loaded state.
		onChangeBoost ();
	}//LoadTankInfo

    /// <summary>
    /// Returns 10% of value per level, without rounding; value 200 at level 3 gives 60.
    /// </summary>
    public static float GetAdditionValue(float level, float value)
    {
        return value * 0.1f * level;
    }

	/// <summary>
	/// Price of buying the level after the given one: 30 × 1.3^level, or 0 for any level below the
	/// tank's saved Level, which callers use to detect that no boost remains.
	/// </summary>
	private float GetCoinNeedToBoost(float level){
        float result = 0;
        result = (float)Math.Pow(1.30f, level) * 300f / 10f;

        if (level - childTankTypeForThisPlayer.Level < 0)
        {
            result = 0;
        }

		return result; 

	}

	/// <summary>
	/// The reload restores the saved-level labels; the counters are zeroed afterwards, so the
	/// onChangeBoost call inside it still sees the old boost level.
	/// </summary>
	void OnDisable () {
		LoadTankInfo (childTankTypeForThisPlayer);
		CurrentBoostLV = 0;
		cosdown_num = 0;
		cosup_num = 0;
	}

}//class
