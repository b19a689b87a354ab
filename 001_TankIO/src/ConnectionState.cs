#region Using Directives


#endregion

/// <summary>
/// This reflects the known connection states of the client (which are mainly given in the LoadBalancing.PeerBase.Connect* methods).
/// For convenience, some of the inactive values are set as well by default e.g. in <see cref="PeerBase.SendOutgoingCommands"/>.
/// </summary>
public enum ConnectionState {
    /// <remarks>Initialization, connection is fresh but not used yet. This is not exactly disconnected, so it requires a Service / SendOutgoingCommands call.</remarks>
    Disconnected = 0,
    /// <remarks>Explicit Connect in process.</remarks>
    Connecting = 1,
    /// <remarks>Payload connection established.</remarks>
    Connected = 2,
    /// <remarks>Disconnect command sent. As we are sending reliable, this implies we wait for ACK. Once that comes in, state becomes Unconnected.</remarks>
    Disconnecting = 3,
    /// <remarks>A more complicated way of exiting things, the state stays "Connected" until photon acks this but the game layer/client app has to also exit. These are actually "inactive" values.</remarks>
    InitializingApplication = 4
}
