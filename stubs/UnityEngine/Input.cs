// Stand-in for Unity's UnityEngine.Input (no device attached: nothing is pressed, no touches, mouse at
// zero; the host can tap the screen, EngineHost.Tap, which presses and releases the first button).
namespace UnityEngine
{
    public sealed class Input
    {
        static readonly Touch[] noTouches = new Touch[0];
        // The frame a tap presses "Fire1"; it is released the frame after.
        internal static int tapFrame = -1;

        Input()
        {
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch[] touches
        {
            get { return noTouches; }
        }

        public static Touch GetTouch(int index)
        {
            return noTouches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Fire1" && EngineHost.FrameCount == tapFrame;
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonName == "Fire1" && EngineHost.FrameCount == tapFrame + 1;
        }
    }
}
