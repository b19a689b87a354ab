// Stand-in for Unity's UnityEngine.Application: the platform, opening links (logged) and quitting
// (logged; OnApplicationQuit is sent and the player loop ends).
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.SendToAll("OnApplicationQuit");
            EngineHost.RequestQuit();
        }
    }
}
