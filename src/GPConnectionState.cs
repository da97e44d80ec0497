/// <summary>
/// Defines valid states for a connection to the play games services.
/// </summary>
public enum GPConnectionState
{
    /// <summary>
    /// The GPGManager has not been properly configured to support the
    /// GPG services
    /// </summary>
    STATE_UNCONFIGURED,

    /// <summary>
    /// There is no cached user connection and one must be initiated by a user call.
    /// </summary>
    STATE_DISCONNECTED,

    /// <summary>
    /// A background task is running which is attempting to connect to GPG.
    /// </summary>
    STATE_CONNECTING,

    /// <summary>
    /// A connection to GPG exists with a valid user session
    /// </summary>
    STATE_CONNECTED
}
