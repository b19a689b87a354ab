// Stand-in for Unity's UnityEngine.SphereCollider.
namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter
        {
            get { return center; }
        }

        internal override Vector3 LocalExtents
        {
            get { return new Vector3(radius, radius, radius); }
        }
    }
}
