/*
 * Routes the player from the menu into a Photon room. The room methods set the room kind on
 * PhotonNetworkManager, publish the player's profile as a player property, and then create or join
 * a room whose name starts with that kind. PUN's callbacks below read the prefix back with
 * Split('|') to choose what happens next, so the prefixes and the separator must stay the same in
 * every place. Host rooms keep their settings and start flag as custom room properties, and the
 * wait room is redrawn after each property change and after players join, leave or the master
 * client changes. Failures close the loading panels and show the error popup.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

namespace TankIO
{
    /// <summary>
    /// The menu's side of Photon: it finds or makes the room of a quick battle, a host game or the
    /// tutorial match, keeps the host screen's wait room up to date, and once the player is in a
    /// room that is ready to play it hands over to MainMenu, which loads the battle scene.
    /// Room names are "RANDOM|n", "HOST|n" and "TUTORIAL|n".
    /// </summary>
    public class PhotonNetworkMainMenu : MonoBehaviour
    {
        public static PhotonNetworkMainMenu Instance;

        public HostGameManager hostGameManager;

        // The error popup.
        public GameObject popupError;
        public Text popupErrorTitleTxt;
        public Text popupErrorMessageTxt;
        public Text popupErrorButtonTxt;

        void Awake()
        {
            Instance = this;
        }

        public void PopupError(string title, string message, string button)
        {
            // All three texts are set before the popup is shown, so it never opens with the
            // wording of an earlier error.
            popupErrorTitleTxt.text = title;
            popupErrorMessageTxt.text = message;
            popupErrorButtonTxt.text = button;
            popupError.SetActive(true);
        }

        #region Rooms

        // Quick battle: an open random room of the player's arena, or a new one (OnPhotonRandomJoinFailed).
        public void JoinRandomRoom()
        {
            // The kind is set before the request; OnJoinedRoom sets it again from the room name
            // once the player is in.
            PhotonNetworkManager.Instance.typeOfRoom = PhotonNetworkManager.TypeOfRoom.RANDOM;
            SetPlayerInfo();
            Hashtable expected = new Hashtable();
            expected["RankOfRoom"] = GetRankOfRoom();
            expected["isCloseRoom"] = false;
            // The 0 puts no limit on room size. Only the arena and the open flag must match. When
            // no room matches, PUN calls OnPhotonRandomJoinFailed, which creates the room.
            PhotonNetwork.JoinRandomRoom(expected, 0);
        }

        private void CreateRandomRoom()
        {
            RoomOptions options = new RoomOptions();
            // Bots take the places no player takes.
            options.MaxPlayers = (byte)GameSparksManager.Instance.maxPlayerAndBot;
            options.CustomRoomProperties = new Hashtable();
            options.CustomRoomProperties["RankOfRoom"] = GetRankOfRoom();
            options.CustomRoomProperties["isCloseRoom"] = false;
            // PUN can match JoinRandomRoom's expected properties only against properties listed
            // for the lobby, so "RankOfRoom" and "isCloseRoom" must stay in this list.
            options.CustomRoomPropertiesForLobby = new string[] { "RankOfRoom", "isCloseRoom", "IDAIPlayer" };
            // This is UnityEngine.Random. Its int overload never returns int.MaxValue.
            string roomName = "RANDOM|" + Random.Range(0, int.MaxValue);
            // The created name is kept here. OnPhotonCreateRoomFailed and LeaveRoom clear it.
            PhotonNetworkManager.myRoomCreate = roomName;
            PhotonNetwork.CreateRoom(roomName, options, null);
        }

        // The battle scene of a random room, "SingleMode" + RankOfRoom: the arena by trophies,
        // the third at most, as MainMenu.LoadSingleModeScene shows it.
        private string GetRankOfRoom()
        {
            int arena = GameSparksManager.Instance.GetArenaIDByScore(GameSparksManager.Instance.applicationUser.Score);
            // Arenas above 3 share the arena-3 rooms. For example, arena 5 gives "3" and arena 2
            // gives "2".
            if (arena > 3)
            {
                arena = 3;
            }
            return arena.ToString();
        }

        public void CreateHostRoom(string roomName, string pass, byte maxPlayers, byte mapId)
        {
            PhotonNetworkManager.Instance.typeOfRoom = PhotonNetworkManager.TypeOfRoom.HOST;
            SetPlayerInfo();
            RoomOptions options = new RoomOptions();
            options.MaxPlayers = maxPlayers;
            options.CustomRoomProperties = new Hashtable();
            options.CustomRoomProperties["roomName"] = roomName;
            options.CustomRoomProperties["roomPass"] = pass;
            options.CustomRoomProperties["mapID"] = mapId;
            // The flag stays false until StartGame sets it.
            options.CustomRoomProperties["isStartRoom"] = false;
            options.CustomRoomProperties["isCloseRoom"] = false;
            options.CustomRoomProperties["masterClientRoom"] = GameSparksManager.Instance.applicationUser.displayName;
            // These keys are listed for the lobby so clients outside the room can read them.
            options.CustomRoomPropertiesForLobby = new string[] { "roomName", "roomPass", "mapID", "isStartRoom", "isCloseRoom", "masterClientRoom" };
            // The id players type to join: at least 4 digits (HostGameManager.PressJoinRoom).
            string hostRoomName = "HOST|" + Random.Range(1000, 100000);
            PhotonNetworkManager.myRoomCreate = hostRoomName;
            PhotonNetwork.CreateRoom(hostRoomName, options, null);
        }

        public void JoinHost(string roomName)
        {
            PhotonNetworkManager.Instance.typeOfRoom = PhotonNetworkManager.TypeOfRoom.HOST;
            SetPlayerInfo();
            // Success arrives in OnJoinedRoom. Failure arrives in OnPhotonJoinRoomFailed, which
            // shows the error popup.
            PhotonNetwork.JoinRoom(roomName);
        }

        public void ChangeCustomPropertiesRoom(string roomName, string pass, byte mapId)
        {
            Hashtable properties = new Hashtable();
            properties["roomName"] = roomName;
            properties["roomPass"] = pass;
            properties["mapID"] = mapId;
            // PUN merges the given keys into the room's properties, so the start and close flags
            // keep their values. Every client then gets OnPhotonCustomRoomPropertiesChanged
            // without a true isStartRoom and redraws its wait room.
            PhotonNetwork.room.SetCustomProperties(properties);
        }

        public void LeaveRoom()
        {
            PhotonNetworkManager.oldRoom = string.Empty;
            PhotonNetworkManager.myRoomCreate = string.Empty;
            PhotonNetwork.LeaveRoom();
        }

        // The host starts the match: every player in the room goes to the battle when the room
        // says so (OnPhotonCustomRoomPropertiesChanged).
        public void StartGame()
        {
            Hashtable properties = new Hashtable();
            properties["isStartRoom"] = true;
            // A player who joins after this finds isStartRoom true in OnJoinedRoom and goes
            // straight to the battle.
            PhotonNetwork.room.SetCustomProperties(properties);
        }

        // The tutorial match: a room of the player's own, hidden from the others.
        public void CreateTutorialRoom()
        {
            PhotonNetworkManager.Instance.typeOfRoom = PhotonNetworkManager.TypeOfRoom.TUTORIAL;
            SetPlayerInfo();
            RoomOptions options = new RoomOptions();
            // With one place and no visibility, no other player can join or match this room.
            options.MaxPlayers = 1;
            options.IsVisible = false;
            string roomName = "TUTORIAL|" + Random.Range(0, int.MaxValue);
            PhotonNetworkManager.myRoomCreate = roomName;
            PhotonNetwork.CreateRoom(roomName, options, null);
        }

        // Name and "avatar_level_trophies_skills" for the host screen's roster (PlayerItem).
        private void SetPlayerInfo()
        {
            ApplicationUser user = GameSparksManager.Instance.applicationUser;
            PhotonNetwork.playerName = user.displayName;
            Hashtable properties = new Hashtable();
            // For example, icon 3, level 12, 450 trophies and skills 1, 4, 7 give
            // "1|3_12_450_1|4|7". '_' separates the fields and '|' is used only inside them, so a
            // reader must split on '_' first.
            properties["allUserProperties"] = GetAvatar() + "_" + user.Level + "_" + user.Score + "_" + MainMenu.skill1 + "|" + MainMenu.skill2 + "|" + MainMenu.skill3;
            PhotonNetwork.player.SetCustomProperties(properties);
        }

        // "1|n" for built-in icon n, "2|<Facebook id>" for the Facebook picture.
        private string GetAvatar()
        {
            ApplicationUser user = GameSparksManager.Instance.applicationUser;
            // IndexOf returns -1 when the sprite is not one of the built-in icons. The Facebook id
            // is tried next, and icon 0 is the last choice.
            int icon = System.Array.IndexOf(GameSparksManager.Instance.avatarIcon, user.avatarSpr);
            if (icon >= 0)
            {
                return "1|" + icon;
            }
            if (!string.IsNullOrEmpty(user.FBID))
            {
                return "2|" + user.FBID;
            }
            return "1|0";
        }

        #endregion

        #region Wait room

        private void ShowWaitRoom()
        {
            Room room = PhotonNetwork.room;
            hostGameManager.panelListItem.gameObject.SetActive(false);
            hostGameManager.waitRoom.gameObject.SetActive(true);
            // "HOST|48213" shows "48213", the id players type to join.
            hostGameManager.roomIDTxt.text = room.Name.Split('|')[1];
            hostGameManager.roomNameTxt.text = (string)room.CustomProperties["roomName"];
            hostGameManager.passwordTxt.text = (string)room.CustomProperties["roomPass"];
            hostGameManager.playerCountMaxTxt.text = room.PlayerCount + "/" + room.MaxPlayers;
            // mapID is stored as a byte by CreateHostRoom and ChangeCustomPropertiesRoom, so the
            // unboxing cast must stay (byte); a boxed value of another type would throw.
            hostGameManager.arenaImage.sprite = GameSparksManager.Instance.configGame.arenaSprite[(byte)room.CustomProperties["mapID"]];
            // Only the host starts and edits the room; the guests wait for the host.
            hostGameManager.startBtn.gameObject.SetActive(PhotonNetwork.isMasterClient);
            hostGameManager.editBtn.gameObject.SetActive(PhotonNetwork.isMasterClient);
            hostGameManager.arleftToStart.gameObject.SetActive(!PhotonNetwork.isMasterClient);
            PhotonPlayer[] players = PhotonNetwork.playerList;
            // The loop runs over the roster slots, not the players. Slots past the player count
            // get null, which clears the rows of players who have left.
            for (int i = 0; i < hostGameManager.playerItemList.Count; i++)
            {
                hostGameManager.playerItemList[i].PhotonPlayer = i < players.Length ? players[i] : null;
            }
        }

        #endregion

        #region PUN callbacks

        void OnJoinedRoom()
        {
            // The name of the joined room is kept as the player's last room.
            PhotonNetworkManager.oldRoom = PhotonNetwork.room.Name;
            string kind = PhotonNetwork.room.Name.Split('|')[0];
            if (kind == "HOST")
            {
                PhotonNetworkManager.Instance.typeOfRoom = PhotonNetworkManager.TypeOfRoom.HOST;
                MainMenu.instand.panelLoading.SetActive(false);
                // Host rooms always get isStartRoom when they are created, so the cast has a value
                // to read. A guest who arrives after the start goes to the battle with no wait
                // room.
                if ((bool)PhotonNetwork.room.CustomProperties["isStartRoom"])
                {
                    MainMenu.instand.LoadSingleModeScene();
                }
                else
                {
                    // An invitation may bring the player in while the host screen is closed.
                    if (!hostGameManager.gameObject.activeInHierarchy)
                    {
                        MainMenu.instand.OpenHostGame();
                    }
                    // The wait room is drawn after the host screen is opened, so its panels are
                    // the ones set active.
                    ShowWaitRoom();
                }
            }
            else if (kind == "RANDOM")
            {
                PhotonNetworkManager.Instance.typeOfRoom = PhotonNetworkManager.TypeOfRoom.RANDOM;
                // Random rooms go straight to the battle scene, where PhotonNetworkSingleMode
                // spawns the tank.
                MainMenu.instand.LoadSingleModeScene();
            }
            else if (kind == "TUTORIAL")
            {
                PhotonNetworkManager.Instance.typeOfRoom = PhotonNetworkManager.TypeOfRoom.TUTORIAL;
                MainMenu.instand.LoadingGoTutorialRoom();
            }
        }

        void OnLeftRoom()
        {
            // The host screen is reset after leaving any kind of room, so it opens on the room
            // list next time.
            hostGameManager.waitRoom.gameObject.SetActive(false);
            hostGameManager.panelListItem.gameObject.SetActive(true);
        }

        void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            // typeOfRoom is already RANDOM from JoinRandomRoom, so only the room needs to be made.
            CreateRandomRoom();
        }

        void OnPhotonJoinRoomFailed(object[] codeAndMsg)
        {
            string message;
            // The first element is PUN's error code. Codes not handled here get the generic
            // message.
            switch ((short)codeAndMsg[0])
            {
                case ErrorCode.GameFull:
                    message = LocalizationText.GetText("fullRoom");
                    break;
                case ErrorCode.GameClosed:
                    message = LocalizationText.GetText("closedRoom");
                    break;
                case ErrorCode.GameDoesNotExist:
                    message = LocalizationText.GetText("searchingRoomEmpty");
                    break;
                default:
                    message = LocalizationText.GetText("haveAnError");
                    break;
            }
            // The loading panels are closed so the popup is not hidden behind them.
            MainMenu.instand.panelLoading.SetActive(false);
            MainMenu.instand.loading_bar.gameObject.SetActive(false);
            PopupError(LocalizationText.GetText("error"), message, LocalizationText.GetText("ok"));
        }

        void OnPhotonCreateRoomFailed(object[] codeAndMsg)
        {
            // The room was never made, so its remembered name is dropped.
            PhotonNetworkManager.myRoomCreate = string.Empty;
            MainMenu.instand.panelLoading.SetActive(false);
            MainMenu.instand.loading_bar.gameObject.SetActive(false);
            MainMenu.instand.loading_bar1.gameObject.SetActive(false);
            PopupError(LocalizationText.GetText("error"), LocalizationText.GetText("notInRoomWarn"), LocalizationText.GetText("ok"));
        }

        void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
        {
            // Random rooms also have custom properties, and changes to them are ignored here.
            if (!PhotonNetwork.inRoom || PhotonNetwork.room.Name.Split('|')[0] != "HOST")
            {
                return;
            }
            // The key can be absent, because an edit from ChangeCustomPropertiesRoom sends only
            // the name, password and map.
            if (propertiesThatChanged.ContainsKey("isStartRoom") && (bool)propertiesThatChanged["isStartRoom"])
            {
                MainMenu.instand.LoadSingleModeScene();
                return;
            }
            // An edit of the room (HostGameManager.PressEditRoom shows the loading panel).
            MainMenu.instand.panelLoading.SetActive(false);
            ShowWaitRoom();
        }

        void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            if (PhotonNetwork.room.Name.Split('|')[0] == "HOST")
            {
                // HostGameManager is told the newcomer's name before the roster is redrawn with
                // them in it.
                hostGameManager.PlayerConnected(newPlayer.NickName);
                ShowWaitRoom();
            }
        }

        void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
            if (PhotonNetwork.room.Name.Split('|')[0] == "HOST")
            {
                // Redrawing removes the departed player's row and updates the count, for example
                // from 3/4 to 2/4.
                ShowWaitRoom();
            }
        }

        void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            if (PhotonNetwork.room.Name.Split('|')[0] == "HOST")
            {
                // The redraw moves the start and edit buttons to the new host, because
                // ShowWaitRoom reads isMasterClient again.
                ShowWaitRoom();
            }
        }

        #endregion
    }
}
