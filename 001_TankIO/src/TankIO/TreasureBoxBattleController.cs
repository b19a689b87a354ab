using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    // The menu's three battle-box slots (applicationUser.boxBattle): each shows its box and its
    // state (locked, unlocking with the time left, ready), and a tap opens the battle-box popup.
    public class TreasureBoxBattleController : MonoBehaviour
    {
        public static TreasureBoxBattleController instance;

        // How long each box (by box id, as TreasureManager.originNameBoxArr) takes to unlock, "hh:mm:ss".
        public string[] timeUpgradeBattleBox = new string[]
        {
            "00:15:00",
            "01:00:00",
            "03:00:00",
            "08:00:00",
            "12:00:00",
            "24:00:00",
            "00:05:00"
        };
        public BoxBattleController boxBattleController;

        // The slots, in the order of applicationUser.boxBattle.
        public Button[] boxBtns = new Button[3];
        public Image[] boxImgs = new Image[3];
        public Text[] boxStateTxts = new Text[3];
        // The picture of each box, by box id.
        public Sprite[] boxSprites = new Sprite[7];

        // The box whose unlock the popup follows: its time left, "hh:mm:ss", and whether it is over.
        public bool isRunOutTime;
        public string timeLeftStr;

        // Opening a box with gems costs one gem per started 10 minutes left.
        private const int secondsForOneGem = 600;

        private int runningIndex = -1;

        void Awake()
        {
            instance = this;
            for (int i = 0; i < boxBtns.Length; i++)
            {
                int index = i;
                boxBtns[i].onClick.AddListener(delegate
                {
                    PressBox(index);
                });
            }
        }

        void Update()
        {
            if (!GameSparksManager.Instance.connected)
            {
                return;
            }
            UpdateRunningTime();
            CreateBoxBattleInfo();
        }

        public List<GameObject> GetListBattleBox()
        {
            List<GameObject> boxes = new List<GameObject>();
            foreach (Button boxBtn in boxBtns)
            {
                boxes.Add(boxBtn.gameObject);
            }
            return boxes;
        }

        // Shows each slot as applicationUser.boxBattle holds it.
        public void CreateBoxBattleInfo()
        {
            BoxBattleItem[] boxBattle = GameSparksManager.Instance.applicationUser.boxBattle;
            for (int i = 0; i < boxBtns.Length; i++)
            {
                BoxBattleItem box = boxBattle[i];
                if (box.IDBox < 0)
                {
                    boxBtns[i].interactable = false;
                    boxImgs[i].gameObject.SetActive(false);
                    boxStateTxts[i].text = string.Empty;
                    continue;
                }
                boxBtns[i].interactable = true;
                boxImgs[i].gameObject.SetActive(true);
                boxImgs[i].sprite = boxSprites[box.IDBox];
                if (box.timeNextOpen == -1)
                {
                    boxStateTxts[i].text = timeUpgradeBattleBox[box.IDBox];
                }
                else if (box.timeNextOpen > GameSparksManager.Instance.currentMilitime)
                {
                    boxStateTxts[i].text = FormatTime(box.timeNextOpen - GameSparksManager.Instance.currentMilitime);
                }
                else
                {
                    boxStateTxts[i].text = LocalizationText.GetText("open");
                }
            }
        }

        // The popup has closed: the slots show the server's answer once it is in.
        public void ShowBoxBattleInfoWithDelay()
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(IEShowBoxBattleInfo());
            }
        }

        private IEnumerator IEShowBoxBattleInfo()
        {
            yield return new WaitForSeconds(0.5f);
            CreateBoxBattleInfo();
        }

        // The popup now follows the unlock of the box in this slot.
        public void SetTimeRunningTimeForBattleBox(int index)
        {
            runningIndex = index;
            UpdateRunningTime();
        }

        private void UpdateRunningTime()
        {
            if (runningIndex < 0)
            {
                return;
            }
            BoxBattleItem box = GameSparksManager.Instance.applicationUser.boxBattle[runningIndex];
            if (box.IDBox < 0)
            {
                // Opened: nothing left to follow.
                runningIndex = -1;
                isRunOutTime = false;
                timeLeftStr = string.Empty;
                return;
            }
            if (box.timeNextOpen == -1)
            {
                // The server has not started the unlock yet: the whole unlock time is left.
                isRunOutTime = false;
                timeLeftStr = timeUpgradeBattleBox[box.IDBox];
                return;
            }
            long timeLeft = box.timeNextOpen - GameSparksManager.Instance.currentMilitime;
            isRunOutTime = timeLeft <= 0;
            timeLeftStr = FormatTime(Math.Max(timeLeft, 0));
        }

        // timeLeft: "hh:mm:ss".
        public int GetGemNeedForUpgrade(string timeLeft)
        {
            string[] parts = timeLeft.Split(':');
            int seconds = int.Parse(parts[0]) * 3600 + int.Parse(parts[1]) * 60 + int.Parse(parts[2]);
            return (seconds + secondsForOneGem - 1) / secondsForOneGem;
        }

        private void PressBox(int index)
        {
            BoxBattleItem box = GameSparksManager.Instance.applicationUser.boxBattle[index];
            if (box.IDBox < 0)
            {
                return;
            }
            boxBattleController.gameObject.SetActive(true);
            if (box.timeNextOpen == -1)
            {
                if (IsAnotherBoxUnlocking(index))
                {
                    boxBattleController.ShowPopupWaitingAnotherBattle(box.IDBox, index, GetGemNeedForUpgrade(timeUpgradeBattleBox[box.IDBox]));
                }
                else
                {
                    boxBattleController.ShowPopupUnlockBattleBox(index, box.IDBox, timeUpgradeBattleBox[box.IDBox]);
                }
            }
            else if (box.timeNextOpen > GameSparksManager.Instance.currentMilitime)
            {
                SetTimeRunningTimeForBattleBox(index);
                boxBattleController.ShowPopupWaitingTimeBattleBox(box.IDBox, index, GetGemNeedForUpgrade(timeLeftStr));
            }
            else
            {
                boxBattleController.ShowPopupOpenBattleBox(index, box.IDBox);
            }
        }

        // Only one box unlocks at a time.
        private bool IsAnotherBoxUnlocking(int index)
        {
            BoxBattleItem[] boxBattle = GameSparksManager.Instance.applicationUser.boxBattle;
            for (int i = 0; i < boxBattle.Length; i++)
            {
                if (i != index && boxBattle[i].IDBox >= 0 && boxBattle[i].timeNextOpen > GameSparksManager.Instance.currentMilitime)
                {
                    return true;
                }
            }
            return false;
        }

        private string FormatTime(long milliseconds)
        {
            TimeSpan t = TimeSpan.FromMilliseconds(milliseconds);
            return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }
    }
}
