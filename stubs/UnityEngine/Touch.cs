// Stand-in for Unity's UnityEngine.Touch (a plain value; Input never reports one here).
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }
}
