/*
 * The player's progress towards the places of today's board that win a reward (the daily
 * champions: top 20, 8 and 3, LeaderboardManager's reward tiers) and first place.
 * RunWhenDataLoaded runs when today's board has loaded, and when a new day's board starts empty
 * (the daily champion result at login). It shows the player's place ("#-" when not on the board),
 * the next place to reach and the score still needed to take it (one more than the player there
 * has, or 1 for a free place), and fills the bar with the player's score against that score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class LeaderboardProgress : MonoBehaviour
    {
        public static LeaderboardProgress instance;

        private static readonly int[] rewardPlaces = new int[] { 20, 8, 3 };

        public Image progressImg;
        public Text placeTxt;
        public Text nextPlaceTxt;
        public Text scoreNeedTxt;

        void Awake()
        {
            instance = this;
        }

        public void RunWhenDataLoaded()
        {
            List<UserItem> board = MainMenu.instand.leaderboardManager.LeaderboardsToday;
            if (board == null)
            {
                board = new List<UserItem>();
            }

            int place = 0;
            long score = 0;
            for (int i = 0; i < board.Count; i++)
            {
                if (board[i].UID == GameSparksManager.Instance.applicationUser.userID)
                {
                    place = i + 1;
                    score = board[i].Score;
                    break;
                }
            }

            int nextPlace = 1;
            foreach (int rewardPlace in rewardPlaces)
            {
                if (place == 0 || place > rewardPlace)
                {
                    nextPlace = rewardPlace;
                    break;
                }
            }

            long scoreToReach;
            if (nextPlace == place)
            {
                scoreToReach = score;
            }
            else if (nextPlace <= board.Count)
            {
                scoreToReach = board[nextPlace - 1].Score + 1;
            }
            else
            {
                scoreToReach = 1;
            }

            placeTxt.text = place == 0 ? "#-" : "#" + place;
            nextPlaceTxt.text = "#" + nextPlace;
            scoreNeedTxt.text = "+" + (scoreToReach > score ? scoreToReach - score : 0).ToString("#,##0");
            progressImg.fillAmount = scoreToReach > 0 ? Mathf.Clamp01((float)score / scoreToReach) : 1f;
        }
    }
}
