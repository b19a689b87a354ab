using UnityEngine;
using UnityEngine.UI;

namespace TankIO
{
    /// <summary>
    /// One row of the host-room list (HostGameManager.roomItemList). Setting RoomInfo shows the
    /// room and puts the row in the list; setting null takes the row out of the list and destroys
    /// it. The join button enters the room's id in the join field and joins as the join popup does.
    /// </summary>
    public class RoomItem : MonoBehaviour
    {
        public Text roomIDTxt;
        public Text roomNameTxt;
        public Text masterNameTxt;
        public Text playerCountTxt;
        public Text arenaNameTxt;
        // Shown when the room has a password.
        public GameObject lockObj;
        public Button joinBtn;

        private RoomInfo roomInfo;

        public RoomInfo RoomInfo
        {
            get
            {
                return roomInfo;
            }
            set
            {
                roomInfo = value;
                OnChangeRoomInfo();
            }
        }

        void Awake()
        {
            joinBtn.onClick.AddListener(PressJoin);
        }

        private void OnChangeRoomInfo()
        {
            HostGameManager hostGameManager = PhotonNetworkMainMenu.Instance.hostGameManager;
            if (roomInfo == null)
            {
                hostGameManager.roomItemList.Remove(transform);
                Destroy(gameObject);
                return;
            }
            if (!hostGameManager.roomItemList.Contains(transform))
            {
                hostGameManager.roomItemList.Add(transform);
            }

            // Host rooms are "HOST|<id>" with the properties PhotonNetworkMainMenu.CreateHostRoom sets.
            roomIDTxt.text = roomInfo.Name.Split('|')[1];
            roomNameTxt.text = (string)roomInfo.CustomProperties["roomName"];
            masterNameTxt.text = (string)roomInfo.CustomProperties["masterClientRoom"];
            playerCountTxt.text = roomInfo.PlayerCount + "/" + roomInfo.MaxPlayers;
            arenaNameTxt.text = GameSparksManager.Instance.configGame.arenaName[(byte)roomInfo.CustomProperties["mapID"]];
            lockObj.SetActive(!string.IsNullOrEmpty((string)roomInfo.CustomProperties["roomPass"]));
        }

        private void PressJoin()
        {
            HostGameManager hostGameManager = PhotonNetworkMainMenu.Instance.hostGameManager;
            hostGameManager.IDRoomField.text = roomIDTxt.text;
            hostGameManager.PressJoinRoom();
        }
    }
}
