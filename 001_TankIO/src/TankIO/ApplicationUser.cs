using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

namespace TankIO
{
    [Serializable]
    public class ApplicationUser
    {
            public List<Skill> SkillUser;
            public int coin;
            public static int[] BonusHPForOneLevel;
            public int Level;
            public static int[] BonusDamageForOneLevel;
            public int gem;
            public double creationDate;
            public int battle;
            public long Score;
            public int yourArena;
            public int energy;
            public int skinCard;
            public int skillCard;
            public byte vip;
            public static int[] BonusXPForUpgradeTank;
            public long nextUpdateEnergy;
            public string userID;
            public int RemoveAds;
            public byte typeBoxCard;
            public int boxCard;
            public long boxFreeTime;
            public int EXP;
            public BoxBattleItem[] boxBattle;
            public double vipExpired;
            public int SendC;
            public int EnergyC;
            public static int[] AllEXPForLevel;
            public Sprite avatarSpr;
            public string displayName;
            public static int[] GainCoinsBonusForLevel;
            public static int[] GainGemsBonusForLevel;
            public static int[] GainSkillCardsForLevel;
            public static int[] GainSkinCardsForLevel;
            public int EXPForNextLv;
            public static int[] EXPForOneLevel;
            public static float[] BonusSpeedForOneLevel;
            public int rankno1;
            public int galaxystone;
            public int destroy;
            public int beststreak;
            public int tutorial;
            public byte todayRank;
            public string FBID;
    }
}
