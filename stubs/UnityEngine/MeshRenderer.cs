// Stand-in for Unity's UnityEngine.MeshRenderer (a Renderer; draws nothing).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
