/*
 * Runs the leaderboard panel with three tabs: friends, country and world. The friends tab is built
 * locally from the friend list plus the current user, sorted by score. The country and world tabs
 * only show the loading panel and send a request to GameSparksManager for 20 entries. Assigning
 * LeaderboardInfo repaints the rows and the current user's own row.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace TankIO
{
    public class TotalLeaderboardManager : MonoBehaviour
    {
        public Button[] pressBtns;
        public List<LeaderboardItem> leaderboardItems;
        public LeaderboardItem leaderboardIsMine;
        List<UserItem> leaderboardInfo;

        /// <summary>
        /// Assigning null hides the panel. Any other list shows the panel and repaints it.
        /// </summary>
        public List<UserItem> LeaderboardInfo
        {
            get
            {
                return leaderboardInfo;
            }

            set
            {
                leaderboardInfo = value;
                OnChangeItems();
            }
        }

        /// <summary>
        /// This rank is shown on the user's own row when the list is repainted. The friends tab
        /// then overwrites that row with the rank it computes itself.
        /// </summary>
        public int myRankID;

        void OnChangeItems()
        {
            if (leaderboardInfo == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);

            int count = leaderboardInfo.Count;
            // Only the first 20 entries are drawn, with ranks starting at 1.
            if(count > 20) // Limit first 20
            {
                count = 20;
            }                
            int i = 0;
            for (i = 0; i < count; i++)
            {
                leaderboardItems[i].SetItem(leaderboardInfo[i], i + 1);
            }

            // Rows past the end of the data are given a null user so they clear, yet they keep
            // their rank number.
            for (int j = i; j < leaderboardItems.Count; j++)
            {
                leaderboardItems[j].SetItem(null, j + 1);
            }
            UserItem ui = new UserItem();
            ui.avatarSpr = GameSparksManager.Instance.applicationUser.avatarSpr;
            ui.UID = GameSparksManager.Instance.applicationUser.userID;
            ui.Score = GameSparksManager.Instance.applicationUser.Score;
            ui.Level = GameSparksManager.Instance.applicationUser.Level;
            ui.DisplayName = GameSparksManager.Instance.applicationUser.displayName;
            
            leaderboardIsMine.SetItem(ui, myRankID);
        }

        /// <summary>
        /// The first time the panel opens with no data, it loads the friends tab. After that it
        /// just shows the panel again.
        /// </summary>
        public void PressOpenLeaderboard()
        {
            if (leaderboardInfo == null)
            {
                PressBtn(0);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }

        public void PressBtn(int id)
        {
            // Every tab button is re-enabled first, then only the chosen one is disabled, which
            // marks it as the current tab.
            foreach (Button btn in pressBtns)
            {
                btn.interactable = true;
            }
            pressBtns[id].interactable = false;

            GetLeaderboard(id);
        }

        void GetLeaderboard(int id)
        {
            if (id == 0)
            {
                // The friend list is copied, so adding the current user does not change the stored
                // list.
                List<UserItem> listfriends = new List<UserItem>(GameSparksManager.Instance.myListFriends);
                UserItem ui = new UserItem();
                ui.avatarSpr = GameSparksManager.Instance.applicationUser.avatarSpr;
                ui.UID = GameSparksManager.Instance.applicationUser.userID;
                ui.Score = GameSparksManager.Instance.applicationUser.Score;
                ui.Level = GameSparksManager.Instance.applicationUser.Level;
                ui.DisplayName = GameSparksManager.Instance.applicationUser.displayName;
                
                listfriends.Add(ui);

                // OrderByDescending is a stable sort. The user, added last, ranks below friends
                // with the same score. With friends at 500 and 300 and the user at 400, the user
                // is rank 2.
                LeaderboardInfo = listfriends.OrderByDescending(x => x.Score).ToList();
                leaderboardIsMine.SetItem(ui, LeaderboardInfo.IndexOf(ui) + 1);
            }
            else if (id == 1)
            {
                MainMenu.instand.panelLoading.gameObject.SetActive(true);
                GameSparksManager.Instance.GetTotalLeaderboard("COUNTRY", 20, 0);
            }
            else if (id == 2)
            {
                MainMenu.instand.panelLoading.gameObject.SetActive(true);
                GameSparksManager.Instance.GetTotalLeaderboard("WORLD", 20, 0);
            }
        }
    }

}
