/*
 * Fills the box purchase dialog for one box index with the box name, reward ranges read from the
 * treasure manager's box controller, the gem price and the matching box model. It then wires the
 * buy button according to the player's gem balance at the moment SetItem runs.
 */
namespace TankIO
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class BoxShopController : MonoBehaviour
    {
        public Text nameBox_txt;
        public Text coinRec_txt;
        public Text EXPRec_txt;
        public Text skinCardRec_txt;
        public Text skillCardRec_txt;
        public Text prize_txt;
        public Transform[] transformListBox;
        public Button btnBuy;

        public void SetItem(int id, int gem)
        {
            gameObject.SetActive(true);

            nameBox_txt.text = TreasureManager.nameBoxArr[id];

            // Reward arrays store a min/max pair per box, so box id reads entries id*2 and id*2+1;
            // id 2 reads indices 4 and 5.
            byte minIndex = (byte)(id * 2);

            // When the pair's difference is zero the label shows "0"; otherwise it shows the range
            // with group separators, e.g. 1000 and 2500 give "1,000 - 2,500" under a culture that
            // groups with commas. The three labels below follow the same rule.
            coinRec_txt.text = MainMenu.instand.treasureManager.boxController.coinArr[minIndex]
                               - MainMenu.instand.treasureManager.boxController.coinArr[1 + minIndex] == 0
                               ? "0"
                               : MainMenu.instand.treasureManager.boxController.coinArr[minIndex].ToString("#,##0") + " - " +
                                 MainMenu.instand.treasureManager.boxController.coinArr[1 + minIndex].ToString("#,##0");

            EXPRec_txt.text = MainMenu.instand.treasureManager.boxController.EXPArr[minIndex]
                              - MainMenu.instand.treasureManager.boxController.EXPArr[1 + minIndex] == 0
                              ? "0"
                              : MainMenu.instand.treasureManager.boxController.EXPArr[minIndex].ToString("#,##0") + " - " +
                                MainMenu.instand.treasureManager.boxController.EXPArr[1 + minIndex].ToString("#,##0");

            skinCardRec_txt.text = MainMenu.instand.treasureManager.boxController.skinCardArr[minIndex]
                                   - MainMenu.instand.treasureManager.boxController.skinCardArr[1 + minIndex] == 0
                                   ? "0"
                                   : MainMenu.instand.treasureManager.boxController.skinCardArr[minIndex].ToString("#,##0") + " - " +
                                     MainMenu.instand.treasureManager.boxController.skinCardArr[1 + minIndex].ToString("#,##0");

            skillCardRec_txt.text = MainMenu.instand.treasureManager.boxController.skillCardArr[minIndex]
                                    - MainMenu.instand.treasureManager.boxController.skillCardArr[1 + minIndex] == 0
                                    ? "0"
                                    : MainMenu.instand.treasureManager.boxController.skillCardArr[minIndex].ToString("#,##0") + " - " +
                                      MainMenu.instand.treasureManager.boxController.skillCardArr[1 + minIndex].ToString("#,##0");

            prize_txt.text = gem.ToString();

            // Hides every box model before showing the one at id, so transformListBox must be
            // ordered by box id.
            foreach (var trans in transformListBox)
            {
                trans.gameObject.SetActive(false);
            }

            transformListBox[id].gameObject.SetActive(true);

            // Clears handlers left by an earlier SetItem call; without this, reopening the dialog
            // would stack several purchase actions on one click.
            btnBuy.onClick.RemoveAllListeners();
            // The balance is checked only here, so a gem change while the dialog stays open does
            // not re-route the button.
            if (GameSparksManager.Instance.applicationUser.gem < gem)
            {
                btnBuy.onClick.AddListener(delegate
                {
                    gameObject.SetActive(false);
                    PopupController.instance.ShowPopupNotEnoughGem();
                });
            }
            else
            {
                btnBuy.onClick.AddListener(delegate
                {
                    const string logEvent = "Buy Chest";
                    MainMenu.instand.treasureManager.gameObject.SetActive(true);
                    // Opens the treasure screen before requesting the gem purchase, then closes
                    // this dialog and logs the purchase using the name from originNameBoxArr
                    // rather than the displayed nameBoxArr.
                    GameSparksManager.Instance.OpenBoxGem(id, gem, 2);
                    gameObject.SetActive(false);
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        {"Box Name", TreasureManager.originNameBoxArr[id]}, {"Type","Open Box In Shop"}
                    };
                    FabricTrackEvent.SendLogEventCustom(logEvent, parameters, false);
                });
            }
        }
    }
}
