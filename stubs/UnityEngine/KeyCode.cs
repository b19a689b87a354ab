// Stand-in for Unity's UnityEngine.KeyCode (only the keys the game reads, with Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97,
        C = 99,
        D = 100,
        S = 115,
        W = 119,
        X = 120,
        Z = 122
    }
}
