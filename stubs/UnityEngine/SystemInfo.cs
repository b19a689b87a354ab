// Stand-in for Unity's UnityEngine.SystemInfo (a phone with 4096 MB of memory, one device).
namespace UnityEngine
{
    public sealed class SystemInfo
    {
        SystemInfo()
        {
        }

        public static int systemMemorySize
        {
            get { return 4096; }
        }

        // The one device of this machine.
        public static string deviceUniqueIdentifier
        {
            get { return "local-device"; }
        }
    }
}
