// Stand-in for Unity's UnityEngine.WWW (no network traffic: done at once, so `yield return www` goes on at once; the texture is a blank Texture2D).
namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly Texture2D blank = new Texture2D();

        public WWW(string url)
        {
        }

        public Texture2D texture
        {
            get { return blank; }
        }

        public override bool keepWaiting
        {
            get { return false; }
        }
    }
}
