/*
 * Runs the box-opening screen. A box is picked and shown through one of the OpenBox overloads. The
 * reward string then arrives through ListGift, which parses it into reward slots. After that,
 * PressClose walks through the rewards one per press: it shows the first, reveals each queued one
 * in turn, then offers the claim button, and finally closes the screen. The static isAniRunning
 * flag, together with stepDone and isDone, controls which of these steps a press performs.
 * OnEnable mutes the music mixer and OnDisable restores it. OnDisable also resets every reward
 * slot for the next opening.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
namespace TankIO
{
	public class TreasureManager : MonoBehaviour
	{
		/// <summary>
		/// Display names indexed by box type; index 6, the last, is the box opened by OpenBoxFree.
		/// </summary>
		public static string[] originNameBoxArr = new string[]
		{
			"BRONZE BOX",
			"SILVER BOX",
			"GOLDEN BOX",
			"PLATINUM BOX",
			"EPIC BOX",
			"LEGENDARY BOX",
			"WODDEN BOX"
		};
		public static string[] nameBoxArr = new string[7];

		public static byte[] intBoxCardToOpen = new byte[]
		{
			10,
			10,
			10,
			10,
			10,
			10
		};

		/// <summary>
		/// Plain data for one parsed reward, handed to TreasureItem.SetItem; nameTreasure is not
		/// filled by the parser here.
		/// </summary>
		public class TreasureOneItem
		{
			public string nameTreasure;

			public Sprite spriteTreasure;

			public int typeTreasure;

			public int count;
		}

		public BoxController boxController;

		public BoxShopController boxShopController;

		public Text boxFreeText;

		public Image processBoxFreeInScene;

		public Text nameBoxTxt;

		public Text textInScene;

		public Image processInScene;

		public Text textCountInScene;

		public List<Sprite> spriteBasics;

		public List<TreasureItem> treasureItemList;

		public List<TreasureItem> ItemListTemp;

		public Transform[] treasureBoxList;

		public GameObject[] TreasureType_obj;

		public GameObject btnReward;

		public GameObject CloseBnt;

		private bool isDone;

		private string listGift;

		public GameObject board_box;

		/// <summary>
		/// Rewards not yet stepped past; set to the gift count on parse and decremented by each
		/// reveal press, so 0 allows closing.
		/// </summary>
		public int stepDone;

		public GameObject objTemp;

		public List<TreasureItem> ItemListTemp2;

		/// <summary>
		/// True while a reward animation plays; a press during this only speeds the animation up.
		/// </summary>
		public static bool isAniRunning;

		public List<Transform> mainBoxInGame;

		/// <summary>
		/// Starts each opening with an empty queue and no current item; close stays blocked until a
		/// new ListGift arrives and 2 seconds pass.
		/// </summary>
		private void OnEnable()
		{
			ItemListTemp.Clear();
			objTemp = null;
			isDone = false;
			if (!PlayerPrefs.HasKey("musicoff"))
			{
				// -80 dB on the exposed "Music" parameter mutes it while the box screen is open,
				// only when the "musicoff" key is absent.
				MainMenu.instand.masterMixer.SetFloat("Music", -80f);
			}
		}

		/// <summary>
		/// Assigning a value immediately parses it and starts the reveal, so set it only after a
		/// box has been shown.
		/// </summary>
		public string ListGift
		{
			get
			{
				return listGift;
			}
			set
			{
				listGift = value;
				OnChangeListGift();
			}
		}

		private void OnChangeListGift()
		{
			// Format is "type|count-type|count&...": only the part before the first '&' is read.
			// For example, "0|50-3|2" gives two rewards, type 0 ×50 and type 3 ×2, with stepDone =
			// 2.
			string[] sections = listGift.Split(new char[]
			{
				'&'
			});
			foreach (Transform item in mainBoxInGame)
			{
				// Only the first active main box gets "hasValue", which should be the one selected
				// by OpenBox(int).
				if (item.gameObject.activeSelf)
				{
					item.GetComponent<Animator>().SetBool("hasValue", true);
					break;
				}
			}
			string[] gifts = sections[0].Split(new char[]
			{
				'-'
			});
			List<TreasureOneItem> items = new List<TreasureOneItem>();
			foreach (string s in gifts)
			{
				string[] typeAndCount = s.Split(new char[]
				{
					'|'
				});
				TreasureOneItem treasureOneItem = new TreasureOneItem();
				treasureOneItem.typeTreasure = int.Parse(typeAndCount[0]);
				treasureOneItem.count = int.Parse(typeAndCount[1]);
				// The type number also indexes spriteBasics, so every type must have a sprite at
				// that index.
				treasureOneItem.spriteTreasure = spriteBasics[int.Parse(typeAndCount[0])];
				items.Add(treasureOneItem);
			}
			int i = 0;
			stepDone = gifts.Length;
			for (i = 0; i < stepDone; i++)
			{
				treasureItemList[i].SetItem(items[i]);
				// The first reward is shown at once and tracked as objTemp; later ones wait in
				// ItemListTemp in order.
				if (i == 0)
				{
					isAniRunning = true;
					Debug.Log("Add first item!!!");
					treasureItemList[i].gameObject.SetActive(true);
					objTemp = treasureItemList[i].gameObject;
					objTemp.transform.GetChild(0).GetComponent<CheckAniTreasu>().isconFirm = false;
					ItemListTemp2.Add(treasureItemList[i]);
				}
				else
				{
					ItemListTemp.Add(treasureItemList[i]);
				}
			}
			// Slots beyond the gift count are cleared so earlier rewards do not linger in them.
			for (int j = i; j < treasureItemList.Count; j++)
			{
				treasureItemList[j].SetItem(null);
			}
			StartCoroutine(IEIsDone());
		}

		private IEnumerator IEIsDone()
		{
			// Close is blocked for 2 seconds after the rewards arrive, so an early tap cannot skip
			// the screen.
			yield return new WaitForSeconds(2f);
			isDone = true;
		}

		private void OnDisable()
		{
			GameSparksManager.Instance.CheckEarnEffect();
			foreach (TreasureItem treasureSubItem in treasureItemList)
			{
				// Restores each slot's child animator and start position, so the next opening
				// begins from the same layout.
				treasureSubItem.transform.GetChild(0).GetComponent<Animator>().enabled = true;
				Vector2 anchoredPosition = treasureSubItem.GetComponent<RectTransform>().anchoredPosition;
				anchoredPosition.y = -447f;
				anchoredPosition.x = 9.489059E-05f;
				treasureSubItem.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
				treasureSubItem.transform.GetChild(0).GetComponent<CheckAniTreasu>().isconFirm = false;
				treasureSubItem.gameObject.SetActive(false);
			}
			btnReward.SetActive(false);
			CloseBnt.SetActive(true);
			isAniRunning = false;
			isDone = false;
			if (!PlayerPrefs.HasKey("musicoff"))
			{
				MainMenu.instand.masterMixer.SetFloat("Music", 0.02f);
			}
		}

		public void PressClose()
		{
			// Each press does one of three things: close once every reward is seen, speed up a
			// running animation, or advance one step. Example with two rewards: the first advance
			// gives stepDone 1 and reveals the second. The second gives stepDone 0, finds the
			// queue empty and shows the claim view. The third press closes.
			if (isDone && stepDone == 0)
			{
				CheckAniTreasu.instance.DisableImg();
				board_box.SetActive(false);
				boxController.gameObject.SetActive(false);
				base.gameObject.SetActive(false);
				ItemListTemp2.Clear();
				objTemp = null;
				isAniRunning = false;
			}
			else if (isAniRunning)
			{
				if (objTemp != null)
				{
					objTemp.transform.GetChild(0).GetComponent<Animator>().speed = 3f;
				}
			}
			else
			{
				isAniRunning = true;
				// The order matters: the close branch comes first, so the claim-view press leaves
				// isAniRunning true and still lets the next press close once isDone.
				stepDone--;
				if (objTemp != null)
				{
					objTemp.SetActive(false);
					Vector2 anchoredPosition = objTemp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
					anchoredPosition.y = -149.76f;
					objTemp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
				}
				// With nothing left in the queue, every revealed reward is shown together, and the
				// claim button replaces the close button.
				if (ItemListTemp.Count == 0)
				{
					foreach (TreasureItem treasureSubItem in ItemListTemp2)
					{
						treasureSubItem.transform.GetChild(0).GetComponent<CheckAniTreasu>().isconFirm = true;
						btnReward.SetActive(true);
						btnReward.transform.GetChild(0).GetComponent<Text>().text = LocalizationText.GetText("claim").Replace("#BRL", "\n");
						CloseBnt.SetActive(false);
						treasureSubItem.gameObject.SetActive(true);
						treasureSubItem.transform.GetChild(0).GetComponent<Animator>().enabled = true;
					}
					return;
				}
				// Only the first queued item moves to the shown list; break stops at once, so
				// Remove inside the loop never hits the next iteration.
				foreach (TreasureItem nextItem in ItemListTemp)
				{
					isAniRunning = true;
					nextItem.gameObject.SetActive(true);
					objTemp = nextItem.gameObject;
					ItemListTemp2.Add(nextItem);
					ItemListTemp.Remove(nextItem);
					objTemp.transform.GetChild(0).GetComponent<CheckAniTreasu>().isconFirm = true;
					break;
				}
			}
		}

		public void SetID(int id)
		{
			foreach (Transform box in treasureBoxList)
			{
				box.gameObject.SetActive(false);
			}
			// Hides every entry and then shows only treasureBoxList[id].
			treasureBoxList[id].gameObject.SetActive(true);
		}

		public void OpenBox(int index)
		{
			base.gameObject.SetActive(true);
			foreach (Transform item in mainBoxInGame)
			{
				item.gameObject.SetActive(false);
			}
			mainBoxInGame[index].gameObject.SetActive(true);
			// nameBoxArr must already hold text at this index, since it starts as seven nulls.
			nameBoxTxt.text = nameBoxArr[index];
		}

		public void OpenBox()
		{
			// Opening with cards needs at least 10; the box type comes from the user's stored
			// typeBoxCard.
			if (GameSparksManager.Instance.applicationUser.boxCard >= 10)
			{
				string boxName = originNameBoxArr[GameSparksManager.Instance.applicationUser.typeBoxCard];
				OpenBox(GameSparksManager.Instance.applicationUser.typeBoxCard);
				base.gameObject.SetActive(true);
				GameSparksManager.Instance.OpenBox(0);
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("Type", "Open With Chest Card");
				parameters.Add("Box Name", boxName);
				FabricTrackEvent.SendLogEventCustom("Open Box", parameters, false);
			}
		}

		public void OpenBoxFree()
		{
			// Allowed only after the stored free-box time is earlier than the current server time
			// in milliseconds.
			if (GameSparksManager.Instance.applicationUser.boxFreeTime < GameSparksManager.Instance.currentMilitime)
			{
				// The screen is hidden first, but OpenBox(6) below turns it on again.
				base.gameObject.SetActive(false);
				string boxName = originNameBoxArr[6];
				GameSparksManager.Instance.OpenBoxFree(2);
				// nameBoxArr.Length - 1 is 6, the same index OpenBox(6) writes, so the name ends
				// up the same.
				nameBoxTxt.text = nameBoxArr[nameBoxArr.Length - 1];
				OpenBox(6);
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("Type", "Open Free");
				parameters.Add("Box Name", boxName);
				FabricTrackEvent.SendLogEventCustom("Open Box", parameters, false);
			}
		}

		public void OpenBoxBattle(int IDBox)
		{
			base.gameObject.SetActive(true);
			// The name set here is replaced by OpenBox with nameBoxArr[IDBox].
			nameBoxTxt.text = nameBoxArr[nameBoxArr.Length - 1];
			OpenBox(IDBox);
		}

		public void OpenBoxGem(int IDBox, int Gem)
		{
			base.gameObject.SetActive(true);
			// Unlike the other openers, no main box is selected here; the request carries the box
			// id and the gem cost.
			GameSparksManager.Instance.OpenBoxGem(IDBox, Gem, 2);
		}
	}
}
