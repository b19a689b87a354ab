// Stand-in for Unity's UnityEngine.MeshCollider: no mesh here, so its bounds are the unit box.
namespace UnityEngine
{
    public sealed class MeshCollider : Collider
    {
    }
}
