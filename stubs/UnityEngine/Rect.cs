// Stand-in for Unity's UnityEngine.Rect (a plain rectangle).
namespace UnityEngine
{
    public struct Rect
    {
        float xMin;
        float yMin;
        float w;
        float h;

        public Rect(float x, float y, float width, float height)
        {
            xMin = x;
            yMin = y;
            w = width;
            h = height;
        }

        /// <summary>
        /// These are read-only here, unlike in Unity, where they can be set.
        /// </summary>
        public float x { get { return xMin; } }
        public float y { get { return yMin; } }
        public float width { get { return w; } }
        public float height { get { return h; } }
    }
}
