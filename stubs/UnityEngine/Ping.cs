// Stand-in for Unity's UnityEngine.Ping (no network traffic: done at once, time 0).
namespace UnityEngine
{
    public sealed class Ping
    {
        public Ping(string address)
        {
        }

        public bool isDone
        {
            get { return true; }
        }

        public int time
        {
            get { return 0; }
        }
    }
}
