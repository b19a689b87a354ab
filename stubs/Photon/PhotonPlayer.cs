// Stand-in for PUN classic's PhotonPlayer (only the local player exists).
using ExitGames.Client.Photon;
using UnityEngine;

public class PhotonPlayer
{
    private readonly bool isLocal;
    private readonly Hashtable customProperties = new Hashtable();

    internal PhotonPlayer(bool isLocal)
    {
        this.isLocal = isLocal;
        NickName = "";
    }

    public string NickName { get; set; }

    public Hashtable CustomProperties
    {
        get { return customProperties; }
    }

    public bool IsLocal
    {
        get { return isLocal; }
    }

    /// <summary>
    /// Only the local player can be master here, unlike PUN, where a remote master client reports
    /// true as well.
    /// </summary>
    public bool IsMasterClient
    {
        get { return isLocal && PhotonNetwork.isMasterClient; }
    }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        Hashtable changed = PhotonNetwork.MergeProperties(customProperties, propertiesToSet);
        EngineHost.Post(() => EngineHost.SendToAll("OnPhotonPlayerPropertiesChanged", new object[] { new object[] { this, changed } }));
    }
}
