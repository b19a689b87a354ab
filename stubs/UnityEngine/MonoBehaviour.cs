// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of the game's scripts, with coroutines
// and Invoke on game time. The engine calls its messages (Awake, Start, Update...) by name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutine.Stop(this, routine);
        }

        // Unity stops by name only what was started by name (StartCoroutine(string)), which this
        // game never does: so this stops nothing, as in Unity.
        public void StopCoroutine(string methodName)
        {
        }

        public void StopAllCoroutines()
        {
            Coroutine.StopAllOf(this);
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.invocations.Add(new Invocation { owner = this, method = methodName, due = Time.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invocations.Add(new Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.invocations.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
