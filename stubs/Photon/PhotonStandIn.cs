// Stand-in control, not part of PUN: the other players of the Photon cloud as the local client sees them
// (PhotonNetwork.FindFriends, the room list, rooms it can join). Tests use it. They never join the local
// client's own room.
public static class PhotonStandIn
{
    // A player, by his user id, online in the lobby (roomName "") or in a room: a room of that name that
    // does not exist yet is made with these options, with him in it.
    public static void PlayerOnline(string userId, string roomName, RoomOptions options)
    {
        PhotonNetwork.AddOther(userId, roomName, options);
    }
}
