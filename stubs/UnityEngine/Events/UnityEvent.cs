// Stand-in for Unity's UnityEngine.Events.UnityEvent (runtime listeners, invoked in the order they were added).
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void Invoke()
        {
            // Listeners added or removed while the event runs take effect from the next Invoke.
            Delegate[] calls = m_Calls.ToArray();
            for (int i = 0; i < calls.Length; i++)
            {
                ((UnityAction)calls[i])();
            }
        }
    }
}
