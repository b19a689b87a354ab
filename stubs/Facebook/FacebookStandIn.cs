// Stand-in control, not part of the SDK: how the player answers the app request dialogs. Tests use it.
using UnityEngine;

namespace Facebook.Unity
{
    public static class FacebookStandIn
    {
        static FacebookStandIn()
        {
            EngineHost.Resetting += () => CancelDialogs = false;
        }

        // The player closes each app request dialog without sending it.
        public static bool CancelDialogs;
    }
}
