// Stand-in for Unity's UnityEngine.Texture (an asset with a size; holds no pixels).
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int texWidth;
        internal int texHeight;

        internal Texture()
        {
        }

        public virtual int width
        {
            get { return texWidth; }
        }

        public virtual int height
        {
            get { return texHeight; }
        }
    }
}
