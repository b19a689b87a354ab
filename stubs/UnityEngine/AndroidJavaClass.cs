// Stand-in for Unity's UnityEngine.AndroidJavaClass (there is no Java here: calls give default values).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
