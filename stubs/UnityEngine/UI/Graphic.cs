// Stand-in for Unity's UnityEngine.UI.Graphic (colour, raycast flag and material are kept; nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color;
        private bool m_RaycastTarget;
        private Material m_Material;

        protected Graphic()
        {
            m_Color = Color.white;
            m_RaycastTarget = true;
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public Material material
        {
            // Null until set in this stub, whereas Unity returns the default UI material when none
            // is set.
            get { return m_Material; }
            set { m_Material = value; }
        }
    }
}
