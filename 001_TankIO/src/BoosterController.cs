/*
 * Coordinates the boost screen through static flags shared with the boost rows. On enable it
 * clears the coin reservation tally; after any boost change it refreshes every row.
 */
using UnityEngine;
using TankIO;

public class BoosterController : MonoBehaviour {
	
	public static BoosterController instant  = null ;
	public BoostItemSkill[] itemSkill;

	public static int lockCount;
	public static bool isLockTank;

	public static bool lockPass;

	public static int tankUnlockCount;
	// Use this for initialization
	void Start () {
		if (instant == null)
			instant = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnEnable(){

		GameSparksManager.totalCoinCos = 0;

		// With three skills and a tank unlock count of 1, the screen is skipped and the fight
		// starts; otherwise the tank row is shown and the skill rows are loaded.
		if (GameSparksManager.Instance.applicationUser.SkillUser.Count == 3 && tankUnlockCount == 1) {

			MainMenu.instand.gearUpController.PressFightBtn ();
		}else {
			MainMenu.instand.gearUpController.boostitemtank_cs.gameObject.SetActive (true);

			LoadSkillInfo ();
		}

	}//OnEnable

	void OnDisable(){

		lockCount = 0;
		tankUnlockCount = 0;
		lockPass = false;

		MainMenu.instand.gearUpController.settankcontroller.gameObject.SetActive (true);
	}//OnDisable

	public void LoadSkillInfo(){
		
		MainMenu.instand.boostCoin_txt.text = GameSparksManager.Instance.applicationUser.coin.ToString ("N0");

		if (MainMenu.skill1 > -1) {
			itemSkill [0].LoadInfo (MainMenu.skill1,0);
		}
		if (MainMenu.skill2 > -1) {
			itemSkill [1].LoadInfo (MainMenu.skill2,1);
		}
		if (MainMenu.skill3 > -1) {
			itemSkill [2].LoadInfo (MainMenu.skill3,2);
		}

	}//LoadSkillInfo

	/// <summary>
	/// Skill rows refresh before the tank row; itemSkill needs at least three entries.
	/// </summary>
	public void OnChangeboost(){
		itemSkill [0].onChangeBoost ();
		itemSkill [1].onChangeBoost ();
		itemSkill [2].onChangeBoost ();
		MainMenu.instand.gearUpController.boostitemtank_cs.onChangeBoost ();
	}
}//class
