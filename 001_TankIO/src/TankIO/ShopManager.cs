/*
 * Holds the serializable tank and skill configuration types and the formulas that turn a tank's
 * base stats and level into displayed values. HP and bullet damage grow by 10 percent of the base
 * per level above 1. Speeds and bullet interval use a zero per-level factor and stay at base. Fire
 * rate is shots per minute over one magazine and its reload.
 */
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;


namespace TankIO
{
    public class ShopManager : MonoBehaviour
    {

        public ShopManager()
        {
        }

        /// <summary>
        /// Shots per minute, where one magazine of maxBulletNum shots takes bulletInterval per shot
        /// plus reloadBulletTime. With 3 bullets, a 0.5 interval and a 0.5 reload, 180 / 2 gives
        /// 90.
        /// </summary>
        public static float fireRate(int maxBulletNum, float bulletInterval, float reloadBulletTime)
        {
            return maxBulletNum * 60 / (bulletInterval * maxBulletNum + reloadBulletTime);
        }

        void Start()
        {

        }
    }

    [System.Serializable]
    public class MainTankType
    {
        public string mainTankName;
        public string topDecribe;
        public byte indexOfHP;
        public byte indexOfDamage;
        public byte indexOfSpeed;
        public Sprite sprite;
        [SerializeField]
        public List<ChildTankType> childTankTypes;


        [System.Serializable]
        public class ChildTankType
        {
            public static float GetTankSpeed(ChildTankType tankType, byte level)
            {
                return tankType.moveSpeed + tankType.moveSpeed * (0.0f * (level - 1) / 100.0f);
            }
            public static float GetBulletSpeed(ChildTankType tankType, byte level)
            {
                return tankType.bulletSpeed + tankType.bulletSpeed * (0.0f * (level - 1) / 100.0f);
            }
            /// <summary>
            /// The result is truncated to int. HP 100 at level 3 gives 120, and level 0 gives 90
            /// because level - 1 is computed as an int.
            /// </summary>
            public static int GetHP(ChildTankType tankType, byte level)
            {
                return (int)(tankType.HP + tankType.HP * (10.0f * (level - 1) / 100.0f));
            }
            public static float GetBulletReload(ChildTankType tankType, byte level)
            {
                return tankType.reloadBulletTime;
            }
            /// <summary>
            /// Damage 25 at level 2 gives 27.5, truncated to 27.
            /// </summary>
            public static int GetBulletDamage(ChildTankType tankType, byte level)
            {
                return (int)(tankType.bulletDamage + tankType.bulletDamage * (10.0f * (level - 1) / 100.0f));
            }
            /// <summary>
            /// Uses the same formula as ShopManager.fireRate, truncated. The defaults of 3 bullets
            /// and 0.5 reload with a 0.2 interval give 180 / 1.1, about 163.6, returned as 163.
            /// </summary>
            public static int GetFirerate(ChildTankType tankType, byte level)
            {
                float buletInterval = tankType.bulletInterval + tankType.bulletInterval * (0.0f * (level - 1) / 100.0f);
                return (int)(tankType.maxBulletNum * 1.0f * 60 / (buletInterval * 1.0f * tankType.maxBulletNum + tankType.reloadBulletTime));
            }
            public string tankID;
            public string tankName;
            public float bulletSpeed;
            public byte bulletDamage;
            public float bulletInterval;//fireRate = maxBulletNum*60/(bulletInterval*maxBulletNum + reloadBulletTime);

            public short HP;
            public float moveSpeed;
            public byte turretCount = 1;

            public float bulletSpeedIndex;
            public float bulletDamageIndex;
            public float bulletIntervalIndex;
            public float HPIndex;
            public float moveSpeedIndex;

            public int maxBulletNum = 3;
            public float reloadBulletTime = 0.5f;

            public int buyPricing;
            public int tryPricing;
            public int tryCount;
            public bool isMine;
            public Sprite sprite;

            /// <summary>
            /// Starts at 1, the level at which every Get method returns the base stat.
            /// </summary>
            public byte Level = 1;
            public Sprite gearIcon_spr;
            [SerializeField]
            public List<TankSkin> tankSkins;


            [System.Serializable]
            public class TankSkin
            {
                public string skinID;
                public string skinName;
                public Material mainMaterial;
                public short skinCardCount;
                public Sprite skinAvatar;
                public Sprite gearIcon_spr;
                public bool isMine;
            }
        }
    }

    [System.Serializable]
    public class SkillInfomation
    {
        public string skillName;
        public string skillDescribe;
        public Sprite skillImageCircleActive;
        public Sprite skillImageCircleInActive;
        public Sprite skillImageActive;
        public int[] skillCoin;
        public int[] skillCard;
        /// <summary>
        /// Per-level arrays. ShieldButton indexes skillReloadtime by the user's skill level, so the
        /// entries must cover every reachable level.
        /// </summary>
        public float[] skillReloadtime;
        public float[] skillActivationtime;
        public int[] skillDamage;
        public float[] skillSpeed;
        public float[] skillRadius;

        public int skillCardCount, earlyUnlockGemPrice;
        public TypeSkill typeSkill = TypeSkill.NORMAL;
        public enum TypeSkill : short
        {
            DEFAULT = 0,
            NORMAL = 1,
            LEGENDARY = 2,
            EPIC = 3,
            RARE = 4,
            LUXURY = 5,

        }
    }
}
