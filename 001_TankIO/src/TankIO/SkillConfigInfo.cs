using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// Skill timing config: the wait, in minutes, for a skill of a given type
    /// (SkillInfomation.TypeSkill) at a given level. MainMenu turns it into seconds.
    /// </summary>
    public class SkillConfigInfo : MonoBehaviour
    {
        // Minutes per level, one entry per skill type: DEFAULT, NORMAL, LEGENDARY, EPIC, RARE, LUXURY.
        public int[] waitTimePerLevel = new int[] { 0, 5, 30, 20, 10, 60 };

        public int GetWaitTime(int type, int level)
        {
            return waitTimePerLevel[type] * level;
        }
    }
}
