// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger (only referenced as a component type).
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        public EventTrigger()
        {
        }
    }
}
