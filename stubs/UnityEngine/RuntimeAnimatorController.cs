// Stand-in for Unity's UnityEngine.RuntimeAnimatorController (an asset; a blank placeholder here).
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController()
        {
        }
    }
}
