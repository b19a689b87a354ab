// Stand-in for the game's UnityEveryplayManager, its wrapper over the Everyplay video-recording SDK:
// recording is not supported here, so every call does nothing.
using UnityEngine.UI;

public static class UnityEveryplayManager
{
    public static bool IsRecordingSupported()
    {
        return false;
    }

    public static void InitializeThumbnail(Image thumbnail)
    {
    }

    public static void StartRecord()
    {
    }

    public static void TakeThumbnail()
    {
    }

    public static void StopRecord()
    {
    }

    public static void Share()
    {
    }
}
