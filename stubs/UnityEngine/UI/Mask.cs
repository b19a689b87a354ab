// Stand-in for Unity's UnityEngine.UI.Mask (only referenced as a component type).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
        public Mask()
        {
        }
    }
}
