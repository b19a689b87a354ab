// Stand-in for Unity's UnityEngine.BoxCollider.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        /// <summary>
        /// These are plain fields here, unlike Unity, where center and size are properties.
        /// </summary>
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter
        {
            get { return center; }
        }

        internal override Vector3 LocalExtents
        {
            get { return size * 0.5f; }
        }
    }
}
