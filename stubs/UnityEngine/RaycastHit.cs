// Stand-in for Unity's UnityEngine.RaycastHit: where a ray met a collider.
namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Vector3 hitPoint;
        internal Vector3 hitNormal;
        internal Collider hitCollider;
        internal float hitDistance;

        public Vector3 point
        {
            get { return hitPoint; }
        }

        public Vector3 normal
        {
            get { return hitNormal; }
        }

        public Collider collider
        {
            get { return hitCollider; }
        }

        public Transform transform
        {
            // Unity gives the attached Rigidbody's Transform first; this stub always gives the
            // collider's.
            get { return hitCollider != null ? hitCollider.transform : null; }
        }
    }
}
