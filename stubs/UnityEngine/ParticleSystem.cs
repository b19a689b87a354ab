// Stand-in for Unity's UnityEngine.ParticleSystem (keeps its settings; emits nothing).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        internal bool playing;
        internal bool interiorCollisions = true;

        public float startSize { get; set; } = 1f;

        public float startSpeed { get; set; } = 5f;

        public float duration
        {
            get { return 5f; }
        }

        public CollisionModule collision
        {
            get { return new CollisionModule(this); }
        }

        public void Play()
        {
            playing = true;
        }

        // Like Unity's modules, a copy of the struct still reads and writes its system.
        public struct CollisionModule
        {
            readonly ParticleSystem system;

            internal CollisionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enableInteriorCollisions
            {
                get { return system.interiorCollisions; }
                set { system.interiorCollisions = value; }
            }
        }
    }
}
