using System;

namespace TankIO
{
    /// <summary>
    /// One battle-box slot of the player (ApplicationUser.boxBattle): the box kind it holds and the
    /// server time in milliseconds when its unlock ends, -1 while the unlock has not started.
    /// </summary>
    [Serializable]
    public class BoxBattleItem
    {
        public int IDBox;
        public long timeNextOpen;
    }
}
