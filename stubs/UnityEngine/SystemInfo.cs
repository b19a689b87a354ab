// Stand-in for Unity's UnityEngine.SystemInfo (a phone with 4096 MB of memory).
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
    }
}
