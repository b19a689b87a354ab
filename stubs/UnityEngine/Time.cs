// Stand-in for Unity's UnityEngine.Time: game time advancing by a fixed step each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return EngineHost.FrameTime; }
        }

        public static float time
        {
            get { return EngineHost.time; }
        }
    }
}
