// Stand-in for Unity's UnityEngine.Canvas (a Behaviour; lays out and draws nothing).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases()
        {
        }
    }
}
