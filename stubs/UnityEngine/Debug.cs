// Stand-in for Unity's UnityEngine.Debug: the console is standard output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Write(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            EngineHost.Write("Error: " + (message == null ? "Null" : message.ToString()));
        }
    }
}
