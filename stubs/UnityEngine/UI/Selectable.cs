// Stand-in for Unity's UnityEngine.UI.Selectable (interactable flag and target image; no input, no transitions).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool m_Interactable;
        private Image m_Image;

        public Selectable()
        {
            m_Interactable = true;
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // A control made in the editor targets the Image on its own GameObject (created with it);
        // the stand-in finds or adds that Image on first use.
        public Image image
        {
            get
            {
                if (m_Image == null)
                {
                    m_Image = GetComponent<Image>();
                    if (m_Image == null)
                    {
                        m_Image = gameObject.AddComponent<Image>();
                    }
                }
                return m_Image;
            }
            set { m_Image = value; }
        }
    }
}
