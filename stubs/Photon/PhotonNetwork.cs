// Stand-in for PUN classic's PhotonNetwork (one local client, always master; local rooms; callbacks by name on the next frame; no network).
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class PhotonNetwork
{
    // PhotonNetwork.time is this offset plus game time, so it is well above 0 from the first frame.
    private const double ServerEpoch = 100000.0;

    public static ServerSettings PhotonServerSettings;

    private static bool isConnected;
    private static Room currentRoom;
    private static List<Room> rooms;
    private static PhotonPlayer localPlayer;
    private static TypedLobby currentLobby;
    private static int lastViewId;
    // The other players online, by user id, and the room each is in ("" in the lobby): PhotonStandIn sets them.
    private static Dictionary<string, string> others;

    static PhotonNetwork()
    {
        Clear();
        EngineHost.Resetting += Clear;
    }

    private static void Clear()
    {
        PhotonServerSettings = new ServerSettings();
        PhotonServerSettings.AppID = "local-photon-app-id";
        PhotonServerSettings.PreferredRegion = CloudRegionCode.eu;
        isConnected = false;
        currentRoom = null;
        rooms = new List<Room>();
        localPlayer = new PhotonPlayer(true);
        currentLobby = new TypedLobby();
        lastViewId = 0;
        others = new Dictionary<string, string>();
        AuthValues = null;
        Friends = null;
    }

    public static AuthenticationValues AuthValues { get; set; }

    public static List<FriendInfo> Friends { get; private set; }

    public static string playerName
    {
        get { return localPlayer.NickName; }
        set { localPlayer.NickName = value; }
    }

    public static PhotonPlayer player
    {
        get { return localPlayer; }
    }

    public static bool connected
    {
        get { return isConnected; }
    }

    public static bool connectedAndReady
    {
        get { return isConnected; }
    }

    public static bool insideLobby
    {
        get { return isConnected && currentRoom == null; }
    }

    public static bool inRoom
    {
        get { return currentRoom != null; }
    }

    public static Room room
    {
        get { return currentRoom; }
    }

    /// <summary>
    /// Always true in this stub; in PUN only the client that is the room's master client gets true.
    /// </summary>
    public static bool isMasterClient
    {
        get { return true; }
    }

    /// <summary>
    /// Holds at most the local player in this stub; in PUN it lists every player in the current
    /// room.
    /// </summary>
    public static PhotonPlayer[] playerList
    {
        get { return currentRoom == null ? new PhotonPlayer[0] : new PhotonPlayer[] { localPlayer }; }
    }

    public static TypedLobby lobby
    {
        get { return currentLobby; }
    }

    /// <summary>
    /// Game time plus a fixed offset in this stub; in PUN it is the synchronized server time.
    /// </summary>
    public static double time
    {
        get { return ServerEpoch + Time.time; }
    }

    /// <summary>
    /// Connects without any network on the next frame and always sends OnJoinedLobby; PUN joins the
    /// lobby only when autoJoinLobby is set.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        EngineHost.Post(() =>
        {
            isConnected = true;
            EngineHost.SendToAll("OnConnectedToMaster");
            EngineHost.SendToAll("OnJoinedLobby");
        });
        return true;
    }

    public static void Disconnect()
    {
        if (currentRoom != null)
        {
            LeaveCurrentRoom();
        }
        isConnected = false;
        EngineHost.Post(() => EngineHost.SendToAll("OnDisconnectedFromPhoton"));
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!ReadyForRoom("CreateRoom"))
        {
            return false;
        }
        if (string.IsNullOrEmpty(roomName))
        {
            roomName = System.Guid.NewGuid().ToString();
        }
        if (FindRoom(roomName) != null)
        {
            PostFailure("OnPhotonCreateRoomFailed", ErrorCode.GameIdAlreadyExists, "A game with the specified id already exist.");
            return true;
        }
        Room newRoom = new Room(roomName, roomOptions ?? new RoomOptions());
        rooms.Add(newRoom);
        EnterRoom(newRoom);
        EngineHost.Post(() =>
        {
            EngineHost.SendToAll("OnCreatedRoom");
            EngineHost.SendToAll("OnJoinedRoom");
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!ReadyForRoom("JoinRoom"))
        {
            return false;
        }
        Room target = FindRoom(roomName);
        if (target == null)
        {
            PostFailure("OnPhotonJoinRoomFailed", ErrorCode.GameDoesNotExist, "Game does not exist");
        }
        else if (!target.IsOpen)
        {
            PostFailure("OnPhotonJoinRoomFailed", ErrorCode.GameClosed, "Game closed");
        }
        else if (IsFull(target))
        {
            PostFailure("OnPhotonJoinRoomFailed", ErrorCode.GameFull, "Game full");
        }
        else
        {
            EnterRoom(target);
            EngineHost.Post(() => EngineHost.SendToAll("OnJoinedRoom"));
        }
        return true;
    }

    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!ReadyForRoom("JoinRandomRoom"))
        {
            return false;
        }
        // Takes the first matching room in creation order; in PUN the server picks by its
        // matchmaking mode.
        foreach (Room candidate in rooms)
        {
            if (candidate.IsOpen && candidate.IsVisible && !IsFull(candidate)
                && (expectedMaxPlayers == 0 || candidate.MaxPlayers == expectedMaxPlayers)
                && HasProperties(candidate, expectedCustomRoomProperties))
            {
                EnterRoom(candidate);
                EngineHost.Post(() => EngineHost.SendToAll("OnJoinedRoom"));
                return true;
            }
        }
        PostFailure("OnPhotonRandomJoinFailed", ErrorCode.NoRandomMatchFound, "No match found");
        return true;
    }

    public static RoomInfo[] GetRoomList()
    {
        List<RoomInfo> visible = new List<RoomInfo>();
        foreach (Room listed in rooms)
        {
            if (listed.IsVisible)
            {
                visible.Add(listed);
            }
        }
        return visible.ToArray();
    }

    public static bool LeaveRoom()
    {
        if (currentRoom == null)
        {
            Debug.Log("PhotonNetwork.LeaveRoom() called while not in a room.");
            return false;
        }
        LeaveCurrentRoom();
        EngineHost.Post(() => EngineHost.SendToAll("OnLeftRoom"));
        return true;
    }

    /// <summary>
    /// In this stub it only makes the local player leave its room; in PUN the master client uses it
    /// to disconnect another player.
    /// </summary>
    public static bool CloseConnection(PhotonPlayer kickPlayer)
    {
        if (kickPlayer != localPlayer || currentRoom == null)
        {
            return false;
        }
        return LeaveRoom();
    }

    public static bool FindFriends(string[] friendsToFind)
    {
        if (!ReadyForRoom("FindFriends"))
        {
            return false;
        }
        List<FriendInfo> found = new List<FriendInfo>();
        foreach (string id in friendsToFind)
        {
            string roomName;
            bool online = others.TryGetValue(id, out roomName);
            found.Add(new FriendInfo { Name = id, IsOnline = online, Room = online ? roomName : "" });
        }
        EngineHost.Post(() =>
        {
            Friends = found;
            EngineHost.SendToAll("OnUpdatedFriendList");
        });
        return true;
    }

    /// <summary>
    /// Only loads the scene in this stub; PUN also syncs the level to other clients when
    /// automaticallySyncScene is on.
    /// </summary>
    public static void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// The group argument is ignored in this stub; PUN uses it as the interest group of the new
    /// views.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        return InstantiateFor(localPlayer, prefabName, position, rotation, data);
    }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        return InstantiateFor(null, prefabName, position, rotation, data);
    }

    // Sets every key of source on target (a null value removes the key) and returns a copy of source as the changed set.
    internal static Hashtable MergeProperties(Hashtable target, Hashtable source)
    {
        Hashtable changed = new Hashtable();
        foreach (KeyValuePair<object, object> entry in source)
        {
            if (entry.Value == null)
            {
                target.Remove(entry.Key);
            }
            else
            {
                target[entry.Key] = entry.Value;
            }
            changed[entry.Key] = entry.Value;
        }
        return changed;
    }

    private static GameObject InstantiateFor(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
    {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)");
            return null;
        }
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        PhotonView[] views = copy.GetComponents<PhotonView>();
        // A prefab without a PhotonView gets one added in this stub; PUN logs an error and returns
        // null instead.
        if (views.Length == 0)
        {
            views = new PhotonView[] { copy.AddComponent<PhotonView>() };
        }
        object[] copiedData = data == null ? null : (object[])data.Clone();
        foreach (PhotonView view in views)
        {
            view.viewID = ++lastViewId;
            view.owner = owner;
            view.instantiationData = copiedData;
        }
        copy.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo());
        return copy;
    }

    // Another player comes online, in the lobby (roomName "") or in a room, which is made with the options
    // when it does not exist yet; he stays in it, so it lives on when the local client leaves it.
    internal static void AddOther(string userId, string roomName, RoomOptions options)
    {
        others[userId] = roomName;
        if (roomName == "")
        {
            return;
        }
        Room target = FindRoom(roomName);
        if (target == null)
        {
            target = new Room(roomName, options ?? new RoomOptions());
            rooms.Add(target);
        }
        target.playerCount++;
    }

    private static bool ReadyForRoom(string operation)
    {
        if (!isConnected || currentRoom != null)
        {
            Debug.LogError(operation + " failed: the client is not in the lobby (connected and out of any room).");
            return false;
        }
        return true;
    }

    private static Room FindRoom(string roomName)
    {
        foreach (Room listed in rooms)
        {
            if (listed.Name == roomName)
            {
                return listed;
            }
        }
        return null;
    }

    private static bool IsFull(Room candidate)
    {
        return candidate.MaxPlayers > 0 && candidate.PlayerCount >= candidate.MaxPlayers;
    }

    private static bool HasProperties(Room candidate, Hashtable expected)
    {
        if (expected == null)
        {
            return true;
        }
        foreach (KeyValuePair<object, object> entry in expected)
        {
            if (!candidate.CustomProperties.ContainsKey(entry.Key) || !object.Equals(candidate.CustomProperties[entry.Key], entry.Value))
            {
                return false;
            }
        }
        return true;
    }

    private static void EnterRoom(Room target)
    {
        target.playerCount++;
        currentRoom = target;
    }

    private static void LeaveCurrentRoom()
    {
        currentRoom.playerCount--;
        if (currentRoom.playerCount <= 0)
        {
            rooms.Remove(currentRoom);
        }
        currentRoom = null;
    }

    private static void PostFailure(string callback, int code, string message)
    {
        object[] codeAndMsg = new object[] { (short)code, message };
        EngineHost.Post(() => EngineHost.SendToAll(callback, new object[] { codeAndMsg }));
    }
}
