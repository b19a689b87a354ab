// Stand-in for Unity's UnityEngine.RectTransform: the Transform of a UI object. With anchors at
// the parent's centre (the blank layout here), the anchored position is the local x and y.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
