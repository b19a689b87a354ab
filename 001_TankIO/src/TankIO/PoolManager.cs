using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// Object pool keyed by prefab. Spawn reuses an inactive copy of the prefab (or makes one) and
    /// sends it "OnSpawn"; Despawn sends "OnDespawn" and puts it back to sleep in its pool, at once
    /// or after a delay.
    /// </summary>
    public static class PoolManager
    {
        // The sleeping copies of each prefab.
        private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
        // The prefab each copy was made from.
        private static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
        // Delayed despawns: the copy and the time it goes back to its pool.
        private static List<KeyValuePair<GameObject, float>> pending = new List<KeyValuePair<GameObject, float>>();
        private static DespawnRunner runner;

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            GameObject obj = null;
            List<GameObject> pool;
            if (pools.TryGetValue(prefab, out pool))
            {
                // Copies destroyed with their scene are skipped.
                while (obj == null && pool.Count > 0)
                {
                    obj = pool[pool.Count - 1];
                    pool.RemoveAt(pool.Count - 1);
                }
            }
            if (obj == null)
            {
                obj = Object.Instantiate(prefab, position, rotation);
                prefabOf[obj] = prefab;
            }
            else
            {
                obj.transform.position = position;
                obj.transform.rotation = rotation;
                obj.SetActive(true);
            }
            obj.SendMessage("OnSpawn", null);
            return obj;
        }

        public static void Despawn(GameObject obj, float delay)
        {
            if (delay <= 0f)
            {
                DespawnNow(obj);
                return;
            }
            float time = Time.time + delay;
            // A copy already due earlier keeps its time: callers may ask again every frame.
            for (int i = 0; i < pending.Count; i++)
            {
                if (pending[i].Key == obj)
                {
                    if (time < pending[i].Value)
                    {
                        pending[i] = new KeyValuePair<GameObject, float>(obj, time);
                    }
                    return;
                }
            }
            pending.Add(new KeyValuePair<GameObject, float>(obj, time));
            if (runner == null)
            {
                GameObject go = new GameObject("PoolManager");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DespawnRunner>();
            }
        }

        // Destroys every copy sleeping in a pool; with destroyPending, also those waiting for a
        // delayed despawn.
        public static void DestroyAllInactive(bool destroyPending)
        {
            foreach (List<GameObject> pool in pools.Values)
            {
                foreach (GameObject obj in pool)
                {
                    if (obj != null)
                    {
                        prefabOf.Remove(obj);
                        Object.Destroy(obj);
                    }
                }
                pool.Clear();
            }
            if (destroyPending)
            {
                foreach (KeyValuePair<GameObject, float> item in pending)
                {
                    if (item.Key != null)
                    {
                        prefabOf.Remove(item.Key);
                        Object.Destroy(item.Key);
                    }
                }
                pending.Clear();
            }
        }

        // Forgets every pool: copies still out stay in the scene and are no longer pooled.
        public static void DestroyAllPools()
        {
            pools.Clear();
            prefabOf.Clear();
            pending.Clear();
        }

        private static void DespawnNow(GameObject obj)
        {
            for (int i = 0; i < pending.Count; i++)
            {
                if (pending[i].Key == obj)
                {
                    pending.RemoveAt(i);
                    break;
                }
            }
            if (obj == null)
            {
                return;
            }
            if (obj.activeSelf)
            {
                obj.SendMessage("OnDespawn", null);
                obj.SetActive(false);
            }
            GameObject prefab;
            if (!prefabOf.TryGetValue(obj, out prefab))
            {
                return;
            }
            List<GameObject> pool;
            if (!pools.TryGetValue(prefab, out pool))
            {
                pool = new List<GameObject>();
                pools[prefab] = pool;
            }
            if (!pool.Contains(obj))
            {
                pool.Add(obj);
            }
        }

        // Runs the delayed despawns on game time.
        private class DespawnRunner : MonoBehaviour
        {
            void Update()
            {
                foreach (KeyValuePair<GameObject, float> item in pending.ToArray())
                {
                    if (item.Value <= Time.time)
                    {
                        DespawnNow(item.Key);
                    }
                }
            }
        }
    }
}
