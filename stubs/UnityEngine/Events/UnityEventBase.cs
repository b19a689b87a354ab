// Stand-in for Unity's UnityEngine.Events.UnityEventBase (holds the runtime listeners of an event).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_Calls = new List<Delegate>();

        protected UnityEventBase()
        {
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }
    }
}
