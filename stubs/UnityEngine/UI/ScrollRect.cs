// Stand-in for Unity's UnityEngine.UI.ScrollRect (keeps its scroll position and its content; no content is laid out).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private float m_VerticalNormalizedPosition;
        private float m_HorizontalNormalizedPosition;
        private RectTransform m_Content;

        public ScrollRect()
        {
            // A list starts scrolled to its top left: vertical 1, horizontal 0.
            m_VerticalNormalizedPosition = 1f;
            m_HorizontalNormalizedPosition = 0f;
        }

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_HorizontalNormalizedPosition; }
            set { m_HorizontalNormalizedPosition = value; }
        }
    }
}
