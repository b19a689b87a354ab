/*
 * One reusable confirmation panel serves several flows: buying a tank, unlocking a skin with
 * cards, trying a tank, plain info, and a not-enough-coins notice. Each entry method shows the
 * panel, sets title and content, shows either the yes/no pair or the single OK button, and rebinds
 * that button's handlers so only the current flow's action runs. Confirm actions forward to
 * GameSparksManager and close the panel; the buy and try flows also send an analytics event.
 */
namespace TankIO
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class BuyOrPurchaseTankPanel : MonoBehaviour
    {
        public Text titleTxt;
        public Text contentTxt;
        public Button OKbtn;
        public Button yesBtn;
        public Button noBtn;

        public void PressBuyTank(MainTankType.ChildTankType childTankType, string title, string content)
        {
            gameObject.SetActive(true);
            titleTxt.text = title;
            contentTxt.text = content;

            yesBtn.gameObject.SetActive(true);
            // Listeners are cleared before adding because every flow reuses the same buttons;
            // otherwise a yes click could also fire an earlier flow's action.
            yesBtn.onClick.RemoveAllListeners();
            yesBtn.onClick.AddListener(delegate
            {
                // The delegate captures the childTankType passed to this call, and the request is
                // sent before the panel closes and the event is logged.
                GameSparksManager.Instance.BuyTank(childTankType, 2);
                gameObject.SetActive(false);
                const string logEvent = "Buy Tank";
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    {"Tank Name", childTankType.tankName},
                };
                FabricTrackEvent.SendLogEventCustom(logEvent, parameters, false);
            });

            noBtn.gameObject.SetActive(true);
            noBtn.onClick.RemoveAllListeners();
            noBtn.onClick.AddListener(delegate { gameObject.SetActive(false); });
            OKbtn.gameObject.SetActive(false);
        }

        public void PressUnlockSkin(MainTankType.ChildTankType.TankSkin tankSkin, string title, string content)
        {
            gameObject.SetActive(true);
            titleTxt.text = title;
            contentTxt.text = content;

            yesBtn.gameObject.SetActive(true);
            yesBtn.onClick.RemoveAllListeners();
            yesBtn.onClick.AddListener(delegate
            {
                // Unlocking a skin sends no analytics event, unlike the buy and try flows.
                GameSparksManager.Instance.OpenSkinByCard(tankSkin, 2);
                gameObject.SetActive(false);
            });

            noBtn.gameObject.SetActive(true);
            noBtn.onClick.RemoveAllListeners();
            noBtn.onClick.AddListener(delegate { gameObject.SetActive(false); });
            OKbtn.gameObject.SetActive(false);
        }

        public void PressTryTank(MainTankType.ChildTankType childTankType, string title, string content)
        {
            gameObject.SetActive(true);
            titleTxt.text = title;
            contentTxt.text = content;


            yesBtn.gameObject.SetActive(true);
            yesBtn.onClick.RemoveAllListeners();
            yesBtn.onClick.AddListener(delegate
            {
                GameSparksManager.Instance.TryTank(childTankType, 2);
                gameObject.SetActive(false);
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    {"Tank Name", childTankType.tankName},
                };
                FabricTrackEvent.SendLogEventCustom("Try Tank", parameters, false);
            });

            noBtn.gameObject.SetActive(true);
            noBtn.onClick.RemoveAllListeners();
            noBtn.onClick.AddListener(delegate { gameObject.SetActive(false); });
            // Only this flow resets the yes and no captions to localized text; the other methods
            // keep whatever caption the buttons already carry.
            yesBtn.transform.GetChild(0).GetComponent<Text>().text = LocalizationText.GetText("yes");
            noBtn.transform.GetChild(0).GetComponent<Text>().text = LocalizationText.GetText("no");
            OKbtn.gameObject.SetActive(false);
        }

        public void PopupInfo(string title, string content)
        {
            gameObject.SetActive(true);
            titleTxt.text = title;
            contentTxt.text = content;

            // Info mode shows only OK, whose handler just closes the panel.
            yesBtn.gameObject.SetActive(false);
            noBtn.gameObject.SetActive(false);
            OKbtn.gameObject.SetActive(true);
            OKbtn.onClick.RemoveAllListeners();
            OKbtn.onClick.AddListener(delegate { gameObject.SetActive(false); });
        }

        public void PressNotEnoughtCoin(string title, string content, string buttonStr)
        {
            gameObject.SetActive(true);
            titleTxt.text = title;
            contentTxt.text = content;

            yesBtn.gameObject.SetActive(false);
            noBtn.gameObject.SetActive(false);
            OKbtn.gameObject.SetActive(true);
            OKbtn.onClick.RemoveAllListeners();
            // OK here calls PressAddCoin, closes the tank info screen, calls PressOptions(3) and
            // then closes this panel.
            OKbtn.onClick.AddListener(delegate
            {
                MainMenu.instand.PressAddCoin();
                MainMenu.instand.tankInfoManager.gameObject.SetActive(false);
                MainMenu.instand.PressOptions(3);
                gameObject.SetActive(false);
            });
        }
    }
}
