// Stand-in for Unity's UnityEngine.UI.Slider (value kept within 0..maxValue; nothing is drawn).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        // minValue keeps Unity's default of 0 (the game never sets it).
        private float m_MinValue;
        private float m_MaxValue;
        private float m_Value;

        public Slider()
        {
            m_MinValue = 0f;
            m_MaxValue = 1f;
            m_Value = 0f;
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                m_Value = Mathf.Clamp(m_Value, m_MinValue, m_MaxValue);
            }
        }

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
        }
    }
}
