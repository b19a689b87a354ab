// Stand-in for PUN classic's FriendInfo (one entry of PhotonNetwork.Friends).
public class FriendInfo
{
    public string Name { get; internal set; }

    public bool IsOnline { get; internal set; }

    public string Room { get; internal set; }

    public bool IsInRoom
    {
        get { return IsOnline && !string.IsNullOrEmpty(Room); }
    }
}
