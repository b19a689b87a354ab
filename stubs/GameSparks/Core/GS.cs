// Stand-in for the GameSparks SDK's GameSparks.Core.GS (availability of the SDK; GameSparksUnity makes it available).
using System;
using UnityEngine;

namespace GameSparks.Core
{
    /// <summary>
    /// Availability only ever turns true in this stub; the SDK also passes false when it becomes
    /// unavailable.
    /// </summary>
    public static class GS
    {
        static GS()
        {
            EngineHost.Resetting += Clear;
        }

        public static bool Available { get; private set; }

        public static Action<bool> GameSparksAvailable { get; set; }

        internal static void BecomeAvailable()
        {
            if (Available)
            {
                return;
            }
            Available = true;
            if (GameSparksAvailable != null)
            {
                GameSparksAvailable(true);
            }
        }

        internal static void Clear()
        {
            Available = false;
            GameSparksAvailable = null;
        }
    }
}
