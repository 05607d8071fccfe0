namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    /// Supported transport type.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// Polling is 0, so an uninitialized field of this type reads as Polling.
        /// </summary>
        Polling,
        WebSocket,
    }
}
