// Stand-in for the GameSparks SDK's GameSparksUnity, the boot component a scene holds: its Start makes the SDK available on the next frame.
using GameSparks.Core;
using UnityEngine;

public class GameSparksUnity : MonoBehaviour
{
    void Start()
    {
        EngineHost.Post(GS.BecomeAvailable);
    }
}
