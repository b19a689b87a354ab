/*
 * Drives one tile in the skill list. Assigning Item switches the tile between owned and locked
 * modes and rewires the button that opens SkillDetailPanel in the matching mode. Update then
 * redraws the level, the card progress bar and the upgrade arrow every frame. It reads from the
 * current Skill, or, when none is set, from the config card count for IDSkill. ConverToKString is
 * a static helper that abbreviates numbers in thousands.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO;

namespace TankIO {
public class SkillItem : MonoBehaviour {
	private Skill item;

    /// <summary>
    /// Config index of the skill this tile shows; it drives the locked view when no Skill is
    /// assigned.
    /// </summary>
    public int IDSkill;

    public Image avatar;
	
    public Text LV;

	public Text textCardNeedUpgrade;
	public Text textMaxedUpgrade;
	public Image processUpgrade;

    public Button lockItemBtn;
	public Button UpgradeBtn;

	public Image processSkillImg;
	public Text processSkillTxt;

	public Image imgColorType;
	private static Color32 colorYellow = new Color32(251,187,10,255);
	private static Color32 colorGreen = new Color32(128,223,23,255);
	public GameObject arrowUpgrade;
	public GameObject lockIconSkill;
	/// <summary>
	/// Setting Item calls SetItem right away, so the tile's buttons follow each assignment; null
	/// means the skill is locked.
	/// </summary>
	public Skill Item {
		get { return item; }
		set {
			item = value;
			SetItem ();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		avatar.sprite = GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillImageActive;
		lockItemBtn.image.sprite = GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillImageActive;
		// The lock button shows the skill's own image drawn with the config's grey material.
		lockItemBtn.image.material = GameSparksManager.Instance.configGame.GreyTexture;
		arrowUpgrade.SetActive(false);
		lockIconSkill.GetComponent<Animator>().enabled = false;
	}

	// set item for lock/unlock buttons
	void SetItem()
	{
		if (item != null)
		{
			imgColorType.color = GameSparksManager.Instance.configGame.colorForAnyTypeSkills[(int)GameSparksManager.Instance.configGame.skillInfomations[Item.IDSkill].typeSkill];
			//item is EXIST
			lockItemBtn.gameObject.SetActive(false);

			// The handler reads the item field at click time, so it sees the Skill assigned most
			// recently.
			UpgradeBtn.onClick.RemoveAllListeners();
			UpgradeBtn.onClick.AddListener(()=> {
				
				MainMenu.instand.skillDetailPanel.PressUpgradeFromListSkill(item);
			});
			
		}
		else 
		{
			//item is NOT exist
			lockItemBtn.gameObject.SetActive(true);
			
			lockItemBtn.onClick.RemoveAllListeners();
			lockItemBtn.onClick.AddListener (()=>{
				
				// The locked handler passes IDSkill, which the detail panel uses to look up
				// level-1 stats.
				MainMenu.instand.skillDetailPanel.PressWatchUnlockSkill(IDSkill);
				
			}
			                                 );
		}
	}

	// Update skill item and colors in popupItem
	void Update () 
	{
		if (Item != null)
		{
			LV.text = item.LevelSkill.ToString();
			// A coinUpgrade of -2 marks the top level: the max label appears and the bar is
			// emptied.
			if (item.coinUpgrade == -2)
			{
				textMaxedUpgrade.gameObject.SetActive(true);
				textMaxedUpgrade.text = LocalizationText.GetText("max");
				arrowUpgrade.SetActive(false);
				processUpgrade.fillAmount = 0;
				textCardNeedUpgrade.gameObject.SetActive(false);
			}
			else
			{
				textMaxedUpgrade.gameObject.SetActive(false);
				arrowUpgrade.SetActive(true);
				textCardNeedUpgrade.gameObject.SetActive(true);
				if (Item.skillCardUpgrade <= GameSparksManager.Instance.applicationUser.skillCard)
				{
					processUpgrade.fillAmount = 1;
					processUpgrade.color = colorGreen;
					textCardNeedUpgrade.text = GameSparksManager.Instance.applicationUser.skillCard + "/" + Item.skillCardUpgrade;
					//coin > upgrade
					if (Item.coinUpgrade < GameSparksManager.Instance.applicationUser.coin)
					{
						// The arrow appears only when coins are strictly above the cost; equal
						// coins leave it hidden.
						arrowUpgrade.SetActive(true);
					}
					else
					{
						arrowUpgrade.SetActive(false);
					}
				}
				else
				{
					processUpgrade.color = colorYellow;
					// The bar fills partially, for example 3 of 5 cards gives 0.6, with the owned
					// count shown in red.
					processUpgrade.fillAmount = (float)GameSparksManager.Instance.applicationUser.skillCard / Item.skillCardUpgrade;
					textCardNeedUpgrade.text = "<color=red>" + GameSparksManager.Instance.applicationUser.skillCard + "</color>" + "/" + Item.skillCardUpgrade;
					arrowUpgrade.SetActive(false);
				}
			}
		}
		else 
		{
			// set color and infomation of skill LOCK in popupItem
			processSkillImg.fillAmount = (float)GameSparksManager.Instance.applicationUser.skillCard / GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillCardCount;
			// For a locked skill, reaching the unlock card count turns the bar green, shows the
			// arrow and starts the lock icon's animator.
			if (GameSparksManager.Instance.applicationUser.skillCard < GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillCardCount) 
			{
				processSkillImg.color = colorYellow;
				processSkillTxt.text = "<color=red>" + GameSparksManager.Instance.applicationUser.skillCard + "</color>" + "/" + GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillCardCount;
				arrowUpgrade.SetActive(false);
				lockIconSkill.GetComponent<Animator>().enabled = false;
			}
			else
			{
				processSkillImg.color = colorGreen;
				processSkillTxt.text = GameSparksManager.Instance.applicationUser.skillCard + "/" + GameSparksManager.Instance.configGame.skillInfomations[IDSkill].skillCardCount;
				arrowUpgrade.SetActive(true);
				lockIconSkill.GetComponent<Animator>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Values above 999 are shortened to thousands plus one truncated digit of hundreds: 1250 gives
	/// 1K2, 1050 gives 1K, and 999 stays 999.
	/// </summary>
	public static string ConverToKString(int inputNum)
	{
		if (inputNum > 999)
		{
			int thousands = inputNum / 1000;
			int hundreds = inputNum - thousands * 1000;
			hundreds = hundreds / 100;
			string hundredsText = hundreds.ToString();
			// A zero hundreds digit is dropped, so 2000 gives 2K rather than 2K0.
			if (hundreds <= 0 )
			{
				hundredsText = string.Empty;
			}
			return thousands.ToString() + "K" + hundredsText;
		}
		return inputNum.ToString();
	}
}
}
