// Stand-in for Unity's UnityEngine.LayerMask: a bit per layer.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }
}
