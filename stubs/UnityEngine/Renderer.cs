// Stand-in for Unity's UnityEngine.Renderer (keeps its material; draws nothing).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
    }
}
