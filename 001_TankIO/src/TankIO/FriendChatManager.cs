/*
 * Declares an empty MonoBehaviour in the TankIO namespace with no members.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    public class FriendChatManager : MonoBehaviour
    {

    }
}
