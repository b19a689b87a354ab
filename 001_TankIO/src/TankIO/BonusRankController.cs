using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class BonusRankController : MonoBehaviour
    {
        public Text titleWeekly_txt;
        public List<Transform> giftTransfs;     // one slot per kind of reward, in the order of the reward string
        public List<Text> giftTxts;             // the amount shown in each slot

        // The weekly rank reward. reward: the amounts "a|b|c...", one per slot, "0" for none
        // (as DailyChampionResultManager.SetReward); the popup waits in the start's popup queue.
        public void SetReward(int position, string reward)
        {
            PromotionController.instance.popupHaveToShowLst.Add(gameObject);
            string introText = LocalizationText.GetText("weeklyChampResIntro");
            if (position == 1)
            {
                titleWeekly_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>1ST </color>");
            }
            else if (position == 2)
            {
                titleWeekly_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>2ND </color>");
            }
            else if (position == 3)
            {
                titleWeekly_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>3RD</color>");
            }
            else
            {
                titleWeekly_txt.text = introText.Replace("#NUMBER", "<color=#FBBB0AFF>" + position + "TH</color>");
            }

            string[] listGift = reward.Split('|');
            Debug.Log(reward);
            for (int i = 0; i < giftTransfs.Count; i++)
            {
                if (i < listGift.Length && listGift[i] != "0")
                {
                    int gdVal;
                    int.TryParse(listGift[i], out gdVal);
                    giftTransfs[i].gameObject.SetActive(true);
                    giftTxts[i].text = gdVal.ToString("#,##0");
                }
                else
                {
                    giftTransfs[i].gameObject.SetActive(false);
                }
            }
        }

        public void PressOK()
        {
            gameObject.SetActive(false);
            PromotionController.instance.ShowNextPopupWhenStartGame(gameObject.tag);
        }
    }
}
