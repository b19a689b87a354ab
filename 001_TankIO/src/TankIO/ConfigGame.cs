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
    public class ConfigGame : MonoBehaviour
    {
            public List<SkillInfomation> skillInfomations;
            public int MaximumBoostLV;
            public List<MainTankType> mainTankTypes;
            public float roboBonusHealth;
            public float roboBonusDamage;
            public int[] BonusDropRate;
            public int[] skillBulletNumList;
            public GameObject[] Supperbullets;
            public int MaxPlayerLobby;
            public string[] arenaName;
            public int mapIDUnlockInThisVersion;
            public Sprite[] arenaSprite;
            public string promotionStr;
            public Color[] colorForAnyTypeSkills;
            public Material GreyTexture;
    }
}
