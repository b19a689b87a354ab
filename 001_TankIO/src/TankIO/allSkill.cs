namespace TankIO
{
    /// <summary>
    /// Skill ids (indexes into configGame.skillInfomations) that the code names.
    /// </summary>
    public static class allSkill
    {
        // The fire skill: FireBullet's entry in skillInfomations, and the skill type the tanks cast for it.
        public const int fireThrower = 9;
    }
}
