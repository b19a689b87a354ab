namespace TankIO
{
    /// <summary>
    /// While follow is set, the rotating line objects (lineRenderLook) stop spinning and only keep
    /// their line on its two ends.
    /// </summary>
    public static class Guard_bot
    {
        public static bool follow;
    }
}
