/*
 * Holds a serialized ServerChatManager reference and has no behaviour of its own.
 */
namespace TankIO
{
    using UnityEngine;

    using Debug = UnityEngine.Debug;

    public class ChatManager : MonoBehaviour
    {
        public ServerChatManager serverChatManager;
    }
}
