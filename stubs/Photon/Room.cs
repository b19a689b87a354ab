// Stand-in for PUN classic's Room (the local room the client is in).
using ExitGames.Client.Photon;
using UnityEngine;

public class Room : RoomInfo
{
    internal Room(string roomName, RoomOptions options) : base(roomName, options)
    {
    }

    /// <summary>
    /// Read-only here; in PUN the master client can also set it.
    /// </summary>
    public new int MaxPlayers
    {
        get { return maxPlayers; }
    }

    public bool IsOpen
    {
        get { return isOpen; }
        set { isOpen = value; }
    }

    public bool IsVisible
    {
        get { return isVisible; }
        set { isVisible = value; }
    }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        Hashtable changed = PhotonNetwork.MergeProperties(customProperties, propertiesToSet);
        EngineHost.Post(() => EngineHost.SendToAll("OnPhotonCustomRoomPropertiesChanged", changed));
    }
}
