/*
 * Drives the leaderboard screen, switching between a daily and a weekly ranking that share one set
 * of row widgets, one "my rank" row and three prize slots. Assigning LeaderboardsToday or
 * LeaderboardsThisWeek stores the list and redraws at once: it numbers the rows, fills or blanks
 * each slot, shows the player's own entry and sets the prize tier texts. SelectLeaderboard, run
 * from OnEnable and by the tab buttons, sets the tab's texts and button states, then either
 * redraws from the stored list or asks GameSparksManager for data. Update rewrites the reset
 * countdown every frame from GameSparksManager's millisecond timestamps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class LeaderboardManager : MonoBehaviour
    {
        /// <summary>
        /// Selects which tab SelectLeaderboard opens on enable and which reset time Update counts
        /// down to.
        /// </summary>
        public bool isLeaderboardToday = false;
        /// <summary>
        /// Prize texts for the three reward tiers of the daily board, copied into
        /// rewardItemControllers 0, 1 and 2 in that order.
        /// </summary>
        public string rewardToday3, rewardToday8, rewardToday20;
        public string rewardWeek3, rewardWeek8, rewardWeek20;
        /// <summary>
        /// The player's weekly rank passed to SetMine; -1 makes SetMine show a random rank instead.
        /// </summary>
        public int IDInRankWeek;
        public long ScoreWeek;
        public List<RewardItemController> rewardItemControllers;

        /// <summary>
        /// One row widget per visible position, shared by both tabs. It must hold at least 20 items
        /// for the daily list and at least as many as the weekly list, or indexing throws.
        /// </summary>
        public List<LeaderboardItem> LeaderboardItems;
        public LeaderboardItem leaderboardIsMine;
        public UserItem myTodayItem;
        public List<Button> leadButton;
        public Text endtimeLeaderboard;
        public Text todayTitle_txt;
        public Text thisWeekTitle_txt;
        public Text contentLeaderboard_txt;
        public Transform processToday;


        /// <summary>
        /// Opens another player's profile, showing the loading panel while GameSparksManager
        /// fetches it with mode 2.
        /// </summary>
        public void PressInfomationUser(UserItem item)
        {
            if (MainMenu.instand.otherProfileController.Item != null)
            {
                // The cached profile's UID is compared with the tapped UID plus a "UserID: "
                // prefix. On a match the existing item is assigned back to itself and no request
                // is sent.
                if ("UserID: " + item.UID != MainMenu.instand.otherProfileController.Item.UID)
                {
                    MainMenu.instand.panelLoading.SetActive(true);
                    GameSparksManager.Instance.GetInfomationUser(item, 2);
                }
                else
                {
                    MainMenu.instand.otherProfileController.Item = MainMenu.instand.otherProfileController.Item;
                }
            }
            else
            {
                MainMenu.instand.panelLoading.SetActive(true);
                GameSparksManager.Instance.GetInfomationUser(item, 2);
            }
        }

        private List<UserItem> leaderboardsToday;
        public List<UserItem> LeaderboardsToday
        {
            get
            {
                return leaderboardsToday;
            }
            set
            {
                leaderboardsToday = value;
                OnLeaderboardsTodayChange();
            }
        }

        private void OnEnable()
        {
            SelectLeaderboard(isLeaderboardToday);
        }

        /// <summary>
        /// Redraws the daily tab. Only the first 20 entries are shown, and any widgets past the
        /// list are cleared with a null item.
        /// </summary>
        void OnLeaderboardsTodayChange()
        {
            int i = 0;
            int length = LeaderboardsToday.Count;
            if (length > 20)
            {
                length = 20;
            }
            // Numbers entries from 1 and stops at the player's own entry, so only entries up to
            // the player get a rankID. If the player is at index 4, that entry gets rankID 5.
            // A list that lacks the player shows him unranked.
            myTodayItem = null;
            for (i = 0; i < LeaderboardsToday.Count; i++)
            {
                LeaderboardsToday[i].rankID = i + 1;
                if (LeaderboardsToday[i].UID == GameSparksManager.Instance.applicationUser.userID)
                {
                    myTodayItem = LeaderboardsToday[i];
                    break;
                }
            }
            if (myTodayItem != null)
            {
                SetMine(myTodayItem.rankID, myTodayItem.Score);
            }
            else
            {
                SetMine(-1, 0);
            }

            // After this loop i equals length, so the clearing loop below starts at the first
            // unused widget.
            for (i = 0; i < length; i++)
            {
                LeaderboardItems[i].SetItem(LeaderboardsToday[i], i + 1);
            }

            for (int j = i; j < LeaderboardItems.Count; j++)
            {
                LeaderboardItems[j].SetItem(null, j + 1);
            }

            rewardItemControllers[0].Item = rewardToday3;
            rewardItemControllers[1].Item = rewardToday8;
            rewardItemControllers[2].Item = rewardToday20;

            // Resets the list scroll to the top (a normalized position of 1 is the top) after the
            // progress display is refreshed.
            LeaderboardProgress.instance.RunWhenDataLoaded();
            MainMenu.instand.scrollList[0].verticalNormalizedPosition = 1;

        }

        private List<UserItem> leaderboardsThisWeek;
        public List<UserItem> LeaderboardsThisWeek
        {
            get
            {
                return leaderboardsThisWeek;
            }
            set
            {
                leaderboardsThisWeek = value;
                OnLeaderboardsThisWeekChange();
            }
        }

        /// <summary>
        /// Redraws the weekly tab. Unlike the daily list it has no 20-entry cap, and the player's
        /// rank comes from IDInRankWeek rather than a search of the list.
        /// </summary>
        void OnLeaderboardsThisWeekChange()
        {
            int i = 0;

            for (i = 0; i < LeaderboardsThisWeek.Count; i++)
            {
                LeaderboardItems[i].SetItem(LeaderboardsThisWeek[i], i + 1);
            }

            for (int j = i; j < LeaderboardItems.Count; j++)
            {
                LeaderboardItems[j].SetItem(null, j + 1);
            }

            rewardItemControllers[0].Item = rewardWeek3;
            rewardItemControllers[1].Item = rewardWeek8;
            rewardItemControllers[2].Item = rewardWeek20;

            SetMine(IDInRankWeek, ScoreWeek);
            MainMenu.instand.scrollList[0].verticalNormalizedPosition = 1;
        }

        /// <summary>
        /// Switches state to the daily tab and shows the loading panel before asking
        /// GameSparksManager for the board. Nothing here redraws; the property setters do that when
        /// they are assigned.
        /// </summary>
        public void GetLeaderboardToday()
        {
            isLeaderboardToday = true;
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            GameSparksManager.Instance.GetLeaderboardToday();
        }

        public void GetLeaderboardThisWeek()
        {
            isLeaderboardToday = false;
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            GameSparksManager.Instance.GetLeaderboardWeekly();
        }

        /// <summary>
        /// Builds a fresh UserItem from the signed-in user's avatar, ID, name and EXP, with the
        /// given score, and shows it in the "my rank" row.
        /// </summary>
        public void SetMine(int IDInRank, long Score)
        {
            if (IDInRank != -1)
            {
                Debug.Log("SetMine");
                UserItem item = new UserItem();
                item.avatarSpr = GameSparksManager.Instance.applicationUser.avatarSpr;
                item.UID = GameSparksManager.Instance.applicationUser.userID;
                item.Score = Score;
                item.DisplayName = GameSparksManager.Instance.applicationUser.displayName;
                item.EXP = GameSparksManager.Instance.applicationUser.EXP;

                leaderboardIsMine.SetMine(item, IDInRank);
            }
            else
            {
                UserItem item = new UserItem();
                item.avatarSpr = GameSparksManager.Instance.applicationUser.avatarSpr;
                item.UID = GameSparksManager.Instance.applicationUser.userID;
                item.Score = Score;
                item.DisplayName = GameSparksManager.Instance.applicationUser.displayName;
                item.EXP = GameSparksManager.Instance.applicationUser.EXP;

                // An unranked player (-1) is shown at a random rank. Unity's integer Random.Range
                // excludes its upper bound, so the result is between 21 and 499.
                leaderboardIsMine.SetMine(item, Random.Range(21, 500));
            }



        }
        /// <summary>
        /// Sets the tab's texts, buttons and panels, then redraws from the cached list, or fetches
        /// the list when it is null or empty.
        /// </summary>
        public void SelectLeaderboard(bool isLeaderboardToday)
        {
            this.isLeaderboardToday = isLeaderboardToday;
            if (isLeaderboardToday)
            {
                string introContent = LocalizationText.GetText("dailyChampionIntro");
                var titleDaily = MainMenu.instand.leaderboardManager.todayTitle_txt.text;
                // Keeps the first space-separated word of the current title and replaces the rest
                // with the localized text. For example, "20 Daily Champions" becomes "20" plus the
                // localized "dailyChampions".
                var number_target = titleDaily.Split(' ')[0];
                var banner_title_target = LocalizationText.GetText("dailyChampions");

                MainMenu.instand.leaderboardManager.todayTitle_txt.text = number_target + " " + banner_title_target;

                contentLeaderboard_txt.text = introContent;
                // The button for the open tab is disabled and the other is enabled, so
                // leadButton[0] must be the daily button and leadButton[1] the weekly one.
                leadButton[0].interactable = false;
                leadButton[1].interactable = true;
                todayTitle_txt.gameObject.SetActive(true);
                thisWeekTitle_txt.gameObject.SetActive(false);
                processToday.gameObject.SetActive(true);
                if (LeaderboardsToday == null || LeaderboardsToday.Count == 0)
                {
                    Debug.Log("Gọi hàm lấy danh sách leaderboard về thôi!");
                    GetLeaderboardToday();
                }
                else
                {
                    OnLeaderboardsTodayChange();
                }
            }
            else
            {
                string introContent = LocalizationText.GetText("weeklyChampionsIntro");
                string banner_title_target = LocalizationText.GetText("weeklyChampions");

                contentLeaderboard_txt.text = introContent;
                // Walks up three parents from the intro text and takes that object's second child,
                // so this depends on the exact hierarchy of the screen.
                contentLeaderboard_txt.transform.parent.parent.parent.GetChild(1).GetComponent<Text>().text = banner_title_target;
                leadButton[0].interactable = true;
                leadButton[1].interactable = false;
                todayTitle_txt.gameObject.SetActive(false);
                thisWeekTitle_txt.gameObject.SetActive(true);
                processToday.gameObject.SetActive(false);
                if (LeaderboardsThisWeek == null || LeaderboardsThisWeek.Count == 0)
                {
                    GetLeaderboardThisWeek();
                }
                else
                {
                    OnLeaderboardsThisWeekChange();
                }

            }


        }



        /// <summary>
        /// Recomputes the countdown every frame as the reset time minus the current time, both in
        /// milliseconds.
        /// </summary>
        private void Update()
        {
            if (isLeaderboardToday)
            {
                var leftGame = GameSparksManager.Instance.HSDTodayMilitime - GameSparksManager.Instance.currentMilitime;

                if (leftGame > 0)
                {
                    var t = System.TimeSpan.FromMilliseconds(leftGame);

                    var timeEnd = LocalizationText.GetText("endInTime");

                    // The daily format has no days field and TimeSpan.Hours wraps at 24. 3,725,000
                    // ms shows as 01H 02M 05S.
                    endtimeLeaderboard.text = string.Format("<color=white>" + timeEnd + "</color> " + "{0:00}H {1:00}M {2:00}S",
                                               t.Hours,
                                               t.Minutes,
                                               t.Seconds);
                }
                else
                {
                    var timeEnd = LocalizationText.GetText("endInDone");

                    endtimeLeaderboard.text = "<color=white>" + timeEnd + "</color>";
                }
            }
            else
            {
                var leftGame = GameSparksManager.Instance.HSDWeekMilitime - GameSparksManager.Instance.currentMilitime;
                if (leftGame > 0)
                {
                    var t = System.TimeSpan.FromMilliseconds(leftGame);

                    var timeEnd = LocalizationText.GetText("endInTime");

                    // 90,061,000 ms gives 1 day, 1 hour, 1 minute and 1 second, shown as 01D 01H
                    // 01M 01S.
                    endtimeLeaderboard.text = string.Format("<color=white>" + timeEnd + "</color> " + "{0:00}D {1:00}H {2:00}M {3:00}S",
                                               t.Days,
                                               t.Hours,
                                               t.Minutes,
                                               t.Seconds);
                }
                else
                {
                    var timeEnd = LocalizationText.GetText("endInDone");

                    endtimeLeaderboard.text = "<color=white>" + timeEnd + "</color>";
                }
            }

        }



    }

}
