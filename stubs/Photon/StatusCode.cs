// Stand-in for Photon3Unity3D's ExitGames.Client.Photon.StatusCode (the values DisconnectCause names).
namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Holds far fewer codes than the library's enum.
    /// </summary>
    public enum StatusCode
    {
        SecurityExceptionOnConnect = 1022,
        ExceptionOnConnect = 1023,
        Exception = 1026,
        InternalReceiveException = 1039,
        TimeoutDisconnect = 1040,
        DisconnectByServerTimeout = 1041,
        DisconnectByServerUserLimit = 1042
    }
}
