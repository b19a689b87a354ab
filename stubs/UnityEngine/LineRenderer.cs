// Stand-in for Unity's UnityEngine.LineRenderer (keeps its points and widths; draws nothing; two points at first, as in Unity).
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[] { Vector3.zero, Vector3.forward };
        internal float startWidth = 1f;
        internal float endWidth = 1f;

        public int numPositions
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }
}
