using System;
using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The game's balance data (GameSparksManager.configGame), kept with the game, not on the
    /// server. Its values come from Resources/ConfigGame.json; the art (sprites, materials, the
    /// skill prefabs) is set by the scene.
    /// </summary>
    [Serializable]
    public class ConfigGame
    {
        // Indexed by skill id. Each per-level array is indexed by skill level (1 up to
        // skillCoin.Length - 1; index 0 holds the level 1 stats and no cost); -1 marks a stat the
        // skill does not have.
        public List<SkillInfomation> skillInfomations;
        // Shots one use of each skill fires, by skill id.
        public int[] skillBulletNumList;
        // How many levels a skill or a tank can be boosted before a battle.
        public int MaximumBoostLV;
        // Colour of each SkillInfomation.TypeSkill, by its value.
        public Color[] colorForAnyTypeSkills;
        // A tank id is its main type's index and its child's letter ("1a" = mainTankTypes[1],
        // childTankTypes[0]); a skin id adds the skin's index ("1a0").
        public List<MainTankType> mainTankTypes;
        // Health and damage multipliers of a tank turned into the super robot.
        public float roboBonusHealth;
        public float roboBonusDamage;
        // Percent chances of the five pickups a destroyed tank drops, in the order of
        // SmartBot.CreateBonusobj: coin, bigger coin, gem, chest key, energy.
        public int[] BonusDropRate;
        // Skill prefabs: bomb, fast bullet, slow zone, frozen bomb, laser, fire, grape shot.
        public GameObject[] Supperbullets;
        // Most players a hosted room may take.
        public int MaxPlayerLobby;
        // Arena names and pictures by arena id (1 for the first arena; 0 is not an arena).
        public string[] arenaName;
        public Sprite[] arenaSprite;
        // Highest map a hosted room can pick, as a 0-based index (map id - 1).
        public int mapIDUnlockInThisVersion;
        // The default quick-chat phrases, joined by '|'.
        public string promotionStr;
        // Material of a locked skill's icon.
        public Material GreyTexture;
    }
}
