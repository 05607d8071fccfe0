namespace BestHTTP.SignalR
{
    /// <summary>
    /// Different request types.
    /// </summary>
    public enum RequestTypes
    {
        /// <summary>
        /// Passed to OnPrepareRequestDelegate so a handler can tell which request it is preparing.
        /// </summary>
        Negotiate,
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }
}
