// Stand-in for Unity's UnityEngine.EventSystems.IDropHandler.
namespace UnityEngine.EventSystems
{
    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
