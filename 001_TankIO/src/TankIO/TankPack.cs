namespace TankIO
{
    /// <summary>
    /// The promotion id of the tank pack on offer, sent with its store purchase for validation.
    /// </summary>
    public static class TankPack
    {
        public static string id;
    }
}
