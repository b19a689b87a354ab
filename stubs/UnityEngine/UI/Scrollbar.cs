// Stand-in for Unity's UnityEngine.UI.Scrollbar (only referenced as a component type).
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public Scrollbar()
        {
        }
    }
}
