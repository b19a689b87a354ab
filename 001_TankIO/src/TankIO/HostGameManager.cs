/*
 * Drives the host-room lobby screen: it lists rooms whose names start with "HOST|", filters them
 * by the search box, and handles creating, editing, joining and leaving rooms. OnEnable shows
 * either the room list or the wait room, depending on whether the client is already in a room. It
 * then starts a coroutine that calls RefreshRoom every 4 seconds. RefreshRoom binds the Photon
 * room list onto RoomItem rows, and Update hides the rows that don't match the search text. The
 * create and edit popups share roomArenaId, a zero-based arena index that is sent to the room as
 * mapID = roomArenaId + 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GameSparks.Api.Responses;

namespace TankIO
{
    public class HostGameManager : MonoBehaviour
    {

        public GameObject roomItemGO;
        public Transform panelListItem;
        public List<Transform> roomItemList;
        public Text serverPingTxt;
        public InputField searchInputField;

        //createJoinRoom panel
        public InputField IDRoomField;
        public InputField roomNameCreateField;
        public InputField roomPassCreateField;
        public InputField roomMaxPlayerCreateField;
        public Text roomArenaNameCreate;
        public int roomArenaId;

        public InputField roomNameEditField;
        public InputField roomPassEditField;
        public InputField roomMaxPlayerEditField;
        public Text roomArenaNameEdit;

        public Transform panelEnterPass;
        public Text titleNameEnterPassText;
        public InputField enterPassField;
        public Button enterPassOKBtn;
        public Text arleftToStart;
        /// <summary>
        /// Pool of default names; PressOpenCreateRoom puts one at random into the create popup each
        /// time it opens.
        /// </summary>
        static string[] randomRoomNames = new string[]
        {"Fire in the hold", "Battle with me", "Feeling the dead", "Room for boys", "Girls only", "Do not disturb", "Pro's zone", "Go hard or go home", "Come at me y'all!", "Booming room"
        , "Welcome to hell", "Welcome to paradise", "War tank business", "Galaxy awaits", "Show me your love", "Sad? Come in, please!", "Ready for battle", "Battle 24/7", "Fight day and night", "Run for your life"};

        //wait room panel
        public Transform waitRoom;
        public List<PlayerItem> playerItemList;
        public Text roomIDTxt;
        public Text playerCountMaxTxt;
        public Text roomNameTxt;
        public Text passwordTxt;

        public Image arenaImage;
        public Button startBtn;
        public Button editBtn;
        public RectTransform contentRooms;
        public Image panelPlayerConnect;
        public Text playerConnectName;

        public ScrollRect scrollContentRooms;
        public Transform popupJoinroom;
        public Transform popupCreateRoom;
        public Transform popupEditRoom;
        public Transform popupExitRoom;
        public Text popupExitRoomTxt, popupExitRoomTitleTxt;

        //invite
        public Transform popupInvite;
        public List<InvitePlayerItem> playerInviteItemList;
        private List<UserItem> playerInviteItem;
        /// <summary>
        /// Assigning this list fills the invite rows and then opens the invite popup, so one
        /// assignment both updates and shows the popup.
        /// </summary>
        public List<UserItem> PlayerInviteItem
        {
            get
            {
                return playerInviteItem;
            }
            set
            {
                playerInviteItem = value;
                OnChangePlayerInviteItem();
            }
        }

        private void OnChangePlayerInviteItem()
        {
            // A null list empties every invite row.
            if (playerInviteItem == null)
            {
                foreach (var item in playerInviteItemList)
                {
                    item.Item = null;
                }
            }
            else
            {
                int i = 0;

                // Users are copied into the rows in order, and j continues from the first unused
                // row so leftover rows are cleared. For example, with 3 users and 5 rows, rows 0–2
                // get users and rows 3–4 get null.
                for (i = 0; i < playerInviteItem.Count; i++)
                {
                    playerInviteItemList[i].Item = playerInviteItem[i];
                }

                for (int j = i; j < playerInviteItemList.Count; j++)
                {
                    playerInviteItemList[j].Item = null;
                }
            }
            popupInvite.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shared by both exit messages in PressExitHostGame; only the title and body text differ.
        /// </summary>
        private void PopupExitRoom(string title, string content)
        {
            popupExitRoomTxt.text = content;
            popupExitRoomTitleTxt.text = title;
            popupExitRoom.gameObject.SetActive(true);
        }

        void OnEnable()
        {
            // If the screen is reopened while still inside a room, it goes straight to the wait
            // room instead of the room list.
            if (PhotonNetwork.inRoom)
            {
                this.panelListItem.gameObject.SetActive(false);
                this.waitRoom.gameObject.SetActive(true);
            }
            else
            {
                this.panelListItem.gameObject.SetActive(true);
                this.waitRoom.gameObject.SetActive(false);
            }
            StartCoroutine(AutoRefreshRoom());

        }

        /// <summary>
        /// Refreshes immediately, then after 4 seconds starts a new copy of itself, so the list
        /// keeps updating as long as the coroutine runs.
        /// </summary>
        private IEnumerator AutoRefreshRoom()
        {
            this.RefreshRoom();
            yield return new WaitForSeconds(4f);
            StartCoroutine(AutoRefreshRoom());
        }

        /// <summary>
        /// Limits the typed max-player count to the range 2 to MaxPlayerLobby. With a limit of 8:
        /// an empty field or non-numeric text such as "abc" becomes "8", "12" becomes "8", and "1"
        /// becomes "2". Values already in range are left as they are.
        /// </summary>
        public void OnEndEditMaxPlayersField()
        {
            if (string.IsNullOrEmpty(roomMaxPlayerCreateField.text))
            {
                roomMaxPlayerCreateField.text = GameSparksManager.Instance.configGame.MaxPlayerLobby.ToString();
            }
            else
            {
                try
                {
                    int maxPlayers = int.Parse(roomMaxPlayerCreateField.text);
                    if (maxPlayers > GameSparksManager.Instance.configGame.MaxPlayerLobby)
                    {
                        roomMaxPlayerCreateField.text = GameSparksManager.Instance.configGame.MaxPlayerLobby.ToString();
                    }
                    else if (maxPlayers < 2)
                    {
                        roomMaxPlayerCreateField.text = "2";
                    }
                }
                catch
                {
                    roomMaxPlayerCreateField.text = GameSparksManager.Instance.configGame.MaxPlayerLobby.ToString();
                }
            }
        }

        public void PressOpenCreateRoom()
        {
            roomNameCreateField.text = randomRoomNames[Random.Range(0, randomRoomNames.Length)];
            // The arena unlocked by the user's score is converted to a zero-based index. The
            // arena-name table is then read at roomArenaId + 1, which undoes that shift.
            roomArenaId = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score) - 1;
            roomArenaNameCreate.text = GameSparksManager.Instance.configGame.arenaName[roomArenaId + 1];
            ContentArenaGroup.instant.SetArena(roomArenaId);

            roomPassCreateField.text = string.Empty;
            roomMaxPlayerCreateField.text = GameSparksManager.Instance.configGame.MaxPlayerLobby.ToString();
        }

        public void PressOpenEditRoom()
        {
            // mapID is unboxed as a byte, so the room property must have been stored as a byte, as
            // PressCreateRoom and PressEditRoom do; any other boxed type would throw here.
            // Subtracting 1 turns it back into the zero-based index the arena selector uses.
            roomArenaId = (byte)PhotonNetwork.room.CustomProperties["mapID"] - 1;
            roomNameEditField.text = (string)PhotonNetwork.room.CustomProperties["roomName"];
            roomPassEditField.text = (string)PhotonNetwork.room.CustomProperties["roomPass"];
            roomArenaNameEdit.text = GameSparksManager.Instance.configGame.arenaName[roomArenaId + 1];
            ContentArenaGroup.instant.SetArena(roomArenaId);
            // The player limit is shown but cannot be changed, and PressEditRoom never sends it.
            roomMaxPlayerEditField.interactable = false;
            roomMaxPlayerEditField.text = PhotonNetwork.room.MaxPlayers.ToString();
        }

        public void PressJoinRoom()
        {
            string errorStr = LocalizationText.GetText("error");
            string searchPrefixTxt = LocalizationText.GetText("searRoomIntro");
            string invalidIDTxt = LocalizationText.GetText("searchingRoomEmpty");
            string closedRoomStr = LocalizationText.GetText("closedRoom");
            string fullRoomStr = LocalizationText.GetText("fullRoom");
            string passwordNotMatchStr = LocalizationText.GetText("passwordNotMatch");
            string okStr = LocalizationText.GetText("ok");

            // An empty ID closes the join popup, while an ID shorter than 4 characters leaves it
            // open. In both cases the field is cleared at the end of the method.
            if (string.IsNullOrEmpty(IDRoomField.text))
            {
                PhotonNetworkMainMenu.Instance.PopupError(errorStr, searchPrefixTxt, okStr);
                popupJoinroom.gameObject.SetActive(false);
            }
            else if (IDRoomField.text.Length < 4)
            {
                PhotonNetworkMainMenu.Instance.PopupError(errorStr, invalidIDTxt, okStr);
            }
            else
            {
                bool success = false;
                // Only rooms in the last refreshed list can be matched. The typed ID is compared
                // with the room name after the "HOST|" prefix, so typing "1234" matches the room
                // "HOST|1234".
                foreach (var item in roomItemList)
                {

                    RoomItem roomItem = item.GetComponent<RoomItem>();
                    if (roomItem.RoomInfo.Name == "HOST|" + IDRoomField.text)
                    {
                        success = true;
                        string pass = (string)roomItem.RoomInfo.CustomProperties["roomPass"];
                        // Rooms with no password are joined at once if they have space. A room
                        // that has started is rejected only when it is also flagged as closed.
                        if (string.IsNullOrEmpty(pass))
                        {
                            if ((bool)roomItem.RoomInfo.CustomProperties["isStartRoom"])
                            {
                                if ((bool)roomItem.RoomInfo.CustomProperties["isCloseRoom"])
                                {
                                    PhotonNetworkMainMenu.Instance.PopupError(errorStr, closedRoomStr, okStr);
                                }
                                else
                                {
                                    if (roomItem.RoomInfo.PlayerCount < roomItem.RoomInfo.MaxPlayers)
                                    {
                                        MainMenu.instand.panelLoading.SetActive(true);
                                        PhotonNetworkMainMenu.Instance.JoinHost(roomItem.RoomInfo.Name);
                                        FabricTrackEvent.SendLogEventCustom("Join room");
                                    }
                                    else
                                    {
                                        PhotonNetworkMainMenu.Instance.PopupError(errorStr, fullRoomStr, okStr);
                                    }
                                    popupJoinroom.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                if (roomItem.RoomInfo.PlayerCount < roomItem.RoomInfo.MaxPlayers)
                                {
                                    MainMenu.instand.panelLoading.SetActive(true);
                                    PhotonNetworkMainMenu.Instance.JoinHost(roomItem.RoomInfo.Name);
                                    FabricTrackEvent.SendLogEventCustom("Join room");
                                }
                                else
                                {
                                    PhotonNetworkMainMenu.Instance.PopupError(errorStr, fullRoomStr, okStr);
                                }
                                popupJoinroom.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if ((bool)roomItem.RoomInfo.CustomProperties["isStartRoom"])
                            {
                                if ((bool)roomItem.RoomInfo.CustomProperties["isCloseRoom"])
                                {
                                    // Each branch clears the OK button's old listeners first, so a
                                    // handler left from an earlier join attempt cannot also run.
                                    enterPassOKBtn.onClick.RemoveAllListeners();
                                    enterPassOKBtn.onClick.AddListener(delegate
                                    {
                                        PhotonNetworkMainMenu.Instance.PopupError(errorStr, closedRoomStr, okStr);
                                    });
                                }
                                else
                                {
                                    Debug.Log("Mở panel nhập mật khẩu và bắt sự kiện cho phím OK nhập mật khẩu để vào!");
                                    panelEnterPass.gameObject.SetActive(true);
                                    enterPassOKBtn.onClick.RemoveAllListeners();
                                    enterPassOKBtn.onClick.AddListener(delegate
                                    {
                                        // The handler reads the captured room's player count when
                                        // OK is pressed, so the capacity check uses the value at
                                        // confirmation time, not the value when the panel opened.
                                        // A wrong password shows an error and clears the field so
                                        // the user can try again.
                                        if (enterPassField.text == pass)
                                        {
                                            panelEnterPass.gameObject.SetActive(false);
                                            if (roomItem.RoomInfo.PlayerCount < roomItem.RoomInfo.MaxPlayers)
                                            {
                                                MainMenu.instand.panelLoading.SetActive(true);
                                                PhotonNetworkMainMenu.Instance.JoinHost(roomItem.RoomInfo.Name);
                                                FabricTrackEvent.SendLogEventCustom("Join room");
                                            }
                                            else
                                            {
                                                PhotonNetworkMainMenu.Instance.PopupError(errorStr, fullRoomStr, okStr);
                                            }
                                            popupJoinroom.gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            PhotonNetworkMainMenu.Instance.PopupError(errorStr, passwordNotMatchStr, okStr);
                                            enterPassField.text = string.Empty;
                                        }
                                    });
                                }
                            }
                            else
                            {
                                panelEnterPass.gameObject.SetActive(true);
                                enterPassOKBtn.onClick.RemoveAllListeners();
                                enterPassOKBtn.onClick.AddListener(delegate
                                {
                                    if (enterPassField.text == pass)
                                    {
                                        panelEnterPass.gameObject.SetActive(false);
                                        if (roomItem.RoomInfo.PlayerCount < roomItem.RoomInfo.MaxPlayers)
                                        {
                                            MainMenu.instand.panelLoading.SetActive(true);
                                            PhotonNetworkMainMenu.Instance.JoinHost(roomItem.RoomInfo.Name);
                                            FabricTrackEvent.SendLogEventCustom("Join room");
                                        }
                                        else
                                        {
                                            PhotonNetworkMainMenu.Instance.PopupError(errorStr, fullRoomStr, okStr);
                                        }
                                        popupJoinroom.gameObject.SetActive(false);
                                    }
                                    else
                                    {
                                        PhotonNetworkMainMenu.Instance.PopupError(errorStr, passwordNotMatchStr, okStr);
                                        enterPassField.text = string.Empty;
                                    }
                                });
                            }
                            // The password field is cleared whenever the panel is prepared, so
                            // text from an earlier attempt is not compared.
                            enterPassField.text = string.Empty;
                        }
                        break;
                    }
                }

                // The error only appears if the loop found no room with the typed ID.
                if (!success)
                {
                    PhotonNetworkMainMenu.Instance.PopupError(errorStr, invalidIDTxt, okStr);
                }
            }
            IDRoomField.text = string.Empty;
        }

        public void PressCreateRoom()
        {
            string errorStr = LocalizationText.GetText("error");
            string roomCharLimitStr = LocalizationText.GetText("roomCharLimit");
            string okStr = LocalizationText.GetText("ok");
            // Room names must be 3 to 20 characters long; PressEditRoom uses the same rule.
            if (roomNameCreateField.text.Length < 3 || roomNameCreateField.text.Length > 20)
            {
                PhotonNetworkMainMenu.Instance.PopupError(errorStr, roomCharLimitStr, okStr);
                return;
            }
            // The wait-room player slots are cleared before the new room is created, so no players
            // from an earlier room remain.
            foreach (var item in playerItemList)
            {
                item.PhotonPlayer = null;
            }

            // The arena is sent as roomArenaId + 1, packed into a byte, and PressOpenEditRoom
            // reads it back under the same rule. The max-player text is expected to be numeric, as
            // OnEndEditMaxPlayersField keeps it.
            PhotonNetworkMainMenu.Instance.CreateHostRoom(roomNameCreateField.text, roomPassCreateField.text, byte.Parse(roomMaxPlayerCreateField.text), (byte)(roomArenaId + 1));
            FabricTrackEvent.SendLogEventCustom("Create room");
            popupCreateRoom.gameObject.SetActive(false);
        }

        /// <summary>
        /// Moves the arena selection by n and wraps around within 0..maxID. maxID is the
        /// score-unlocked index, capped at mapIDUnlockInThisVersion. For example, with maxID 3: 3 +
        /// 1 wraps to 0, and 0 - 1 wraps to 3.
        /// </summary>
        public void PressSelectMapCreate(int n)
        {
            roomArenaId += n;
            int maxID = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score) - 1;
            if (maxID >= GameSparksManager.Instance.configGame.mapIDUnlockInThisVersion)
            {
                maxID = GameSparksManager.Instance.configGame.mapIDUnlockInThisVersion;
            }
            if (roomArenaId > maxID)
            {
                roomArenaId = 0;
            }
            else if (roomArenaId < 0)
            {
                roomArenaId = maxID;
            }
            roomArenaNameCreate.text = GameSparksManager.Instance.configGame.arenaName[roomArenaId + 1];
            ContentArenaGroup.instant.SetArena(roomArenaId);
        }

        /// <summary>
        /// Same wrap-around stepping as PressSelectMapCreate, but it writes the result to the edit
        /// popup's arena label.
        /// </summary>
        public void PressSelectMapEdit(int n)
        {
            roomArenaId += n;
            int maxID = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score) - 1;
            if (maxID >= GameSparksManager.Instance.configGame.mapIDUnlockInThisVersion)
            {
                maxID = GameSparksManager.Instance.configGame.mapIDUnlockInThisVersion;
            }
            if (roomArenaId > maxID)
            {
                roomArenaId = 0;
            }
            else if (roomArenaId < 0)
            {
                roomArenaId = maxID;
            }
            ContentArenaGroup.instant.SetArena(roomArenaId);
            roomArenaNameEdit.text = GameSparksManager.Instance.configGame.arenaName[roomArenaId + 1];
        }

        public void PressExitHostGame()
        {
            string title = LocalizationText.GetText("leaveRoom");
            string hostLeaveRoomTxt = LocalizationText.GetText("hostLeaveRoom");
            string leaveRoomConfirmTxt = LocalizationText.GetText("leaveRoomConfirm");
            // A player count of 1 means the host is alone, so the message differs from the
            // confirmation shown when others are still in the room.
            if (PhotonNetwork.room.PlayerCount == 1)
            {
                PopupExitRoom(title, hostLeaveRoomTxt);
            }
            else
            {
                PopupExitRoom(title, leaveRoomConfirmTxt);
            }

        }

        public void ExitHostGame()
        {
            PhotonNetworkMainMenu.Instance.LeaveRoom();
            GameSparksManager.Instance.ChangeStateInLobby(1);
        }

        public void PressEditRoom()
        {
            string errorStr = LocalizationText.GetText("error");
            string okStr = LocalizationText.GetText("ok");
            string roomCharLimitStr = LocalizationText.GetText("roomCharLimit");
            // Data is sent only if the name, password or arena differs from the room's current
            // properties. If nothing changed, the popup simply closes without a network call.
            if (roomNameEditField.text != (string)PhotonNetwork.room.CustomProperties["roomName"] || roomPassEditField.text != (string)PhotonNetwork.room.CustomProperties["roomPass"] || (byte)(roomArenaId + 1) != (byte)PhotonNetwork.room.CustomProperties["mapID"])
            {
                // Edited names use the same 3–20 character rule as PressCreateRoom.
                if (roomNameEditField.text.Length < 3 || roomNameEditField.text.Length > 20)
                {
                    PhotonNetworkMainMenu.Instance.PopupError(errorStr, roomCharLimitStr, okStr);
                }
                else
                {
                    MainMenu.instand.panelLoading.SetActive(true);
                    PhotonNetworkMainMenu.Instance.ChangeCustomPropertiesRoom(roomNameEditField.text, roomPassEditField.text, (byte)(roomArenaId + 1));
                    FabricTrackEvent.SendLogEventCustom("Edit room");
                    popupEditRoom.gameObject.SetActive(false);
                }
            }
            else
            {
                popupEditRoom.gameObject.SetActive(false);
            }
        }

        public void PressInvitePlayerGotoRoom()
        {
            // The loading panel stays open until the lobby player request finishes elsewhere,
            // which then fills PlayerInviteItem.
            MainMenu.instand.panelLoading.gameObject.SetActive(true);
            GameSparksManager.Instance.GetAllPlayerInLobby();
            FabricTrackEvent.SendLogEventCustom("Invite Player");
        }

        //room wait panel
        public void StartGame()
        {
            // The checks run in order: connected, in a room, master client, then at least 2
            // players. Only the last one shows a message to the user; the others return silently.
            if (!PhotonNetwork.connected)
            {
                return;
            }
            if (!PhotonNetwork.inRoom)
            {
                return;
            }
            if (!PhotonNetwork.isMasterClient)
            {
                return;
            }
            if (PhotonNetwork.room.PlayerCount < 2)
            {
                string title = LocalizationText.GetText("caution");
                string contentStr = LocalizationText.GetText("createRoomRequire");
                string okStr = LocalizationText.GetText("ok");
                PhotonNetworkMainMenu.Instance.PopupError(title, contentStr, okStr);
                return;
            }
            PhotonNetworkMainMenu.Instance.StartGame();
        }

        //room list
        void Update()
        {
            // Filtering runs every frame, but only while the room list is visible.
            if (panelListItem.gameObject.activeSelf)
            {
                if (!string.IsNullOrEmpty(searchInputField.text))
                {
                    for (int i = 0; i < roomItemList.Count; i++)
                    {
                        RoomItem roomItem = roomItemList[i].GetComponent<RoomItem>();
                        // The match ignores case through ToUpper and checks both the network room
                        // name (which includes the "HOST|" prefix and ID) and the display name in
                        // roomName. So a search for "host" or for part of the ID can also match.
                        if (roomItem.RoomInfo.Name.ToUpper().Contains(searchInputField.text.ToUpper()))
                        {
                            roomItemList[i].gameObject.SetActive(true);
                        }
                        else if (roomItem.RoomInfo.CustomProperties.ContainsKey("roomName"))
                        {
                            string roomName = (string)roomItem.RoomInfo.CustomProperties["roomName"];
                            if (roomName.ToUpper().Contains(searchInputField.text.ToUpper()))
                            {
                                roomItemList[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                roomItemList[i].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            roomItemList[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // An empty search shows every row again.
                    for (int i = 0; i < roomItemList.Count; i++)
                    {
                        roomItemList[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        public void RefreshRoom()
        {
            // When not connected and ready, or not in the lobby, each row's RoomInfo is set to
            // null.
            if (!PhotonNetwork.connectedAndReady)
            {
                for (int i = 0; i < roomItemList.Count; i++, i--)
                {
                    roomItemList[i].GetComponent<RoomItem>().RoomInfo = null;
                }
                return;
            }
            if (panelListItem.gameObject.activeSelf)
            {
                if (!PhotonNetwork.insideLobby)
                {
                    for (int i = 0; i < roomItemList.Count; i++, i--)
                    {
                        roomItemList[i].GetComponent<RoomItem>().RoomInfo = null;
                    }
                    return;
                }
                // A null list is taken as "no data yet", and the current rows are kept. An empty
                // array, in contrast, sets each row's RoomInfo to null.
                RoomInfo[] roomInfos = PhotonNetwork.GetRoomList();
                if (roomInfos == null)
                {
                    return;
                }
                if (roomInfos.Length == 0)
                {
                    for (int i = 0; i < roomItemList.Count; i++, i--)
                    {
                        roomItemList[i].GetComponent<RoomItem>().RoomInfo = null;
                    }
                }
                else
                {
                    List<RoomInfo> hostGames = new List<RoomInfo>();
                    foreach (RoomInfo info in roomInfos)
                    {
                        // Only rooms whose name before the first '|' is exactly "HOST" are listed.
                        // Other rooms in the lobby are left out.
                        string[] s = info.Name.Split(new char[] { '|' });
                        if (s[0] == "HOST")
                        {
                            hostGames.Add(info);
                        }
                    }
                    // Existing rows are reused in order, and new rows are created only for the
                    // overflow. For example, with 3 rows and 5 host rooms, rows 0–2 are reassigned
                    // and 2 new RoomItem objects are created under contentRooms.
                    if (roomItemList.Count < hostGames.Count)
                    {
                        int i = 0;
                        for (i = 0; i < roomItemList.Count; i++)
                        {
                            roomItemList[i].GetComponent<RoomItem>().RoomInfo = hostGames[i];
                        }
                        for (int j = i; j < hostGames.Count; j++)
                        {
                            RoomItem item = Instantiate(roomItemGO, contentRooms).GetComponent<RoomItem>();
                            // The scale is reset to 1 after creation under the content transform.
                            item.transform.localScale = new Vector3(1, 1, 1);
                            item.RoomInfo = hostGames[j];
                        }
                    }
                    else
                    {
                        int i = 0;

                        for (i = 0; i < hostGames.Count; i++)
                        {
                            roomItemList[i].GetComponent<RoomItem>().RoomInfo = hostGames[i];
                        }

                        for (int j = i; j < roomItemList.Count; j++, j--)
                        {
                            roomItemList[j].GetComponent<RoomItem>().RoomInfo = null;
                        }
                    }

                }
            }
        }

        public void PlayerConnected(string content)
        {
            StartCoroutine(IEPlayerConnected(content));
        }

        IEnumerator IEPlayerConnected(string content)
        {
            playerConnectName.text = content;
            // When no notice is showing, the panel is shown for timerActive seconds. Its alpha is
            // (time left) / fadeTime, so it starts around 4 and only drops below 1 in the final
            // second, where it fades out. When a notice is already showing, only its deadline is
            // pushed back. The running loop then keeps the panel up with the new name, which was
            // written on the line above.
            if (timer < Time.time)
            {
                panelPlayerConnect.gameObject.SetActive(true);
                timer = Time.time + timerActive;
                color = panelPlayerConnect.color;
                while (Time.time < timer)
                {
                    color.a = (timer - Time.time) / fadeTime;
                    panelPlayerConnect.color = color;
                    playerConnectName.color = color;
                    yield return null;
                }
                panelPlayerConnect.gameObject.SetActive(false);
            }
            else
            {
                timer = Time.time + timerActive;
            }
        }

        /// <summary>
        /// Time.time deadline for the current connect notice; 0 means none has been shown yet.
        /// </summary>
        float timer = 0;
        const float timerActive = 4, fadeTime = 1;
        Color color;
    }
}
