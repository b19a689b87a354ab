/*
 * Fills the daily champion result popup with a placement title, old and new rank, reward slots and
 * a share action, and queues it in PromotionController's popup list. SetReward must run before
 * PressOK, which reads the displayed new rank back from newRank_txt and stores it. Closing then
 * shows the main menu's loading panel, calls the daily award check, and asks PromotionController
 * for the next popup by this object's tag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class DailyChampionResultManager : MonoBehaviour
    {
        public Text titleDaily_txt;
        public Text oldRank_txt;
        public Text newRank_txt;
        public List<Transform> giftTransfs;
        public Button share_btn;

        public void SetReward(int position, string oldRank, string newRank, string reward)
        {
            LeaderboardProgress.instance.RunWhenDataLoaded();
            PromotionController.instance.popupHaveToShowLst.Add(gameObject);
            string introText = LocalizationText.GetText("dailyChampResIntro");
            // Positions 1 to 3 get their own suffixes, and any other value falls to "TH", so 4
            // gives "4TH" and 22 gives "22TH".
            if (position == 1)
            {
                titleDaily_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>1ST </color>");
            }
            else if (position == 2)
            {
                titleDaily_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>2ND </color>");
            }
            else if (position == 3)
            {
                titleDaily_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>3RD</color>");
            }
            else
            {
                titleDaily_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>" + position + "TH</color>");
            }
            // Orders the rank strings so that a larger value means a higher rank, from E5 as 1 up
            // to SS1 as 35.
            Dictionary<string, byte> pointLevel = new Dictionary<string, byte>()
        {
            { "E5", 1 },
            { "E4", 2 },
            { "E3", 3 },
            { "E2", 4 },
            { "E1", 5 },
            { "D5", 6 },
            { "D4", 7 },
            { "D3", 8 },
            { "D2", 9 },
            { "D1", 10 },
            { "C5", 11 },
            { "C4", 12 },
            { "C3", 13 },
            { "C2", 14 },
            { "C1", 15 },
            { "B5", 16 },
            { "B4", 17 },
            { "B3", 18 },
            { "B2", 19 },
            { "B1", 20 },
            { "A5", 21 },
            { "A4", 22 },
            { "A3", 23 },
            { "A2", 24 },
            { "A1", 25 },
            { "S5", 26 },
            { "S4", 27 },
            { "S3", 28 },
            { "S2", 29 },
            { "S1", 30 },
            { "SS5", 31 },
            { "SS4", 32 },
            { "SS3", 33 },
            { "SS2", 34 },
            { "SS1", 35 }
        };
            // Both ranks are upper-cased before lookup, and a rank missing from the table makes
            // the indexer throw KeyNotFoundException. Green means the rank went up, white means
            // unchanged, and red means it went down.
            if (pointLevel[newRank.ToUpper()] > pointLevel[oldRank.ToUpper()])
            {
                newRank_txt.color = Color.green;
            }
            else if (pointLevel[newRank.ToUpper()] == pointLevel[oldRank.ToUpper()])
            {
                newRank_txt.color = Color.white;
            }
            else
            {
                newRank_txt.color = Color.red;
            }

            oldRank_txt.text = oldRank;
            newRank_txt.text = newRank;
            // The reward is a pipe-separated list with one field per gift slot in order. Example:
            // "500|0|20" shows slot 0 with 500, hides slot 1 and shows slot 2 with 20. It must not
            // have more fields than giftTransfs has slots.
            string[] listGift = reward.Split('|');
            Debug.Log(reward);
            int i = 0;
            for (i = 0; i < listGift.Length; i++)
            {
                if (listGift[i] != "0")
                {
                    int gdVal;
                    // A field that does not parse leaves gdVal at 0, so that slot shows "0" while
                    // staying visible.
                    int.TryParse(listGift[i], out gdVal);
                    giftTransfs[i].gameObject.SetActive(true);
                    giftTransfs[i].GetChild(0).GetChild(0).GetComponent<Text>().text = gdVal.ToString("#,##0");
                }
                else
                {
                    giftTransfs[i].gameObject.SetActive(false);
                }
            }
            // i now equals the number of fields, so every slot past the last field is hidden.
            for (int j = i; j < giftTransfs.Count; j++)
            {
                giftTransfs[j].gameObject.SetActive(false);
            }
            // Clearing first keeps repeated SetReward calls from stacking duplicate share
            // handlers.
            share_btn.onClick.RemoveAllListeners();
            share_btn.onClick.AddListener(delegate
            {
                FabricTrackEvent.SendLogEventShare("Share daily champion", string.Empty);
            });
        }

        public void PressOK()
        {
            gameObject.SetActive(false);
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            GameSparksManager.Instance.CheckAwardDaily(2);
            // Saves the rank shown as new under the key "oldRank".
            PlayerPrefs.SetString("oldRank", newRank_txt.text);
            PromotionController.instance.ShowNextPopupWhenStartGame(gameObject.tag);
        }
    }
}
