namespace TankIO
{
    /// <summary>
    /// Skill ids (indexes into configGame.skillInfomations) that the code names.
    /// </summary>
    public static class allSkill
    {
        // The fire skill: FireBullet reads skillInfomations[9] and the bots cast it as type 9.
        public const int fireThrower = 9;
    }
}
