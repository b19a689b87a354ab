// Stand-in for Unity's UnityEngine.SpriteRenderer (a Renderer; draws nothing).
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
    }
}
