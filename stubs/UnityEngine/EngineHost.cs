// Stand-in for the Unity player itself: the host that loads scenes and runs the player loop
// (Awake, OnEnable, Start, FixedUpdate, physics, Update, Invoke, coroutines, LateUpdate, destroys)
// at a fixed time step. Tests and the example drive it; nothing here is part of Unity's API.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // One frame of game time: Time.deltaTime is always this.
        public const float FrameTime = 0.02f;

        // Lines the game logged (Debug.Log, errors, exceptions thrown by messages), in order.
        public static readonly List<string> Log = new List<string>();
        // Exceptions thrown by the game's messages and callbacks; the loop logs them and goes on, as Unity does.
        public static readonly List<Exception> Exceptions = new List<Exception>();
        // Application.Quit was called: Run stops.
        public static bool QuitRequested { get; private set; }
        public static int FrameCount { get; private set; }

        public static event Action Resetting;

        internal static float time;
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static List<Action> posted = new List<Action>();
        static List<GameObject> loading;
        internal static bool buildingAsset;

        static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

        public static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            sceneObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroyQueue.Clear();
            posted.Clear();
            loading = null;
            buildingAsset = false;
            time = 0f;
            FrameCount = 0;
            QuitRequested = false;
            Input.tapFrame = -1;
            Log.Clear();
            Exceptions.Clear();
            PlayerPrefs.Clear();
            SceneManager.ResetState();
            Resources.ResetState();
            Physics.ResetState();
            if (Resetting != null)
            {
                Resetting();
            }
        }

        internal static void RequestQuit()
        {
            QuitRequested = true;
        }

        // A tap on the screen: Input's first button ("Fire1") goes down in the next frame and up in the one after.
        public static void Tap()
        {
            Input.tapFrame = FrameCount + 1;
        }

        public static void Post(Action action)
        {
            posted.Add(action);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.0001);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            int frames = (int)Math.Ceiling(maxSeconds / FrameTime - 0.0001);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                if (done())
                {
                    return true;
                }
                Frame();
            }
            return done();
        }

        public static void Frame()
        {
            FrameCount++;
            time += FrameTime;

            List<Action> now = posted;
            posted = new List<Action>();
            foreach (Action action in now)
            {
                Guard(action);
            }

            SceneManager.LoadPending();

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.awakened && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    CallStart(mb);
                }
            }

            // FixedUpdate and the physics step run exactly once per frame here. Unity runs them
            // zero or more times per frame, depending on how much time has passed against its
            // fixed time step.
            CallAll("FixedUpdate");
            Physics.Step(FrameTime);
            CallAll("Update");
            RunInvocations();
            Coroutine.ResumeAll();
            CallAll("LateUpdate");
            RunDestroyQueue();
        }

        public static void SendToAll(string methodName, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.gameObject.activeInHierarchy && !mb.destroyed)
                {
                    SendMessageTo(mb, methodName, args);
                }
            }
        }

        // --- messages --------------------------------------------------------------------------

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            string key = type.FullName + "|" + name + "|" + argCount;
            MethodInfo found;
            if (messageCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            messageCache[key] = found;
            return found;
        }

        // Calls a message by name if the component has it; true when it had one.
        internal static bool SendMessageTo(Component target, string methodName, object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), methodName, args.Length);
            if (m == null && args.Length == 1)
            {
                m = FindMessage(target.GetType(), methodName, 0);
                if (m != null)
                {
                    args = new object[0];
                }
            }
            if (m == null)
            {
                return false;
            }
            object result = Invoke(m, target, args);
            if (result is System.Collections.IEnumerator && target is MonoBehaviour)
            {
                ((MonoBehaviour)target).StartCoroutine((System.Collections.IEnumerator)result);
            }
            return true;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    MethodInfo m = FindMessage(mb.GetType(), message, 0);
                    if (m != null)
                    {
                        Invoke(m, mb, new object[0]);
                    }
                }
            }
        }

        static void CallStart(MonoBehaviour mb)
        {
            SendMessageTo(mb, "Start", new object[0]);
        }

        // --- life cycle ------------------------------------------------------------------------

        // Objects made while a scene or prefab is being built wake together when it is done;
        // a prefab's objects are assets, outside the scene. Builds may nest (a scene loading a prefab).
        internal static void BeginLoad(bool asset, out List<GameObject> previous, out bool previousAsset)
        {
            previous = loading;
            previousAsset = buildingAsset;
            loading = new List<GameObject>();
            buildingAsset = asset;
        }

        internal static List<GameObject> EndLoad(List<GameObject> previous, bool previousAsset)
        {
            List<GameObject> made = loading;
            loading = previous;
            buildingAsset = previousAsset;
            return made;
        }

        internal static List<GameObject> Loading
        {
            get { return loading; }
        }

        internal static void Wake(List<GameObject> made)
        {
            foreach (GameObject go in made)
            {
                if (go.transform.parent == null)
                {
                    go.RefreshActive(true);
                }
            }
        }

        internal static void Track(GameObject go)
        {
            if (!go.isAsset)
            {
                sceneObjects.Add(go);
            }
            if (loading != null)
            {
                loading.Add(go);
            }
        }

        internal static bool IsLoading
        {
            get { return loading != null; }
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.awakened)
            {
                mb.awakened = true;
                if (!behaviours.Contains(mb))
                {
                    behaviours.Add(mb);
                }
                SendMessageTo(mb, "Awake", new object[0]);
            }
        }

        internal static void Schedule(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<float, Object>(time + delay, obj));
        }

        static void RunDestroyQueue()
        {
            List<KeyValuePair<float, Object>> due = destroyQueue.FindAll(p => p.Key <= time + 0.00001f);
            destroyQueue.RemoveAll(p => p.Key <= time + 0.00001f);
            foreach (KeyValuePair<float, Object> p in due)
            {
                p.Value.DestroyNow();
            }
        }

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.owner.destroyed)
                {
                    invocations.Remove(inv);
                    continue;
                }
                if (inv.due > time + 0.00001f || !invocations.Contains(inv))
                {
                    continue;
                }
                if (inv.repeat > 0f)
                {
                    inv.due += inv.repeat;
                }
                else
                {
                    invocations.Remove(inv);
                }
                SendMessageTo(inv.owner, inv.method, new object[0]);
            }
        }
    }

    internal sealed class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public float due;
        public float repeat;
    }
}
