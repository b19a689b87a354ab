namespace TankIO
{
    /// <summary>
    /// The promotion id of the skill pack on offer, sent with its store purchase for validation.
    /// </summary>
    public static class SkillPack
    {
        public static string id;
    }
}
