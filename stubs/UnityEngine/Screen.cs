// Stand-in for Unity's UnityEngine.Screen (a fixed 1280x720 landscape phone screen; sleepTimeout is kept).
namespace UnityEngine
{
    public sealed class Screen
    {
        internal const int DefaultSleepTimeout = -2;

        static int timeout = DefaultSleepTimeout;

        static Screen()
        {
            EngineHost.Resetting += () => timeout = DefaultSleepTimeout;
        }

        Screen()
        {
        }

        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout
        {
            get { return timeout; }
            // The value is only stored; unlike in Unity, the device's sleep setting never changes.
            set { timeout = value; }
        }
    }
}
