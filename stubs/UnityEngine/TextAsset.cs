// Stand-in for Unity's UnityEngine.TextAsset: a text file of the game's Resources folder.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;

        internal TextAsset(string name, string content)
        {
            objectName = name;
            this.content = content;
        }

        public string text
        {
            get { return content; }
        }
    }
}
