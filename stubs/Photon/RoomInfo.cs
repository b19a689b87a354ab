// Stand-in for PUN classic's RoomInfo (a local room as listed by GetRoomList).
using ExitGames.Client.Photon;

public class RoomInfo
{
    internal readonly string name;
    internal readonly Hashtable customProperties = new Hashtable();
    internal readonly byte maxPlayers;
    internal int playerCount;
    internal bool isOpen;
    internal bool isVisible;

    internal RoomInfo(string roomName, RoomOptions options)
    {
        name = roomName;
        maxPlayers = options.MaxPlayers;
        isOpen = options.IsOpen;
        isVisible = options.IsVisible;
        // Every custom property is kept; a PUN lobby listing carries only the keys named in
        // CustomRoomPropertiesForLobby.
        if (options.CustomRoomProperties != null)
        {
            PhotonNetwork.MergeProperties(customProperties, options.CustomRoomProperties);
        }
    }

    public string Name
    {
        get { return name; }
    }

    public int PlayerCount
    {
        get { return playerCount; }
    }

    public byte MaxPlayers
    {
        get { return maxPlayers; }
    }

    public Hashtable CustomProperties
    {
        get { return customProperties; }
    }
}
