// Stand-in for Unity's UnityEngine.RuntimePlatform (Android, and LinuxPlayer, which Application.platform gives here).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }
}
