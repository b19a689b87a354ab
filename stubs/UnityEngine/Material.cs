// Stand-in for Unity's UnityEngine.Material (an asset; a blank placeholder here).
namespace UnityEngine
{
    public class Material : Object
    {
        internal Material()
        {
        }
    }
}
