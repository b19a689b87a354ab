// Stand-in for Unity's UnityEngine.Physics: each frame rigidbodies and navmesh agents move, and
// OnTriggerEnter / OnTriggerStay / OnTriggerExit go to both sides of each pair of enabled colliders
// whose world bounds start, keep or stop overlapping. Raycast and SphereCast test collider bounds.
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
    /// <summary>
    /// Each Step moves bodies and agents and sends trigger messages based on axis-aligned world
    /// bounds, and the casts test those same bounds.
    /// </summary>
    public static class Physics
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);

        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();
        static HashSet<long> touching = new HashSet<long>();
        static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

        internal static void ResetState()
        {
            colliders.Clear();
            bodies.Clear();
            agents.Clear();
            touching.Clear();
            pairs.Clear();
        }

        internal static void Forget(Component c)
        {
            if (c is Collider)
            {
                colliders.Remove((Collider)c);
            }
            else if (c is Rigidbody)
            {
                bodies.Remove((Rigidbody)c);
            }
            else if (c is NavMeshAgent)
            {
                agents.Remove((NavMeshAgent)c);
            }
        }

        static bool Live(Collider c)
        {
            return c.enabled && !c.destroyed && c.gameObject.activeInHierarchy;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in bodies.ToArray())
            {
                if (!rb.isKinematic && !rb.destroyed && rb.gameObject.activeInHierarchy && rb.velocity != Vector3.zero)
                {
                    // Only velocity moves a body here: no gravity, drag or collision response is
                    // applied, unlike a Unity rigidbody with useGravity set.
                    rb.transform.position += rb.velocity * dt;
                }
            }
            foreach (NavMeshAgent agent in agents.ToArray())
            {
                agent.Move(dt);
            }
            Triggers();
        }

        static void Triggers()
        {
            List<Collider> live = colliders.FindAll(Live);
            Vector3[] centers = new Vector3[live.Count];
            Vector3[] extents = new Vector3[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                live[i].WorldBounds(out centers[i], out extents[i]);
            }
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            List<KeyValuePair<Collider, Collider>> stayed = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Every overlapping pair of live colliders on different objects gets trigger
                    // messages here, while Unity sends them only when one collider is a trigger
                    // and one side has a Rigidbody.
                    if (live[i].gameObject == live[j].gameObject || !Overlap(centers[i], extents[i], centers[j], extents[j]))
                    {
                        continue;
                    }
                    long key = Key(live[i], live[j]);
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(live[i], live[j]);
                    now.Add(key);
                    pairs[key] = pair;
                    (touching.Contains(key) ? stayed : entered).Add(pair);
                }
            }
            List<KeyValuePair<Collider, Collider>> exited = new List<KeyValuePair<Collider, Collider>>();
            foreach (long key in touching)
            {
                KeyValuePair<Collider, Collider> pair = pairs[key];
                if (!now.Contains(key))
                {
                    pairs.Remove(key);
                    if (Live(pair.Key) && Live(pair.Value))
                    {
                        exited.Add(pair);
                    }
                }
            }
            touching = now;
            Send(entered, "OnTriggerEnter");
            Send(stayed, "OnTriggerStay");
            Send(exited, "OnTriggerExit");
        }

        static long Key(Collider a, Collider b)
        {
            long x = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a);
            long y = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        static void Send(List<KeyValuePair<Collider, Collider>> list, string message)
        {
            foreach (KeyValuePair<Collider, Collider> pair in list)
            {
                Tell(pair.Key, pair.Value, message);
                Tell(pair.Value, pair.Key, message);
            }
        }

        static void Tell(Collider self, Collider other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    EngineHost.SendMessageTo(c, message, new object[] { other });
                }
            }
        }

        static bool Overlap(Vector3 ca, Vector3 ea, Vector3 cb, Vector3 eb)
        {
            return System.Math.Abs(ca.x - cb.x) <= ea.x + eb.x
                && System.Math.Abs(ca.y - cb.y) <= ea.y + eb.y
                && System.Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
        }

        // --- casts -----------------------------------------------------------------------------

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, 0f, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(ray.origin, ray.direction, radius, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        // The nearest collider whose bounds (grown by the radius) the ray enters from outside.
        static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in colliders)
            {
                if (!Live(c) || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 center;
                Vector3 extents;
                c.WorldBounds(out center, out extents);
                // The box grows by the radius along each axis, so a sphere cast here also hits
                // close to the box corners, where Unity's swept sphere is rounded and would pass
                // by.
                extents += new Vector3(radius, radius, radius);
                float t;
                Vector3 normal;
                if (Enter(origin - center, dir, extents, out t, out normal) && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo.hitCollider = c;
                    hitInfo.hitDistance = t;
                    hitInfo.hitPoint = origin + dir * t;
                    hitInfo.hitNormal = normal;
                }
            }
            return hitInfo.hitCollider != null;
        }

        // Slab test of a ray against a box centred at the origin; false when the ray starts inside.
        static bool Enter(Vector3 o, Vector3 d, Vector3 e, out float t, out Vector3 normal)
        {
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            normal = Vector3.zero;
            t = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float ea = axis == 0 ? e.x : axis == 1 ? e.y : e.z;
                if (System.Math.Abs(da) < 1e-8f)
                {
                    if (oa < -ea || oa > ea)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-ea - oa) / da;
                float t2 = (ea - oa) / da;
                float near = t1 < t2 ? t1 : t2;
                float far = t1 < t2 ? t2 : t1;
                if (near > tmin)
                {
                    tmin = near;
                    float sign = da > 0f ? -1f : 1f;
                    normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
                }
                if (far < tmax)
                {
                    tmax = far;
                }
            }
            if (tmin > tmax || tmin < 0f)
            {
                return false;
            }
            t = tmin;
            return true;
        }
    }
}
