// Part of the scene and prefab stand-in: the small helpers the table's entries build objects with.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Scenes
{
    public static partial class SceneTable
    {
        // A new object under the parent (a UI object when the parent is one), with these components.
        static GameObject Obj(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name);
            if (parent != null && parent is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            go.transform.SetParent(parent, false);
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        // A new UI object (with a RectTransform) under the parent.
        static GameObject UI(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        // A new object under the parent carrying one component, which it returns.
        static T Comp<T>(string name, Transform parent) where T : Component
        {
            return (T)Obj(name, parent, typeof(T)).GetComponent(typeof(T));
        }

        static T Inactive<T>(T component) where T : Component
        {
            component.gameObject.SetActive(false);
            return component;
        }

        // An inspector value of a private serialized field.
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        // Fields of a game type that its scenes and prefabs leave None: the code sets them at run time.
        static void LeaveNone(Type type, params string[] fields)
        {
            foreach (string field in fields)
            {
                SceneFill.LeftNone.Add(type.GetField(field));
            }
        }

        // Blank art, as many as the code needs.
        static T[] Art<T>(int count) where T : Object
        {
            T[] items = new T[count];
            for (int i = 0; i < count; i++)
            {
                items[i] = (T)Activator.CreateInstance(typeof(T), true);
            }
            return items;
        }

        // Data the game kept in an asset, read from a JSON file of the game's Resources folder.
        static T Data<T>(string resource)
        {
            TextAsset text = (TextAsset)Resources.Load(resource);
            return JsonSerializer.Deserialize<T>(text.text, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
