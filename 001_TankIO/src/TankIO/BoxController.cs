/*
 * Fills the treasure box info popup for the player's current box type: reward ranges, four outcome
 * chances adjusted by VIP level, and the card count. The open button either opens the box or shows
 * a not-enough-cards prompt. Every value is recomputed each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
public class BoxController : MonoBehaviour
{
	public Text nameBox_txt;
	public Text coinRec_txt;
	public Text gemRec_txt;
	public Text EXPRec_txt;
	public Text skinCardRec_txt;
	public Text skillCardRec_txt;
	public Text boxCardCount_txt;

	public Button open_btn;

	public short[] coinArr;
	public short[] gemArr;
	public short[] EXPArr;
	public short[] skinCardArr;
	public short[] skillCardArr;

	public float[] probilityArr;

	public Transform[] boxProbilityArr;

	void OnEnable(){

		this.nameBox_txt.text = TreasureManager.nameBoxArr[GameSparksManager.Instance.applicationUser.typeBoxCard];

		// Reward arrays store a min and a max per box type at indices 2×type and 2×type+1, so box
		// type 1 reads indices 2 and 3; equal values show as a single number.
		byte boxLvl = (byte)(GameSparksManager.Instance.applicationUser.typeBoxCard * 2);

        this.coinRec_txt.text = (this.coinArr[boxLvl] - this.coinArr[1 + boxLvl]) == 0 ? this.coinArr[boxLvl].ToString("#,##0") : this.coinArr[boxLvl].ToString("#,##0") + " - " + this.coinArr[1 + boxLvl].ToString("#,##0");
        this.gemRec_txt.text = (this.gemArr[boxLvl] - this.gemArr[1 + boxLvl]) == 0 ? this.gemArr[boxLvl].ToString("#,##0") : this.gemArr[boxLvl].ToString("#,##0") + " - " + this.gemArr[1 + boxLvl].ToString("#,##0");
        this.EXPRec_txt.text = (this.EXPArr[boxLvl] - this.EXPArr[1 + boxLvl]) == 0 ? this.EXPArr[boxLvl].ToString("#,##0") : this.EXPArr[boxLvl].ToString("#,##0") + " - " + this.EXPArr[1 + boxLvl].ToString("#,##0");
        this.skinCardRec_txt.text = (this.skinCardArr[boxLvl] - this.skinCardArr[1 + boxLvl]) == 0 ? this.skinCardArr[boxLvl].ToString("#,##0") : this.skinCardArr[boxLvl].ToString("#,##0") + " - " + this.skinCardArr[1 + boxLvl].ToString("#,##0");
        this.skillCardRec_txt.text = (this.skillCardArr[boxLvl] - this.skillCardArr[1 + boxLvl]) == 0 ? this.skillCardArr[boxLvl].ToString("#,##0") : this.skillCardArr[boxLvl].ToString("#,##0") + " - " + this.skillCardArr[1 + boxLvl].ToString("#,##0");

		// The chance table holds four entries per box type, so the index doubles again to 4×type.
		boxLvl *= 2;

		float probability_1 = this.probilityArr [boxLvl];
		float probability_2 = this.probilityArr [boxLvl+1];
		float probability_3 = this.probilityArr [boxLvl+2];
		float probability_4 = this.probilityArr [boxLvl+3];

		float probability_1_2_3 = probability_1 + probability_2 + probability_3;

		byte vipLvl = GameSparksManager.Instance.applicationUser.vip;

		// If the first three chances sum above 98, the second and third grow by 5% per VIP level
		// and the first takes the rest, not below 0. Otherwise the first three shrink by 5% per
		// VIP level and the fourth takes the rest: [40,40,10,10] at VIP 2 becomes [36,36,9,19].
		if (probability_1_2_3 > 98) {

			probability_2 += Mathf.Round (probability_2 * vipLvl * 5 / 100);
			probability_3 += Mathf.Round (probability_3 * vipLvl * 5 / 100);

			probability_1 = 100 - (probability_2 + probability_3 + probability_4);
			if (probability_1 < 0) {
				probability_1 = 0;
			}

		} else {

			probability_1 -= Mathf.Round (probability_1 * vipLvl * 5 / 100);
			probability_2 -= Mathf.Round (probability_2 * vipLvl * 5 / 100);
			probability_3 -= Mathf.Round (probability_3 * vipLvl * 5 / 100);

			if (probability_1 < 0) {
				probability_1 = 0;
			}
			if (probability_2 < 0) {
				probability_2 = 0;
			}
			if (probability_3 < 0) {
				probability_3 = 0;
			}

			probability_4 = 100 - (probability_1 + probability_2 + probability_3);
		}

		// When a chance drops to 0, the next one absorbs the remainder so the four values still
		// total 100.
		if (probability_1 <= 0) {
			probability_2 = 100 - probability_4 - probability_3;
		}

		if (probability_2 <= 0) {
			probability_3 = 100 - probability_4 - probability_1 - probability_2;
		}

		// Tiles for zero chances stay hidden; tile order matches the four chances.
		foreach (Transform tsf in this.boxProbilityArr) {
			tsf.gameObject.SetActive (false);
		}

		if (probability_1 > 0) {
			this.boxProbilityArr [0].gameObject.SetActive (true);
			this.boxProbilityArr [0].GetComponentInChildren<Text> ().text = Mathf.Round (probability_1).ToString ("F0") + "%";
		}

		if (probability_2 > 0) {
			this.boxProbilityArr [1].gameObject.SetActive (true);
			this.boxProbilityArr [1].GetComponentInChildren<Text> ().text = Mathf.Round (probability_2).ToString ("F0") + "%";
		}

		if (probability_3 > 0) {
			this.boxProbilityArr [2].gameObject.SetActive (true);
			this.boxProbilityArr [2].GetComponentInChildren<Text> ().text = Mathf.Round (probability_3).ToString ("F0") + "%";
		}

		if (probability_4 > 0) {
			this.boxProbilityArr [3].gameObject.SetActive (true);
			this.boxProbilityArr [3].GetComponentInChildren<Text> ().text = Mathf.Round (probability_4).ToString ("F0") + "%";
		}

		this.boxCardCount_txt.text = GameSparksManager.Instance.applicationUser.boxCard + "/10";
        this.open_btn.interactable = true;
        int currentBoxCard = GameSparksManager.Instance.applicationUser.boxCard;
        // Listeners are cleared first so repeated enables do not stack handlers. The card count is
        // captured at enable time, and the popup closes before either branch runs.
        open_btn.onClick.RemoveAllListeners();
        open_btn.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            // Ten cards are needed to open a box.
            if (currentBoxCard < 10)
            {
                PopupController.instance.ShowConfirmNotHaveEnoughTreasureCard();
            }
            else
            {
                MainMenu.instand.treasureManager.OpenBox();
                print("open_btn");
            }
        });

        
	
	}
}
}
