// Stand-in for PUN classic's ServerSettings (PhotonNetwork.PhotonServerSettings: app id and region).
public class ServerSettings
{
    public string AppID;
    public CloudRegionCode PreferredRegion;

    public void UseCloud(string cloudAppid, CloudRegionCode code)
    {
        AppID = cloudAppid;
        PreferredRegion = code;
    }
}
