// Stand-in for Unity's UnityEngine.Input (no device attached: nothing is pressed, no touches, mouse at zero).
namespace UnityEngine
{
    public sealed class Input
    {
        static readonly Touch[] noTouches = new Touch[0];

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
            return false;
        }

        public static bool GetButtonUp(string buttonName)
        {
            return false;
        }
    }
}
