// Stand-in for Unity's UnityEngine.AudioClip (an asset; a blank placeholder here).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }
}
