using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The match score table: every tank's ScoreItem (each player and bot adds its own), ranked by
    /// kills minus times destroyed, the score the in-match leaderboard shows.
    /// </summary>
    public class ScoreManager : MonoBehaviour
    {
        public List<ScoreItem> scoreIndex = new List<ScoreItem>();

        // The place of that player, 0 for the leader. Equal scores share the better place; a
        // player without a row comes after everyone.
        public byte GetRank(byte playerId)
        {
            ScoreItem mine = null;
            foreach (ScoreItem item in scoreIndex)
            {
                if (item.IDUser == playerId)
                {
                    mine = item;
                    break;
                }
            }
            if (mine == null)
            {
                return (byte)scoreIndex.Count;
            }
            int myScore = mine.Destroyed - mine.Bedestroyed;
            byte rank = 0;
            foreach (ScoreItem item in scoreIndex)
            {
                if (item.Destroyed - item.Bedestroyed > myScore)
                {
                    rank++;
                }
            }
            return rank;
        }
    }
}
