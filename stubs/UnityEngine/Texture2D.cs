// Stand-in for Unity's UnityEngine.Texture2D (a blank 8x8 texture, the size Unity gives a texture without image data).
namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        internal Texture2D()
        {
            texWidth = 8;
            texHeight = 8;
        }
    }
}
