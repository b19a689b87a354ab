// Stand-in for Unity's UnityEngine.SleepTimeout (the value for Screen.sleepTimeout).
namespace UnityEngine
{
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
