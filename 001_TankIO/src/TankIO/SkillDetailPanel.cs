/*
 * Fills a skill detail popup in two modes. PressUpgradeFromListSkill shows an owned Skill with its
 * current stats, the gain to the next level, and an upgrade button set up from the user's card and
 * coin counts. PressWatchUnlockSkill shows a locked skill's level-1 values from the game config
 * and a card-count unlock button. Stat fields use sentinels: a next value of -2 marks the top
 * level, a current value of -1 marks a stat the skill lacks, and a coinUpgrade of -2 means no
 * further upgrade. Both modes read the shared GameSparksManager config and user state.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO;

namespace TankIO {
public class SkillDetailPanel : MonoBehaviour {
	public Transform watchUnlockSkill;
	public Transform upgradeSkill;
	public Button unlockSkillBtn;
	public Text unlockNameTextUpgrade;
	public Image processImageWatching;
	public Text unlockTextContent;
	public Transform popupNotEnoughtSkillCard;
	public UnlockSkinController unlockSkinController;
	public Skill item;

	public Image avatarSkill;
	public Text nameSkill;
	public Text lvSkill;
	public Text describeSkill;
	public Text reloadTimeSkill;
	public Text activationTimeSkill;
	public Text damageSkill;
	public Text speedSkill;
	public Text radiusSkill;
	/// <summary>
	/// Value color for stat numbers; the same RGB is used as the enabled upgrade button background.
	/// </summary>
	public static Color32 color = new Color32(30,192,217,255);
	public Color[] colorTypeSkill;
	public Button upgradeBtn;
	public Text processTxt;
	public Image processImg;
	public Text textCardNeed;
	public Transform upgradeTransf;
	public Text textCoinNeed;
	public Image backgroundOfButton;

	public Animator[] anim;
	public Image colorLevelImg;
	public Text typeSkillTxt;
	// Occur when user press POPUP item in SkillPanel
	public void PressUpgradeFromListSkill(Skill item)
	{
		//item is exist or not
		upgradeSkill.gameObject.SetActive (true);
		watchUnlockSkill.gameObject.SetActive (false);
		// With a null item the method stops here, so only the two section toggles change and the
		// panel itself is not activated.
		if (item == null) 
		{
			return;
		}
	
		// Stored so that PressUpgrade can later read this skill's id and coin cost.
		this.item = item;
		// The skill's type, cast to int, indexes the per-type color table, and the same color
		// tints both the level image and the type label.
		colorLevelImg.color = GameSparksManager.Instance.configGame.colorForAnyTypeSkills[(int)GameSparksManager.Instance.configGame.skillInfomations[item.IDSkill].typeSkill];
		typeSkillTxt.color = GameSparksManager.Instance.configGame.colorForAnyTypeSkills[(int)GameSparksManager.Instance.configGame.skillInfomations[item.IDSkill].typeSkill];
		string typeName = GameSparksManager.Instance.configGame.skillInfomations[item.IDSkill].typeSkill.ToString();
		// The lower-cased enum name serves as the localization key, and the translated text is
		// shown upper-cased.
		typeName = LocalizationText.GetText(typeName.ToLower());
		typeSkillTxt.text = typeName.ToUpper();
		avatarSkill.sprite = GameSparksManager.Instance.configGame.skillInfomations[item.IDSkill].skillImageActive;
		nameSkill.text = GameSparksManager.Instance.configGame.skillInfomations[item.IDSkill].skillName.ToUpper();
		describeSkill.text = GameSparksManager.Instance.configGame.skillInfomations[item.IDSkill].skillDescribe;
		lvSkill.text = item.LevelSkill.ToString();

		gameObject.SetActive (true);
		MainMenu.instand.SetFBAnalyticsLog("PRESS BTN", "Press Skill" + GameSparksManager.Instance.configGame.skillInfomations[item.IDSkill].skillName, null);
	
		string temp_ReloadTime = LocalizationText.GetText("reloadTime");
		string temp_ActivationTime = LocalizationText.GetText("activationTime");
		string temp_Damage = LocalizationText.GetText("damage");
		string temp_Speed = LocalizationText.GetText("speed");
		string temp_Radius = LocalizationText.GetText("radius");

		//reloadTimeSkill
		if (item.nextReloadtime != -2)
		{

			// A next reload time other than -2 means another level exists. The bracket shows next
			// minus current with no sign added, so 5.00 going to 4.50 shows (-0.50).
			reloadTimeSkill.text = temp_ReloadTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentReloadtime.ToString("F2") + "sec </color>" + 
				" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(" + ((item.nextReloadtime - item.currentReloadtime).ToString("F2")) +")</color>";
		}
		else
		{
			// -2 marks the top level, so only the current value and (MAX) are shown.
			reloadTimeSkill.text = temp_ReloadTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentReloadtime.ToString("F2") + "sec </color>" + 
				" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(MAX)</color>";
		}

		//activationTimeSkill
		if (item.nextActivationtime != -2)
		{
			// -1 marks a skill with no activation time, which is shown as N / A even when a next
			// level exists.
			if (item.currentActivationtime != -1)
			{
				activationTimeSkill.text = temp_ActivationTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentActivationtime.ToString("F2") + "sec </color>" + 
					" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(+" + ((item.nextActivationtime - item.currentActivationtime).ToString("F2")) +")</color>";
			}
			else
			{
				activationTimeSkill.text = temp_ActivationTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
			}
		}
		else
		{
			if (item.currentActivationtime == -1)
			{
				activationTimeSkill.text = temp_ActivationTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
			}
			else
			{
				activationTimeSkill.text = temp_ActivationTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentActivationtime.ToString("F2") + "sec </color>" + 
					" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(MAX)</color>";
			}
		}

		//damageSkill
		if (item.nextDamage != -2)
		{
			if (item.currentDamage != -1)
			{
				// When current and next damage are equal, the value is shown alone without a
				// (+0.00) bracket.
				if (item.currentDamage == item.nextDamage)
				{
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentDamage + "</color>"; 
				}
				else
				{
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentDamage + "</color>" + 
						" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(+" + ((item.nextDamage - item.currentDamage).ToString("F2")) +")</color>";
				}
			}
			else
			{
				damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
				// Skills 1 and 2 have no numeric damage, so a fixed description replaces the N / A
				// set just above; other ids keep N / A.
				switch (item.IDSkill)
				{
				case 1:
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">1 on 1, depend on bullet</color>"; 
					break;
				case 2:
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">30HP on area</color>"; 
					break;
					
				default:
					break;
				}
			}
			
		}
		else
		{
			if (item.currentDamage == -1)
			{
				damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
				switch (item.IDSkill)
				{
				case 1:
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">1 on 1, depend on bullet</color>"; 
					break;
				case 2:
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">30HP on area</color>"; 
					break;
					
				default:
					break;
				}
			}
			else
			{
				//max damage
				if (item.currentDamage == item.nextDamage)
				{
					// At the top level, a next damage equal to the current one shows the value
					// alone; otherwise (MAX) is appended.
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentDamage + "</color>"; 
				}
				else
				{
					damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" +  item.currentDamage + "</color>" + 
						" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(MAX)</color>";
				}
			}
		}
		
		//speedSkill
		if (item.nextSpeed != -2)
		{
			if (item.currentSpeed != -1)
			{
				if (item.currentSpeed == item.nextSpeed)
				{
					speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + item.currentSpeed.ToString("F2") + "</color>";  
				}
				else
				{
					speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + item.currentSpeed.ToString("F2") + "</color>" + 
						" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(+" + ((item.nextSpeed - item.currentSpeed).ToString("F2")) +")</color>";
				}
				
			}
			else
			{
				speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
				
			}
		}
		else
		{
			if (item.currentSpeed == -1)
			{
				speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
			}
			else
			{
				//max speed
				if (item.currentSpeed == item.nextSpeed)
				{
					speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + item.currentSpeed.ToString("F2") + "</color>";  
				}
				else
				{
					speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + item.currentSpeed.ToString("F2") + "</color>" + 
						" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(MAX)</color>";
				}
			}
		}
		
		
		//radiusSkill
		if (item.nextRadius != -2)
		{
			if (item.currentRadius != -1)
			{
				// Unlike damage and speed, radius always shows a bracket when another level
				// exists, even if the gain is 0.00.
				radiusSkill.text = temp_Radius + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + item.currentRadius.ToString("F2") + "</color>" + 
					" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(+" + ((item.nextRadius - item.currentRadius).ToString("F2")) +")</color>";
			}
			else
			{
				radiusSkill.text = temp_Radius + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
			}
		}
		else
		{
			if (item.currentRadius == -1)
			{
				radiusSkill.text = temp_Radius + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>"; 
			}
			else
			{
				//max radius
				radiusSkill.text = temp_Radius + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + item.currentRadius.ToString("F2") + "</color>" + 
					" <color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">(MAX)</color>";
			}
		}
		
		//upgradeSkill
		if (item.coinUpgrade == -2)
		{
			// A coinUpgrade of -2 means the skill is fully upgraded, so the button and the upgrade
			// section are hidden.
			upgradeBtn.gameObject.SetActive (false);
			upgradeSkill.gameObject.SetActive (false);
		}
		else
		{
			upgradeBtn.gameObject.SetActive (true);
			upgradeSkill.gameObject.SetActive (true);
			// With enough skill cards the bar is full and green, and the button shows the coin
			// cost, for example 12500 formatted as 12,500.
			if (GameSparksManager.Instance.applicationUser.skillCard >= item.skillCardUpgrade)
			{
				upgradeBtn.interactable = true;
				// Listeners are cleared before new ones are added so that opening the panel again
				// does not stack handlers from earlier skills.
				upgradeBtn.onClick.RemoveAllListeners();
				processTxt.text = GameSparksManager.Instance.applicationUser.skillCard + "/" + item.skillCardUpgrade;
				processImg.fillAmount = 1;
				processImg.color = Color.green;
				backgroundOfButton.color = new Color32(30, 192, 217, 255);
				textCoinNeed.gameObject.SetActive(true);
				textCoinNeed.text = item.coinUpgrade.ToString("#,##0");
				textCardNeed.gameObject.SetActive(false);
				upgradeTransf.gameObject.SetActive(true);
				// With enough coins, a click shows the loading panel and requests the upgrade from
				// GameSparksManager; otherwise it opens the not-enough-coin popup with this skill
				// and its cost.
				if (item.coinUpgrade <= GameSparksManager.Instance.applicationUser.coin)
				{
					textCoinNeed.color = Color.white;
					upgradeBtn.onClick.RemoveAllListeners();
					upgradeBtn.onClick.AddListener(() => {

						MainMenu.instand.panelLoading.gameObject.SetActive(true);
						GameSparksManager.Instance.UpgradeSkillVer2(item, 2);
					});
				}
				else
				{
					textCoinNeed.color = Color.red;
					upgradeBtn.onClick.RemoveAllListeners();
					upgradeBtn.onClick.AddListener(() => {

						PopupController.instance.ShowConfirmNotEnoughCoinWhenUpgradeSkillPopup(item, item.coinUpgrade);
						Debug.Log ("Khi thiếu tiền thêm ngay vào đây!");
					});
				}
			}
			else
			{
				upgradeBtn.interactable = false;
				processTxt.text = "<color=red>" + GameSparksManager.Instance.applicationUser.skillCard + "</color>" + "/" + item.skillCardUpgrade;
				// Cast to float so the fill is a fraction: 3 cards of 5 gives 0.6, and the text
				// then says 2 more are needed by replacing #NUMBER in the localized string.
				processImg.fillAmount = (float)GameSparksManager.Instance.applicationUser.skillCard / item.skillCardUpgrade;
				processImg.color = Color.yellow;
				backgroundOfButton.color = new Color32(136, 136, 136, 255);
				textCardNeed.gameObject.SetActive(true);
				string temp = LocalizationText.GetText("needMoreCardToUpgrade");
				int missingCards = item.skillCardUpgrade - GameSparksManager.Instance.applicationUser.skillCard;
				textCardNeed.text = temp.Replace("#NUMBER", missingCards.ToString());
				textCoinNeed.gameObject.SetActive(false);
				// The coin cost section stays hidden while cards are lacking.
				upgradeTransf.gameObject.SetActive(false);
			}
		}
	}

	// Occur when user press LOCK item in SkillPanel
	public void PressWatchUnlockSkill(int IDSkill)
	{
		string temp_ReloadTime = LocalizationText.GetText("reloadTime");
		string temp_ActivationTime = LocalizationText.GetText("activationTime");
		string temp_Damage = LocalizationText.GetText("damage");
		string temp_Speed = LocalizationText.GetText("speed");
		string temp_Radius = LocalizationText.GetText("radius");

		// Clears the stored Skill, since a locked skill has none to show.
		item = null;
		gameObject.SetActive (true);
		upgradeSkill.gameObject.SetActive (false);
		watchUnlockSkill.gameObject.SetActive (true);
		SkillInfomation skill = GameSparksManager.Instance.configGame.skillInfomations[IDSkill];
		avatarSkill.sprite = skill.skillImageActive;
		nameSkill.text = skill.skillName.ToUpper();
		describeSkill.text = skill.skillDescribe.ToUpper();
		colorLevelImg.color = GameSparksManager.Instance.configGame.colorForAnyTypeSkills[(int)skill.typeSkill];
		typeSkillTxt.color = GameSparksManager.Instance.configGame.colorForAnyTypeSkills[(int)skill.typeSkill];
		string typeName = skill.typeSkill.ToString();
		typeName = LocalizationText.GetText(typeName.ToLower());
		typeSkillTxt.text = typeName.ToUpper();
		// Locked skills are previewed at level 1, so each stat below reads index 1 of its config
		// array, and a value of -1 there shows N / A.
		lvSkill.text = "1";
		//----------
		//reloadTimeSkill
		if (skill.skillReloadtime [1] != -1) 
		{
			reloadTimeSkill.text = temp_ReloadTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + skill.skillReloadtime[1].ToString("F2") + "sec </color>";
		}
		else
		{
			reloadTimeSkill.text = temp_ReloadTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>";
		}
		//----------
		//activationTimeSkill
		if (skill.skillActivationtime [1] != -1) 
		{
			activationTimeSkill.text = temp_ActivationTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + skill.skillActivationtime[1].ToString("F2") + "sec </color>";
		}
		else
		{
			activationTimeSkill.text = temp_ActivationTime + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>";
		}
		
		
		
		//----------
		//damageSkill
		if (skill.skillDamage [1] != -1) 
		{
			damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + skill.skillDamage[1].ToString() + "</color>";
		}
		else
		{
			damageSkill.text = temp_Damage + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>";
		}
		
		//speedSkill
		if (skill.skillSpeed [1] != -1) 
		{
			speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + skill.skillSpeed[1].ToString("F2") + "</color>";  
			
		}
		else
		{
			speedSkill.text = temp_Speed + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>";  
			
		}
		//radiusSkill
		if (skill.skillRadius [1] != -1) 
		{
			radiusSkill.text = temp_Radius + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">" + skill.skillRadius[1].ToString("F2") + "</color>";  
			
		}
		else
		{
			radiusSkill.text = temp_Radius + ": <color=#" + ColorUtility.ToHtmlStringRGB(color) + ">N / A</color>";  
			
		}
		
		
		//----------
		unlockNameTextUpgrade.text = GameSparksManager.Instance.applicationUser.skillCard + "/" + skill.skillCardCount;
		// The fill is the fraction of required cards owned; for example, 4 of 10 gives 0.4.
		processImageWatching.fillAmount = (float)GameSparksManager.Instance.applicationUser.skillCard / skill.skillCardCount;
		// When cards are short, the button is disabled and the text names how many are missing;
		// otherwise the button becomes the unlock button.
		if (GameSparksManager.Instance.applicationUser.skillCard < GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillCardCount)
		{
			string temp = LocalizationText.GetText("needMoreCardToUnlock");
			int missingCards = GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillCardCount - GameSparksManager.Instance.applicationUser.skillCard;
			unlockTextContent.text = temp.Replace("#NUMBER", missingCards.ToString());
			unlockSkillBtn.interactable = false;
		}
		else
		{
			unlockTextContent.text = LocalizationText.GetText("unlock");
			unlockSkillBtn.interactable = true;
			unlockSkillBtn.onClick.RemoveAllListeners();
			unlockSkillBtn.onClick.AddListener (() => { 

				// The handler captures this IDSkill and its config entry and hands both to
				// UnlockSkinController.
				unlockSkinController.SetUnlockSkill (IDSkill, skill);
		
			});
		}

	}

	// Occur when user press upgrade btn
	public void PressUpgrade()
	{
		// This reads the stored item, so it depends on PressUpgradeFromListSkill having set it.
		// When coins are short it returns early, with no animation and no request.
		if (GameSparksManager.Instance.applicationUser.coin < item.coinUpgrade)
		{
			Debug.Log("GameSparksManager.Instance.applicationUser.coin < item.coinUpgrade");
			return;
		} 
		// The level-up animation plays and the loading panel appears before the upgrade request is
		// sent.
		anim[0].SetTrigger("lvUp");
		MainMenu.instand.panelLoading.SetActive(true);
		GameSparksManager.Instance.UpgradeSkill(item.IDSkill);
		// The analytics label uses the displayed name text and the level that item holds at this
		// moment.
		MainMenu.instand.SetFBAnalyticsLog("PRESS BTN", "Update skill by Coin" + nameSkill.text + "To LV:" + item.LevelSkill, null);
	}

	/// <summary>
	/// Integer division gives one unit per full 5 plus one: 0 to 4 gives 1, and 12 gives 3.
	/// </summary>
	private int CosGem(int min)
	{
		return      (min / 5) + 1;
	}
}
}
