// Stand-in for Unity's UnityEngine.Collider and its shapes: a box (centre and size), a sphere
// (centre and radius) and a mesh (taken as its unit box). Physics uses their world bounds.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        public Collider()
        {
            Physics.colliders.Add(this);
        }

        // Half sizes and centre in the object's own space.
        internal virtual Vector3 LocalCenter
        {
            get { return Vector3.zero; }
        }

        internal virtual Vector3 LocalExtents
        {
            get { return new Vector3(0.5f, 0.5f, 0.5f); }
        }

        internal void WorldBounds(out Vector3 center, out Vector3 extents)
        {
            Transform t = transform;
            center = t.TransformPoint(LocalCenter);
            Vector3 s = t.lossyScale;
            Vector3 e = LocalExtents;
            Vector3 ax = t.rotation * new Vector3(e.x * s.x, 0f, 0f);
            Vector3 ay = t.rotation * new Vector3(0f, e.y * s.y, 0f);
            Vector3 az = t.rotation * new Vector3(0f, 0f, e.z * s.z);
            extents = new Vector3(
                System.Math.Abs(ax.x) + System.Math.Abs(ay.x) + System.Math.Abs(az.x),
                System.Math.Abs(ax.y) + System.Math.Abs(ay.y) + System.Math.Abs(az.y),
                System.Math.Abs(ax.z) + System.Math.Abs(ay.z) + System.Math.Abs(az.z));
        }
    }
}
