using UnityEngine;

namespace TankIO
{
    public class PhotonNetworkManager : MonoBehaviour
    {
        public enum TypeOfRoom
        {
            HOST,
            RANDOM,
            TUTORIAL
        }

        public static PhotonNetworkManager Instance;

        // The room the player was in, and the host room the player created (set by PhotonNetworkMainMenu).
        public static string oldRoom;
        public static string myRoomCreate;

        // The kind of room the player is going to.
        public TypeOfRoom typeOfRoom = TypeOfRoom.RANDOM;

        void Awake()
        {
            Instance = this;
        }

        // The Photon user is the GameSparks player: the same id (friends are found by it) and name.
        public static void CustomAuthentication()
        {
            PhotonNetwork.AuthValues = new AuthenticationValues(GameSparksManager.Instance.applicationUser.userID);
            PhotonNetwork.playerName = GameSparksManager.Instance.applicationUser.displayName;
        }

        public static void ConnectPhoton()
        {
            if (!PhotonNetwork.connected)
            {
                // The region the player picked last time.
                MainMenu.instand.PickServer(PlayerPrefs.GetInt("regionID", 0));
                PhotonNetwork.ConnectUsingSettings(GameSparksManager.Instance.appVersion);
            }
        }

        // MainMenu.PressSelectRegionPing disconnects to change the region: connect again to the new one.
        void OnDisconnectedFromPhoton()
        {
            if (MainMenu.instand.isChangeServer)
            {
                ConnectPhoton();
            }
        }

        void OnJoinedLobby()
        {
            if (MainMenu.instand.isChangeServer)
            {
                MainMenu.instand.isChangeServer = false;
                MainMenu.instand.popupSelectRegion.gameObject.SetActive(false);
            }
        }
    }
}
