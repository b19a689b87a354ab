// Stand-in for Unity's UnityEngine.Events.UnityAction (the zero-argument callback of a UnityEvent).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
