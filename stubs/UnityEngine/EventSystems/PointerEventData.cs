// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (the pointer data handed to drag, drop and press handlers).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }

        // In Unity this comes from the press raycast; with no raycasts here it stays null (a screen-space overlay canvas).
        public Camera pressEventCamera { get; internal set; }
    }
}
