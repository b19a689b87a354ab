using System;

namespace TankIO
{
    /// <summary>
    /// One Photon region of the region picker: its id, its name, the server address it is pinged
    /// at, and the last ping in milliseconds.
    /// </summary>
    [Serializable]
    public class RegionPing
    {
        public int id;
        public string region;
        public string server;
        public int ping;
    }
}
