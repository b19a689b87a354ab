// Stand-in for Unity's UnityEngine.UI.Text (keeps its string; no font, nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string m_Text;

        public Text()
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
