using System;
using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// One tank's row in the match score table (GameController.ScoreMG): who it is and what it did
    /// in this match.
    /// </summary>
    [Serializable]
    public class ScoreItem
    {
        public byte IDUser;
        public string Playername;
        public byte Level;
        public Sprite AvatarSprite;
        // Kills, and times destroyed; the table ranks by Destroyed - Bedestroyed.
        public short Destroyed;
        public short Bedestroyed;
        public int Botsdestroyed;
        public int GalaxyStone;
        // Best kill streak.
        public byte Strike;

        public ScoreItem()
        {
        }

        // owner is the tank the row belongs to; the row keeps no link to it.
        public ScoreItem(byte idUser, string playerName, byte level, Sprite avatar, GameObject owner)
        {
            IDUser = idUser;
            Playername = playerName;
            Level = level;
            AvatarSprite = avatar;
        }
    }
}
