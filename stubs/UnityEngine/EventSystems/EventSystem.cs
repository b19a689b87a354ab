// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (the scene's event system; no input is processed).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // Enabled event systems in the order they were enabled; the first one is current, as in Unity.
        private static List<EventSystem> m_EventSystems = new List<EventSystem>();

        private GameObject m_CurrentSelected;

        static EventSystem()
        {
            EngineHost.Resetting += () => m_EventSystems.Clear();
        }

        public EventSystem()
        {
        }

        public static EventSystem current
        {
            get { return m_EventSystems.Count > 0 ? m_EventSystems[0] : null; }
        }

        // Nothing selects a GameObject here (there is no pointer input), so this stays null.
        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        protected void OnEnable()
        {
            m_EventSystems.Add(this);
        }

        protected void OnDisable()
        {
            m_EventSystems.Remove(this);
        }
    }
}
