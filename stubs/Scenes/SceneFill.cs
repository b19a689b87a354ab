// Part of the scene and prefab stand-in: gives each serialized field that the table left unset what
// a scene of blank objects would give it. A reference to an object: the scene's one object of that
// type if there is one, else a new blank placeholder (a new inactive child carrying that component;
// a blank asset for art); an array or List of objects: blank placeholders in the slots the table
// made, else empty; a string: ""; a value array or List: empty; a [Serializable] class: a new
// instance if unset, its fields filled the same way. Fields hidden from the inspector get no object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Scenes
{
    internal static class SceneFill
    {
        const int MaxDepth = 7;

        // Fields the table leaves None, as a scene does for those the code sets at run time.
        internal static readonly HashSet<FieldInfo> LeftNone = new HashSet<FieldInfo>();

        static List<Component> tableMade;
        static List<Component> placeholders;

        /// <summary>
        /// Unlike a Unity scene, where an unassigned object reference stays None, each game
        /// component made from the table gets such fields filled with objects that Unity would not
        /// have made.
        /// </summary>
        internal static void Fill(List<GameObject> made)
        {
            tableMade = new List<Component>();
            placeholders = new List<Component>();
            foreach (GameObject go in made)
            {
                tableMade.AddRange(go.components);
            }
            foreach (Component c in tableMade.ToArray())
            {
                if (IsGameType(c.GetType()))
                {
                    FillFields(c, c.gameObject, 0);
                }
            }
            tableMade = null;
            placeholders = null;
        }

        internal static bool IsGameType(Type type)
        {
            return type.Namespace == null || !type.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
        }

        // The fields Unity serializes: public ones, and private ones marked [SerializeField].
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && IsGameType(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    {
                        yield return f;
                    }
                }
            }
        }

        static void FillFields(object target, GameObject owner, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                // Unity serializes [HideInInspector] fields like any other and the flag only hides
                // them in the editor, so skipping them here is this stub's own rule.
                bool hidden = f.IsDefined(typeof(HideInInspector), false);
                object value = f.GetValue(target);
                Type type = f.FieldType;
                if (type == typeof(string))
                {
                    if (value == null)
                    {
                        f.SetValue(target, "");
                    }
                }
                else if (typeof(Object).IsAssignableFrom(type))
                {
                    if (!hidden && !LeftNone.Contains(f) && (Object)value == null && ReferenceEquals(value, null))
                    {
                        f.SetValue(target, Reference(type, owner, f.Name, true, depth));
                    }
                }
                else if (type.IsArray && type.GetArrayRank() == 1)
                {
                    Type element = type.GetElementType();
                    // An array or List is created whatever its element type, while Unity leaves
                    // the field null when it cannot serialize the elements, such as dictionaries.
                    if (value == null)
                    {
                        f.SetValue(target, Array.CreateInstance(element, 0));
                    }
                    else if (!hidden)
                    {
                        FillSlots((IList)value, element, owner, f.Name, depth);
                    }
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (value == null)
                    {
                        f.SetValue(target, Activator.CreateInstance(type));
                    }
                    else if (!hidden)
                    {
                        FillSlots((IList)value, type.GetGenericArguments()[0], owner, f.Name, depth);
                    }
                }
                else if (IsSerializableClass(type) && depth < MaxDepth)
                {
                    if (value == null)
                    {
                        value = Activator.CreateInstance(type, true);
                        f.SetValue(target, value);
                    }
                    FillFields(value, owner, depth + 1);
                }
            }
        }

        /// <summary>
        /// Only classes qualify: Unity also serializes [Serializable] structs and gives their
        /// string fields "", which a struct field here never gets.
        /// </summary>
        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)
                && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // The slots the table made (an array of a given length, a List with null items) get
        // placeholders of their own.
        static void FillSlots(IList items, Type element, GameObject owner, string name, int depth)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null && IsSerializableClass(element) && depth < MaxDepth)
                {
                    FillFields(items[i], owner, depth + 1);
                }
                if (items[i] != null && !(items[i] is Object && (Object)items[i] == null))
                {
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(element))
                {
                    items[i] = Reference(element, owner, name + i, false, depth);
                }
                else if (IsSerializableClass(element) && depth < MaxDepth)
                {
                    object instance = Activator.CreateInstance(element, true);
                    items[i] = instance;
                    FillFields(instance, owner, depth + 1);
                }
            }
        }

        static Object Reference(Type type, GameObject owner, string name, bool shared, int depth)
        {
            if (type == typeof(GameObject))
            {
                return Placeholder(owner, name);
            }
            if (!typeof(Component).IsAssignableFrom(type))
            {
                return BlankAsset(type);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                GameObject go = Placeholder(owner, name);
                if (type == typeof(RectTransform) && !(go.transform is RectTransform))
                {
                    go.AddComponent<RectTransform>();
                }
                return go.transform;
            }
            if (shared)
            {
                Component one = TheOne(tableMade, type);
                if (one == null && IsGameType(type))
                {
                    one = TheOne(placeholders, type);
                }
                if (one != null)
                {
                    return one;
                }
            }
            GameObject holder = Placeholder(owner, name);
            Component c = holder.AddComponent(type);
            placeholders.Add(c);
            if (IsGameType(type) && depth < MaxDepth)
            {
                FillFields(c, holder, depth + 1);
            }
            return c;
        }

        static Component TheOne(List<Component> components, Type type)
        {
            Component found = null;
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    if (found != null)
                    {
                        return null;
                    }
                    found = c;
                }
            }
            return found;
        }

        // A new inactive child; under a UI object it is a UI object too (a RectTransform).
        static GameObject Placeholder(GameObject owner, string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            if (owner.transform is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        static Object BlankAsset(Type type)
        {
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            return (Object)Activator.CreateInstance(type, true);
        }
    }
}
