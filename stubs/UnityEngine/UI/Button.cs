// Stand-in for Unity's UnityEngine.UI.Button (onClick keeps its listeners; Invoke runs them).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// No pointer or submit handling here, so unlike Unity's Button, clicks never reach onClick.
    /// </summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
            public ButtonClickedEvent()
            {
            }
        }

        private ButtonClickedEvent m_OnClick;

        public Button()
        {
            m_OnClick = new ButtonClickedEvent();
        }

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }
}
