// Stand-in for PUN classic's RoomOptions (what CreateRoom keeps for a local room).
using ExitGames.Client.Photon;

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
    public bool IsOpen = true;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];
}
