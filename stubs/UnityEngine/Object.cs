// Stand-in for Unity's UnityEngine.Object: names, Unity's null check of destroyed objects,
// Instantiate (a copy of the object with its children and components), Destroy at the end of
// the frame, DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object is marked by a flag, which the null check, the equality operators and the
    /// bool conversion read, and Instantiate hands GameObjects and their components to Cloner.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        internal string objectName = "";

        public string name
        {
            // A destroyed object still gives its stored name here, where Unity throws a
            // MissingReferenceException.
            get { return NameOf(); }
            set { SetName(value); }
        }

        internal virtual string NameOf()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // --- Instantiate ---------------------------------------------------------------------

        public static Object Instantiate(Object original)
        {
            return Copy(original, null, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Copy(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Copy(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Copy(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Copy(original, parent, null, null);
        }

        static Object Copy(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            Component sourceComponent = original as Component;
            if (source == null && sourceComponent != null)
            {
                source = sourceComponent.gameObject;
            }
            if (source == null)
            {
                Object asset = (Object)original.MemberwiseClone();
                asset.objectName = original.name + "(Clone)";
                return asset;
            }
            GameObject copy = Cloner.Clone(source, parent, position, rotation);
            if (sourceComponent != null)
            {
                int index = source.components.IndexOf(sourceComponent);
                return copy.components[index];
            }
            return copy;
        }

        // --- Destroy ---------------------------------------------------------------------------

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            EngineHost.Schedule(obj, t);
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        // --- Find ------------------------------------------------------------------------------

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.sceneObjects)
            {
                if (type.IsAssignableFrom(typeof(GameObject)) && go.activeInHierarchy && !go.destroyed)
                {
                    return go;
                }
                if (!go.activeInHierarchy || go.destroyed)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only components are gathered, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
        /// array here, while Unity returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.sceneObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.destroyed)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is T && !c.destroyed)
                    {
                        found.Add((T)(Object)c);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
