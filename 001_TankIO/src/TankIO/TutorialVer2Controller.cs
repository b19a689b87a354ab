/*
 * Drives the lobby tutorial overlay, picking one scripted step from the saved tutorial counter
 * each time the object is enabled. Each step turns on a guide control and wires its click handler,
 * and most handlers chain the next control, so the player moves through a fixed sequence of taps.
 * The steps are the first solo match, trying a tank and going home to fight, opening battle box 2,
 * and upgrading a tank. The later steps call GameSparksManager.ChangeTutorial, so the next enable
 * starts at the next step. Update closes the treasure screen on a tap once its reward button is
 * gone.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

namespace TankIO
{
	public class TutorialVer2Controller : MonoBehaviour {

		//step 0
		public Button soloBtn;

		//step1
		public Transform tabMenuLeftTrans;

		//step 3
		public Transform tabTankRightTrans;
		public Button[] tapBtnOptions;
		public Image[] tapImgOptions;
		public Button fightBtn;
		public Button btnReward;


		public Button upgradeBtn;
		public Button upgradeOkBtn;

		public Text popupTryTankTitle;
		public Text popupTryTankContent;

		public Button transfromTreasureGoldBtn;
		public Button unlockBoxBtn;
		public Button openNowBtn;

		void OnEnable()
		{
			// Counter values at or past tutorialCount hide the overlay. Values from 0 to 3 open
			// the matching step, and other values below the count do nothing.
			if (GameSparksManager.Instance .applicationUser.tutorial < GameSparksManager.Instance.tutorialCount) {

				if (GameSparksManager.Instance.applicationUser.tutorial == 0)
					OpenStep0 ();
				else if (GameSparksManager.Instance.applicationUser.tutorial == 1)
					OpenStep1 ();
				else if (GameSparksManager.Instance.applicationUser.tutorial == 2) {
					OpenStep2 ();
				} else if (GameSparksManager.Instance.applicationUser.tutorial == 3) {
					OpenStep3 ();
				}
			} else {
				gameObject.SetActive (false);
			}
		}


		//step 1

		public void ClickTryTank()
		{
			popupTryTankTitle.text = LocalizationText.GetText("tryThisTank");
			// The #NAME placeholder in the localized text is replaced with a rich-text coloured
			// tank name.
			popupTryTankContent.text = LocalizationText.GetText("tryTankConfirm").Replace("#NAME","<color=#FF7A00>SKULL KING</color>");
		}

		public Transform imgChiMenu;
		void OpenStep0()
		{
			soloBtn.gameObject.SetActive (true);
			GameSparksManager.Instance.skinUsing = GameSparksManager.Instance.configGame.mainTankTypes [0].childTankTypes [0].tankSkins[0];
			GameSparksManager.Instance.configGame.mainTankTypes [0].childTankTypes [0].Level = 15;

			PlayerPrefs.SetInt ("sk1", 0);
			PlayerPrefs.SetInt ("sk2", 1);
			PlayerPrefs.SetInt ("sk3", 2);
			// Clearing the listeners first keeps repeat enables from stacking more than one room
			// creation.
			soloBtn.onClick.RemoveAllListeners ();
			soloBtn.onClick.AddListener (delegate {
				MainMenu.instand.CreateTutorialRoom();
				gameObject.SetActive(false);
			});
		}

		void OpenStep1()
		{
			tabMenuLeftTrans.gameObject.SetActive (true);
		}

		public void PressOptions(int id)
		{
			// Shows every tab button and then hides only the pressed one. Only its image is shown,
			// with all four colour channels set to zero so it is fully transparent.
			foreach (Button btn in tapBtnOptions) {
				btn.gameObject.SetActive (true);
			}
			tapBtnOptions [id].gameObject.SetActive (false);

			foreach (Image img in tapImgOptions) {
				img.gameObject.SetActive (false);
			}
			tapImgOptions [id].gameObject.SetActive (true);
			tapImgOptions [id].color =new  Color32 (0, 0, 0, 0);

		}

		public void PressYesTry()
		{
			// Turns on tab button 2 and makes it and its first child fully white, so the next tab
			// becomes usable after the trial.
			tapBtnOptions [2].enabled = true;
			tapBtnOptions [2].image.color = Color.white;
			tapBtnOptions [2].transform.GetChild (0).GetComponent<Image> ().color = Color.white;

			MainMenu.instand.tankInfoManager.ChildTankType.isMine = true;
			MainMenu.instand.tankInfoManager.ChildTankType.tankSkins[0].isMine = true;
			MainMenu.instand.tankInfoManager.ChildTankType.tryCount++;
			// Assigning the property to itself runs its setter again with the changed ownership
			// flags.
			MainMenu.instand.tankInfoManager.ChildTankType = MainMenu.instand.tankInfoManager.ChildTankType;
			MainMenu.instand.tankInfoManager.TankSkin = MainMenu.instand.tankInfoManager.ChildTankType.tankSkins[0];

			GameSparksManager.Instance.skinUsing = MainMenu.instand.tankInfoManager.ChildTankType.tankSkins[0];

			// Charges tryPricing against the coin balance with no balance check, then raises the
			// trial tank to level 30 before the user info is reloaded.
			GameSparksManager.Instance.applicationUser.coin -= MainMenu.instand.tankInfoManager.ChildTankType.tryPricing;

			MainMenu.instand.tankInfoManager.ChildTankType.Level = 30;
			MainMenu.instand.LoadInfomationUser2 ();		
		}

		public void PressHomeTab()
		{
			// Hides tab 1 by setting its alpha to zero, then sets up two steps: the solo button
			// opens gear-up and shows the fight button, and fight creates the tutorial room.
			tapBtnOptions [1].image.color = new Color (1, 1, 1, 0);
			tapBtnOptions[1].transform.GetChild(0).GetComponent<Image>().color = new Color (1, 1, 1, 0);
			soloBtn.gameObject.SetActive (true);
			soloBtn.onClick.RemoveAllListeners ();
			soloBtn.onClick.AddListener (delegate {
				MainMenu.instand.gearUpController.gameObject.SetActive(true);
				fightBtn.gameObject.SetActive (true);
				soloBtn.gameObject.SetActive (false);
				fightBtn.onClick.RemoveAllListeners ();
				fightBtn.onClick.AddListener (delegate {
					MainMenu.instand.CreateTutorialRoom();
					gameObject.SetActive(false);
				});
			});
		}

		void OpenStep2()
		{
			// Forcing slot 2 to box ID 2 makes sure the search below finds a match. It stops at
			// the first slot with ID 2, which may be earlier than slot 2.
			GameSparksManager.Instance.applicationUser.boxBattle [2].IDBox = 2;
			List<GameObject> boxBattle = TreasureBoxBattleController.instance.GetListBattleBox ();
			// The shown GameObjects are assumed to share indexes with applicationUser.boxBattle.
			for(int i =0; i<GameSparksManager.Instance.applicationUser.boxBattle.Length; i++){
				if (GameSparksManager.Instance.applicationUser.boxBattle [i].IDBox == 2) {
					Vector3 v = boxBattle [i].transform.position;
					// z is zeroed so the guide button sits on the UI plane over the box.
					v.z = 0f;
					transfromTreasureGoldBtn.transform.position = v;
					transfromTreasureGoldBtn.gameObject.SetActive (true);
					var timeNeedForUpgrade = TreasureBoxBattleController.instance.timeUpgradeBattleBox[2];
					var freeStr = LocalizationText.GetText ("free");
					transfromTreasureGoldBtn.onClick.RemoveAllListeners ();
					transfromTreasureGoldBtn.onClick.AddListener (delegate {
						TreasureBoxBattleController.instance.boxBattleController.gameObject.SetActive (true);
						TreasureBoxBattleController.instance.boxBattleController.ShowPopupUnlockBattleBox (i, 2, timeNeedForUpgrade);
						transfromTreasureGoldBtn.gameObject.SetActive (false);

						// A timeNextOpen other than -1 means the countdown is already running, so
						// the popup goes straight to the free open-now button. Otherwise the
						// unlock button starts the countdown first.
						if (GameSparksManager.Instance.applicationUser.boxBattle [i].timeNextOpen != -1) {
							unlockBoxBtn.gameObject.SetActive (false);
							GameSparksManager.Instance.StartReduceTimeBoxBattle (i, 2);
							TreasureBoxBattleController.instance.SetTimeRunningTimeForBattleBox (i);
							TreasureBoxBattleController.instance.CreateBoxBattleInfo ();
							TreasureBoxBattleController.instance.boxBattleController.ShowPopupWaitingTimeBattleBox (2, i, 1);

							unlockBoxBtn.gameObject.SetActive (false);
							openNowBtn.gameObject.SetActive (true);
							openNowBtn.transform.GetChild (1).GetComponent<Text> ().text = freeStr.ToString ();
							openNowBtn.onClick.RemoveAllListeners ();
							openNowBtn.onClick.AddListener (delegate {
								TreasureBoxBattleController.instance.boxBattleController.gameObject.SetActive (false);
								// The overlay's own Image is made transparent while the box opens.
								// PressClame restores its alpha.
								var overlay = GetComponent<Image>();
								var color = overlay.color;
								color.a = 0;
								overlay.color = color;
								MainMenu.instand.treasureManager.OpenBoxBattle (2);
								GameSparksManager.Instance.OpenBoxBattle (i, 0, 2);
								openNowBtn.gameObject.SetActive (false);
								GameSparksManager.Instance.ChangeTutorial();
							});
						} else {
							unlockBoxBtn.gameObject.SetActive (true);
							unlockBoxBtn.transform.GetChild (1).GetComponent<Text> ().text = LocalizationText.GetText ("unlock") + "\n" + timeNeedForUpgrade;
							unlockBoxBtn.onClick.RemoveAllListeners ();
							unlockBoxBtn.onClick.AddListener (delegate {
								// The countdown end is set to the current server milliseconds plus
								// 28125000.
								GameSparksManager.Instance.applicationUser.boxBattle [i].timeNextOpen =28125000 + GameSparksManager.Instance.currentMilitime;
								GameSparksManager.Instance.StartReduceTimeBoxBattle (i, 2);
								TreasureBoxBattleController.instance.SetTimeRunningTimeForBattleBox (i);
								TreasureBoxBattleController.instance.CreateBoxBattleInfo ();
								TreasureBoxBattleController.instance.boxBattleController.ShowPopupWaitingTimeBattleBox (2, i, 1);

								unlockBoxBtn.gameObject.SetActive (false);
								openNowBtn.gameObject.SetActive (true);
								openNowBtn.transform.GetChild (1).GetComponent<Text> ().text = freeStr.ToString ();
								openNowBtn.onClick.RemoveAllListeners ();
								openNowBtn.onClick.AddListener (delegate {
									TreasureBoxBattleController.instance.boxBattleController.gameObject.SetActive (false);
									var overlay = GetComponent<Image>();
									var color = overlay.color;
									color.a = 0;
									overlay.color = color;
									MainMenu.instand.treasureManager.OpenBoxBattle (2);
									GameSparksManager.Instance.OpenBoxBattle (i, 0, 2);
									GameSparksManager.Instance.ChangeTutorial();
								});
							});
						}
					});
					// The break keeps the loop variable i, which the handlers capture, fixed at
					// the matched slot index.
					break;
				}
			}
		}

		public void PressClame()
		{
			// Restores the overlay backdrop to alpha 183 after the box reward, then moves on to
			// the upgrade step.
			Image img = GetComponent<Image> ();
			Color32 color = img.color;
			color.a = 183;
			img.color = color;
			OpenStep3 ();
		}


		void OpenStep3()
		{
			tabMenuLeftTrans.gameObject.SetActive (true);
			// Chain of clicks: tab 1 shows the upgrade button, upgrade opens the confirm popup,
			// and OK upgrades and advances the tutorial. Tab 2 then grants box cards with
			// ChangeBoxCard(10, 2) and closes the overlay.
			tapBtnOptions [1].onClick.AddListener(delegate{
				tabTankRightTrans.gameObject.SetActive(false);
				upgradeBtn.gameObject.SetActive(true);
				upgradeBtn.onClick.AddListener(delegate{
					MainMenu.instand.tankInfoManager.popupConfirmUpgradeTank.gameObject.SetActive(true);
					upgradeBtn.gameObject.SetActive(false);
					upgradeOkBtn.gameObject.SetActive(true);
					upgradeOkBtn.onClick.RemoveAllListeners();
					upgradeOkBtn.onClick.AddListener(delegate{
						GameSparksManager.Instance.UpgradeTank(MainMenu.instand.tankInfoManager.ChildTankType , 2);
						GameSparksManager.Instance.ChangeTutorial();
						imgChiMenu.gameObject.SetActive (true);
						upgradeOkBtn.gameObject.SetActive(false);
						tapBtnOptions [2].enabled = true;
						tapBtnOptions [2].image.color = Color.white;
						tapBtnOptions [2].transform.GetChild (0).GetComponent<Image> ().color = Color.white;
						tapBtnOptions[2].onClick.AddListener(delegate{
							tabMenuLeftTrans.gameObject.SetActive(false);
							GameSparksManager.Instance.ChangeBoxCard(10 ,2);
							gameObject.SetActive(false);
						});
					});
				});
			});
		}

		void Update()
		{
			// While the treasure screen is open, the open-now guide stays hidden and the guide
			// reward button follows the screen's own reward button. Once that is gone, any Fire1
			// press closes the screen.
			if (MainMenu.instand.treasureManager.gameObject.activeSelf) {
					openNowBtn.gameObject.SetActive (false);
					if (!MainMenu.instand.treasureManager.btnReward.activeSelf) {
						btnReward.gameObject.SetActive (false);
						if (Input.GetButtonDown("Fire1"))
							MainMenu.instand.treasureManager.PressClose();
					}
					else
						btnReward.gameObject.SetActive (true);
			}
		}
	}
}
