using System;

namespace TankIO
{
    /// <summary>
    /// A skill the player owns, at a level (1 is the level a skill unlocks at), with its stats at
    /// this level and the next and the cost of the next level, read from
    /// configGame.skillInfomations[IDSkill], whose arrays are indexed by level. A stat the skill
    /// does not have is -1 (as in the config); every next value and both costs are -2 once the
    /// skill is at its top level. The values are taken when the skill is made: a new level needs a
    /// new Skill.
    /// </summary>
    [Serializable]
    public class Skill
    {
        public int IDSkill;
        public int LevelSkill;

        public float currentReloadtime;
        public float currentActivationtime;
        public int currentDamage;
        public float currentSpeed;
        public float currentRadius;

        public float nextReloadtime;
        public float nextActivationtime;
        public int nextDamage;
        public float nextSpeed;
        public float nextRadius;

        // Coins and skill cards the next level costs.
        public int coinUpgrade;
        public int skillCardUpgrade;

        public Skill(int idSkill, int levelSkill)
        {
            IDSkill = idSkill;
            LevelSkill = levelSkill;
            SkillInfomation info = GameSparksManager.Instance.configGame.skillInfomations[idSkill];

            currentReloadtime = info.skillReloadtime[levelSkill];
            currentActivationtime = info.skillActivationtime[levelSkill];
            currentDamage = info.skillDamage[levelSkill];
            currentSpeed = info.skillSpeed[levelSkill];
            currentRadius = info.skillRadius[levelSkill];

            int next = levelSkill + 1;
            if (next < info.skillCoin.Length)
            {
                nextReloadtime = info.skillReloadtime[next];
                nextActivationtime = info.skillActivationtime[next];
                nextDamage = info.skillDamage[next];
                nextSpeed = info.skillSpeed[next];
                nextRadius = info.skillRadius[next];
                coinUpgrade = info.skillCoin[next];
                skillCardUpgrade = info.skillCard[next];
            }
            else
            {
                nextReloadtime = -2;
                nextActivationtime = -2;
                nextDamage = -2;
                nextSpeed = -2;
                nextRadius = -2;
                coinUpgrade = -2;
                skillCardUpgrade = -2;
            }
        }
    }
}
