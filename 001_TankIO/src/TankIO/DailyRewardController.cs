using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class DailyRewardController : MonoBehaviour
    {
        public static DailyRewardController instance;

        // The box of each day of the login combo, as box ids (TreasureManager.originNameBoxArr);
        // the days after the last one get the last box.
        private static readonly int[] boxOfDay = new int[] { 6, 0, 0, 1, 1, 2, 3 };

        public GameObject dailyReward_pop;
        public Text day_txt;
        public Text nameBox_txt;
        public GameObject[] dayClaimed_objs;    // one per day of the combo: the mark of a day already claimed
        public GameObject[] dayToday_objs;      // one per day of the combo: the mark of today

        private int boxId;

        void Awake()
        {
            instance = this;
        }

        // comboDaily: the day of the login combo, from 1; the popup waits in the start's popup queue.
        public void CheckAndShowDailyReward(int comboDaily)
        {
            if (comboDaily < 1)
            {
                return;
            }
            int day = comboDaily;
            if (day > boxOfDay.Length)
            {
                day = boxOfDay.Length;
            }
            boxId = boxOfDay[day - 1];

            day_txt.text = LocalizationText.GetText("dailyRewardDay").Replace("#NUMBER", comboDaily.ToString());
            nameBox_txt.text = TreasureManager.nameBoxArr[boxId];
            for (int i = 0; i < dayClaimed_objs.Length; i++)
            {
                dayClaimed_objs[i].SetActive(i < day - 1);
            }
            for (int i = 0; i < dayToday_objs.Length; i++)
            {
                dayToday_objs[i].SetActive(i == day - 1);
            }
            PromotionController.instance.popupHaveToShowLst.Add(dailyReward_pop);
        }

        // The claim button: the day's box opens in the treasure panel.
        public void PressClaim()
        {
            dailyReward_pop.SetActive(false);
            GameSparksManager.Instance.OpenBoxDaily(boxId);
            PromotionController.instance.ShowNextPopupWhenStartGame(dailyReward_pop.tag);
        }
    }
}
