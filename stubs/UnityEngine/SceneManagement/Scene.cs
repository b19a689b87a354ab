// Stand-in for Unity's UnityEngine.SceneManagement.Scene: the loaded scene's name and build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        internal int index;

        public string name
        {
            get { return sceneName; }
        }

        public int buildIndex
        {
            get { return index; }
        }
    }
}
