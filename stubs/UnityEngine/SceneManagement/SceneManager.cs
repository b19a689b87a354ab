// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: scenes come from the scene table
// (stubs/Scenes). A load happens at the start of the next frame: every object not kept by
// DontDestroyOnLoad is destroyed, then the table builds the new scene.
using Scenes;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Until the first load, the active scene has an empty name and index -1, unlike in Unity,
        /// where a scene is always loaded.
        /// </summary>
        static Scene active = new Scene { sceneName = "", index = -1 };
        static string pending;
        static AsyncOperation pendingAsync;

        internal static void ResetState()
        {
            active = new Scene { sceneName = "", index = -1 };
            pending = null;
            pendingAsync = null;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            if (SceneTable.IndexOf(sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = sceneName;
            pendingAsync = null;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(SceneTable.NameOf(sceneBuildIndex));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            pendingAsync = new AsyncOperation { allowSceneActivation = true };
            return pendingAsync;
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            if (pendingAsync != null)
            {
                // Progress jumps to 0.9 in one frame, while in Unity it climbs over several frames
                // as the scene loads.
                pendingAsync.progressValue = 0.9f;
                if (!pendingAsync.allowSceneActivation)
                {
                    return;
                }
            }
            string name = pending;
            AsyncOperation op = pendingAsync;
            pending = null;
            pendingAsync = null;
            foreach (GameObject go in EngineHost.sceneObjects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad)
                {
                    go.DestroyNow();
                }
            }
            active = new Scene { sceneName = name, index = SceneTable.IndexOf(name) };
            SceneTable.Build(name);
            if (op != null)
            {
                op.progressValue = 1f;
                op.isDone = true;
            }
        }
    }
}
