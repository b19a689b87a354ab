// Part of the Object.Instantiate stand-in: copies a GameObject with its children and components.
// Serialized fields are copied as Unity copies them: references to objects inside the original
// point at their copies, [Serializable] classes and lists are copied by value, anything else keeps
// what the new component's constructor gave it. The copies wake (Awake, OnEnable) before it returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Scenes;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject source, Transform parent, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> previous;
            bool previousAsset;
            EngineHost.BeginLoad(false, out previous, out previousAsset);
            GameObject copy;
            List<GameObject> made;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation.Value;
                }
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                made = EngineHost.EndLoad(previous, previousAsset);
            }
            // During a scene or prefab build the copies are not woken here; they join the build
            // under way and wake with it. Unity runs Awake on an active instantiated object before
            // Instantiate returns.
            if (!EngineHost.IsLoading)
            {
                copy.RefreshActive(true);
            }
            else
            {
                EngineHost.Loading.AddRange(made);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component made;
                if (c is Transform)
                {
                    if (c is RectTransform)
                    {
                        copy.AddComponent<RectTransform>();
                    }
                    made = copy.transform;
                    made.transform.localPosition = ((Transform)c).localPosition;
                    made.transform.localRotation = ((Transform)c).localRotation;
                    made.transform.localScale = ((Transform)c).localScale;
                }
                else
                {
                    made = copy.AddComponent(c.GetType());
                    Behaviour b = c as Behaviour;
                    if (b != null)
                    {
                        ((Behaviour)made).SetEnabledQuietly(b.enabled);
                    }
                }
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            Type type = from.GetType();
            IEnumerable<FieldInfo> fields = SceneFill.IsGameType(type) ? SceneFill.SerializedFields(type) : StateFields(type);
            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(from);
                if (CanCopy(f.FieldType))
                {
                    f.SetValue(to, CopyValue(value, map));
                }
            }
        }

        // The state of the engine's own components (a Text's text, an Image's sprite...).
        static IEnumerable<FieldInfo> StateFields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly)
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool CanCopy(Type type)
        {
            // Every value type counts as copyable here. Unity's serializer skips a custom struct
            // that lacks [Serializable], so in Unity such a field keeps the new component's
            // constructor value.
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            // A jagged array or a list of lists passes this check when its innermost element type
            // does. Unity does not serialize nested collections, so Instantiate leaves such fields
            // at the new component's constructor value.
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return CanCopy(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return CanCopy(type.GetGenericArguments()[0]);
            }
            return SceneFill.IsSerializableClass(type);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            object instance = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
