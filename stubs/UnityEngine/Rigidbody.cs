// Stand-in for Unity's UnityEngine.Rigidbody: it keeps its velocity and moves by it each frame
// (no gravity, no collision response). A force changes the velocity by force / mass per second.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        internal float mass = 1f;

        public Rigidbody()
        {
            Physics.bodies.Add(this);
        }

        public Vector3 position
        {
            get { return transform.position; }
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void AddForce(Vector3 force)
        {
            velocity += force * (Time.deltaTime / mass);
        }
    }
}
