#region Using Directives
using ExitGames.Client.Photon;
#endregion

/// <summary>
/// This provides a simple enumeration of values, which are used for disconnect.
/// </summary>
    public enum DisconnectCause {
        /// <summary>Disconnect happened when the authentication procedure was not finished yet.</summary>
        InvalidAuthentication = ErrorCode.InvalidAuthentication,
        /// <summary>Disconnect happened when client has hit the Photon CCU limit.</summary>
        MaxCcuReached = ErrorCode.MaxCcuReached,
        /// <summary>Disconnect happened when clients was redirected to another region server, but could not switch, i.e. updated the cloud service which provides the region server list a bit later.</summary>
        InvalidRegion = ErrorCode.InvalidRegion,

        /// <summary>WebGL doesn't allow TCP connections to Photon. Affects: WebGL exports played in browser.</summary>
        SecurityExceptionOnConnect = StatusCode.SecurityExceptionOnConnect,
        /// <summary>Client timed out clientside already. Sometimes, a timeout adds a disconnect-cause, but that is rare.</summary>
        DisconnectByClientTimeout = StatusCode.TimeoutDisconnect,
        /// <summary>This is an internal value. Receiving datagrams can cause an exception, when the client is disconnecting (at the same time). Otherwise this should not cause a problem and client will try to reconnect anyways.</summary>
        InternalReceiveException = StatusCode.InternalReceiveException,
        /// <summary>A timeout disconnect is produced by Photon, when it detects that no UDP package was coming in for a while. For Unity, try to prevent this with Application.runInBackground = true. Photon has different timeout values for user code being stuck (e.g. in condition checks) and regular timeouts.</summary>
        DisconnectByServerTimeout = StatusCode.DisconnectByServerTimeout,
        /// <summary>The server actively disconnects a client. This could be by a gameserver's call to Disconnect, by the server's Client Control (e.g. due to bad state/behavior?) or by way of a "Kick User". Check for a debug message for details. The other causes listed here are more specific, so always check which one you got.</summary>
        DisconnectByServerLogic = 1043,
        /// <summary>For the DisconnectByServerUserLimit, the server sends an event with error-code "ErrorCode.MaxCcu" and "StatusCode.DisconnectByServer" (which evaluates to 1042). If the CCU really is full, this is followed by a disconnect. </summary>
        DisconnectByServerUserLimit = StatusCode.DisconnectByServerUserLimit,
        /// <summary>When the Authentication ticket expired, the server sends an "ErrorCode.AuthenticationTicketExpired" (32753), and also sends a disconnect with this "reason". </summary>
        AuthenticationTicketExpired = ErrorCode.AuthenticationTicketExpired,

        /// <summary>Connection exception happens when physical connection can't be established. E.g. when: Socket connect fails, Handshake fails, Security Exception happen</summary>
        ExceptionOnConnect = StatusCode.ExceptionOnConnect,
        /// <summary>Socket exception happens if the underlying socket reports an error, E.g. SocketException happens on Send/Receieve or General socket errors.</summary>
        Exception = StatusCode.Exception
}
