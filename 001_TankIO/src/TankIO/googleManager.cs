using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The main menu's hook for Google Play services (sign-in, achievements and leaderboards, whose
    /// ids are in GPGSIds). The game calls nothing on it: MainMenu only holds it.
    /// </summary>
    public class googleManager : MonoBehaviour
    {
    }
}
