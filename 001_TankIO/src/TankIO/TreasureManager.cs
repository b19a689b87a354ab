using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
namespace TankIO
{
	public class TreasureManager : MonoBehaviour
	{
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

		public int stepDone;

		public GameObject objTemp;

		public List<TreasureItem> ItemListTemp2;

		public static bool isAniRunning;

		public List<Transform> mainBoxInGame;

		private void OnEnable()
		{
			ItemListTemp.Clear();
			objTemp = null;
			isDone = false;
			if (!PlayerPrefs.HasKey("musicoff"))
			{
				MainMenu.instand.masterMixer.SetFloat("Music", -80f);
			}
		}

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
			string[] array = listGift.Split(new char[]
			{
				'&'
			});
			foreach (Transform item in mainBoxInGame)
			{
				if (item.gameObject.activeSelf)
				{
					item.GetComponent<Animator>().SetBool("hasValue", true);
					break;
				}
			}
			string[] array2 = array[0].Split(new char[]
			{
				'-'
			});
			List<TreasureOneItem> list = new List<TreasureOneItem>();
			string[] array3 = array2;
			foreach (string s in array3)
			{
				string[] array4 = s.Split(new char[]
				{
					'|'
				});
				TreasureOneItem treasureOneItem = new TreasureOneItem();
				treasureOneItem.typeTreasure = int.Parse(array4[0]);
				treasureOneItem.count = int.Parse(array4[1]);
				treasureOneItem.spriteTreasure = spriteBasics[int.Parse(array4[0])];
				list.Add(treasureOneItem);
			}
			int num = 0;
			stepDone = array2.Length;
			for (num = 0; num < stepDone; num++)
			{
				treasureItemList[num].SetItem(list[num]);
				if (num == 0)
				{
					isAniRunning = true;
					Debug.Log("Add first item!!!");
					treasureItemList[num].gameObject.SetActive(true);
					objTemp = treasureItemList[num].gameObject;
					objTemp.transform.GetChild(0).GetComponent<CheckAniTreasu>().isconFirm = false;
					ItemListTemp2.Add(treasureItemList[num]);
				}
				else
				{
					ItemListTemp.Add(treasureItemList[num]);
				}
			}
			for (int j = num; j < treasureItemList.Count; j++)
			{
				treasureItemList[j].SetItem(null);
			}
			StartCoroutine(IEIsDone());
		}

		private IEnumerator IEIsDone()
		{
			yield return new WaitForSeconds(2f);
			isDone = true;
		}

		private void OnDisable()
		{
			GameSparksManager.Instance.CheckEarnEffect();
			foreach (TreasureItem treasureSubItem in treasureItemList)
			{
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
				stepDone--;
				if (objTemp != null)
				{
					objTemp.SetActive(false);
					Vector2 anchoredPosition = objTemp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition;
					anchoredPosition.y = -149.76f;
					objTemp.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = anchoredPosition;
				}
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
				foreach (TreasureItem treasureSubItem2 in ItemListTemp)
				{
					isAniRunning = true;
					treasureSubItem2.gameObject.SetActive(true);
					objTemp = treasureSubItem2.gameObject;
					ItemListTemp2.Add(treasureSubItem2);
					ItemListTemp.Remove(treasureSubItem2);
					objTemp.transform.GetChild(0).GetComponent<CheckAniTreasu>().isconFirm = true;
					break;
				}
			}
		}

		public void SetID(int id)
		{
			Transform[] array = treasureBoxList;
			foreach (Transform transform in array)
			{
				transform.gameObject.SetActive(false);
			}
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
			nameBoxTxt.text = nameBoxArr[index];
		}

		public void OpenBox()
		{
			if (GameSparksManager.Instance.applicationUser.boxCard >= 10)
			{
				string text = originNameBoxArr[GameSparksManager.Instance.applicationUser.typeBoxCard];
				OpenBox(GameSparksManager.Instance.applicationUser.typeBoxCard);
				base.gameObject.SetActive(true);
				GameSparksManager.Instance.OpenBox(0);
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("Type", "Open With Chest Card");
				dictionary.Add("Box Name", text);
				FabricTrackEvent.SendLogEventCustom("Open Box", dictionary, false);
			}
		}

		public void OpenBoxFree()
		{
			if (GameSparksManager.Instance.applicationUser.boxFreeTime < GameSparksManager.Instance.currentMilitime)
			{
				base.gameObject.SetActive(false);
				string text = originNameBoxArr[6];
				GameSparksManager.Instance.OpenBoxFree(2);
				nameBoxTxt.text = nameBoxArr[nameBoxArr.Length - 1];
				OpenBox(6);
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("Type", "Open Free");
				dictionary.Add("Box Name", text);
				FabricTrackEvent.SendLogEventCustom("Open Box", dictionary, false);
			}
		}

		public void OpenBoxBattle(int IDBox)
		{
			base.gameObject.SetActive(true);
			nameBoxTxt.text = nameBoxArr[nameBoxArr.Length - 1];
			OpenBox(IDBox);
		}

		public void OpenBoxGem(int IDBox, int Gem)
		{
			base.gameObject.SetActive(true);
			GameSparksManager.Instance.OpenBoxGem(IDBox, Gem, 2);
		}
	}
}
