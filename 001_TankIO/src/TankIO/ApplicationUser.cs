using System;
using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The logged-in player's profile, with the level tables shared by every player. Times are
    /// server times in milliseconds. The player level follows EXP: setting EXP sets Level and
    /// EXPForNextLv.
    /// </summary>
    [Serializable]
    public class ApplicationUser
    {
        public string userID;
        public string displayName;
        public string FBID;
        public Sprite avatarSpr;
        public double creationDate;

        public int coin;
        public int gem;
        public int skillCard;
        public int skinCard;
        public int energy;
        // When the next energy point comes back; -10 while energy is unlimited (VIP).
        public long nextUpdateEnergy;
        // Gifts, and energy requests, the player can still send to friends (out of
        // GameSparksManager.maxSendC and maxEnergyC).
        public int SendC;
        public int EnergyC;

        // Cards towards the card box of kind typeBoxCard, the time the free box is ready, and
        // the three battle-box slots.
        public int boxCard;
        public byte typeBoxCard;
        public long boxFreeTime;
        public BoxBattleItem[] boxBattle;

        private int exp;
        public int Level = 1;
        // EXP gained since the current level was reached; the next level needs
        // EXPForOneLevel[Level] of it.
        public int EXPForNextLv;
        public long Score;
        public int yourArena;
        public byte todayRank;

        public int battle;
        public int rankno1;
        public int galaxystone;
        public int destroy;
        public int beststreak;

        public byte vip;
        // When VIP ends; below 0 for a VIP that never ends.
        public double vipExpired;
        public int RemoveAds;
        // Tutorial steps done.
        public int tutorial;

        public List<Skill> SkillUser = new List<Skill>();

        // Total EXP a level starts at: index i holds level i + 1, so the top level is the length.
        public static int[] AllEXPForLevel = new int[] { 0, 20, 60, 120, 200, 300, 420, 560, 720, 900, 1100, 1320, 1560, 1820, 2100, 2400, 2720, 3060, 3420, 3800, 4200, 4620, 5060, 5520, 6000 };
        // EXP from level i to level i + 1 (AllEXPForLevel[i] - AllEXPForLevel[i - 1]).
        public static int[] EXPForOneLevel = new int[] { 0, 20, 40, 60, 80, 100, 120, 140, 160, 180, 200, 220, 240, 260, 280, 300, 320, 340, 360, 380, 400, 420, 440, 460, 480 };

        // The tables below are indexed by player level (1 to 25; index 0 is no level).
        // Bonus tank HP, in tens, at each level: +20 HP a level.
        public static int[] BonusHPForOneLevel = new int[] { 0, 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40, 42, 44, 46, 48 };
        // Bonus bullet damage at each level: +2 every second level.
        public static int[] BonusDamageForOneLevel = new int[] { 0, 0, 2, 2, 4, 4, 6, 6, 8, 8, 10, 10, 12, 12, 14, 14, 16, 16, 18, 18, 20, 20, 22, 22, 24, 24 };
        // Bonus tank speed at each level.
        public static float[] BonusSpeedForOneLevel = new float[] { 0f, 0f, 0.05f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f, 0.4f, 0.45f, 0.5f, 0.55f, 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f, 1f, 1.05f, 1.1f, 1.15f, 1.2f };
        // Rewards for reaching each level.
        public static int[] GainCoinsBonusForLevel = new int[] { 0, 0, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2100, 2200, 2300, 2400, 2500 };
        public static int[] GainGemsBonusForLevel = new int[] { 0, 0, 5, 5, 5, 10, 10, 10, 10, 10, 15, 15, 15, 15, 15, 20, 20, 20, 20, 20, 25, 25, 25, 25, 25, 30 };
        public static int[] GainSkillCardsForLevel = new int[] { 0, 0, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90, 95, 100, 105, 110, 115, 120, 125 };
        public static int[] GainSkinCardsForLevel = new int[] { 0, 0, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40, 42, 44, 46, 48, 50 };

        // EXP for upgrading a tank from level i to level i + 1 (tank levels 1 to 30).
        public static int[] BonusXPForUpgradeTank = new int[] { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90, 95, 100, 105, 110, 115, 120, 125, 130, 135, 140, 145 };

        public int EXP
        {
            get { return exp; }
            set
            {
                exp = value;
                Level = 1;
                while (Level < AllEXPForLevel.Length && exp >= AllEXPForLevel[Level])
                {
                    Level++;
                }
                EXPForNextLv = exp - AllEXPForLevel[Level - 1];
            }
        }
    }
}
