// Stand-in for Unity's UnityEngine.GameObject: components, a Transform tree, active state
// (activeSelf / activeInHierarchy, with Awake, OnEnable and OnDisable as Unity calls them),
// tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Active state, components and the Transform tree live in plain fields and lists here, and the
    /// lifecycle calls go through EngineHost.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool wasActiveInHierarchy;
        internal bool keepOnLoad;
        internal bool isAsset;
        Transform transformRef;

        /// <summary>
        /// Any string is accepted as a tag here because this is a plain field, while Unity's tag
        /// setter throws for a tag that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored as the layer here, while Unity accepts only 0 to 31 and logs an error
        /// for anything else.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            objectName = name;
            isAsset = EngineHost.buildingAsset;
            transformRef = new Transform();
            Attach(transformRef);
            EngineHost.Track(this);
            if (!isAsset && !EngineHost.IsLoading)
            {
                RefreshActive(true);
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return transformRef; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed)
                {
                    return false;
                }
                for (Transform t = transformRef; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            activeSelfFlag = value;
            if (!isAsset && !EngineHost.IsLoading)
            {
                RefreshActive(true);
            }
        }

        // Brings this object and its children in line with activeInHierarchy: Awake and OnEnable on
        // waking, OnDisable (and an end to coroutines) on going to sleep.
        internal void RefreshActive(bool recurse)
        {
            if (destroyed)
            {
                return;
            }
            bool now = activeInHierarchy;
            if (now && !wasActiveInHierarchy)
            {
                wasActiveInHierarchy = true;
                foreach (Component c in components.ToArray())
                {
                    if (!c.destroyed && activeInHierarchy)
                    {
                        EngineHost.Awaken(c);
                        Behaviour b = c as Behaviour;
                        if (b != null && b.enabled && b is MonoBehaviour && activeInHierarchy)
                        {
                            EngineHost.SendMessageTo(b, "OnEnable", new object[0]);
                        }
                    }
                }
            }
            else if (!now && wasActiveInHierarchy)
            {
                wasActiveInHierarchy = false;
                foreach (Component c in components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && mb.awakened)
                    {
                        Coroutine.StopAllOf(mb);
                        if (mb.enabled)
                        {
                            EngineHost.SendMessageTo(mb, "OnDisable", new object[0]);
                        }
                    }
                }
            }
            if (recurse)
            {
                foreach (Transform child in transformRef.children.ToArray())
                {
                    child.gameObject.RefreshActive(true);
                }
            }
        }

        // --- components ------------------------------------------------------------------------

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform)
            {
                // A RectTransform takes the place of the plain Transform, keeping its place in the tree.
                ((Transform)c).TakeOver(transformRef);
                components[components.IndexOf(transformRef)] = c;
                c.owner = this;
                transformRef = (Transform)c;
                return c;
            }
            Attach(c);
            if (!isAsset && !EngineHost.IsLoading && activeInHierarchy)
            {
                EngineHost.Awaken(c);
                Behaviour b = c as Behaviour;
                if (b is MonoBehaviour && b.enabled && activeInHierarchy)
                {
                    EngineHost.SendMessageTo(b, "OnEnable", new object[0]);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transformRef.children)
            {
                Collect(child.gameObject, found);
            }
        }

        // --- messages --------------------------------------------------------------------------

        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    EngineHost.SendMessageTo(c, methodName, new object[] { value });
                }
            }
        }

        // --- find ------------------------------------------------------------------------------

        public static GameObject Find(string name)
        {
            // Only each object's own name is compared, so a path such as "Parent/Child" is not
            // resolved here as Unity's Find resolves it.
            foreach (GameObject go in EngineHost.sceneObjects)
            {
                if (go.activeInHierarchy && go.objectName == name)
                {
                    return go;
                }
            }
            return null;
        }

        // --- destroy ---------------------------------------------------------------------------

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in transformRef.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            if (wasActiveInHierarchy)
            {
                activeSelfFlag = false;
                RefreshActive(false);
            }
            foreach (Component c in components.ToArray())
            {
                c.DestroyComponent();
            }
            if (transformRef.parent != null)
            {
                transformRef.parent.children.Remove(transformRef);
            }
            destroyed = true;
            EngineHost.sceneObjects.Remove(this);
        }
    }
}
