// Stand-in for Unity's UnityEngine.AI.NavMeshAgent: no navmesh here, so the agent walks straight
// toward its destination at its speed, turning to face where it goes.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasDestination;
        bool stopped;

        public NavMeshAgent()
        {
            Physics.agents.Add(this);
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        public void Stop()
        {
            stopped = true;
        }

        public void Resume()
        {
            stopped = false;
        }

        /// <summary>
        /// Walks straight at speed over x and z, ignoring obstacles and acceleration, unlike
        /// Unity's agent, which follows a navmesh path.
        /// </summary>
        internal void Move(float dt)
        {
            if (!hasDestination || stopped || !enabled || destroyed || !gameObject.activeInHierarchy)
            {
                return;
            }
            Vector3 from = transform.position;
            Vector3 to = new Vector3(destination.x, from.y, destination.z);
            Vector3 step = Vector3.MoveTowards(from, to, speed * dt);
            if (step != from)
            {
                transform.rotation = Quaternion.LookRotation(to - from);
                transform.position = step;
            }
        }
    }
}
