// Stand-in for Unity's UnityEngine.UI.InputField (keeps its text; no keyboard).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        private string m_Text;

        public InputField()
        {
            m_Text = "";
        }

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
