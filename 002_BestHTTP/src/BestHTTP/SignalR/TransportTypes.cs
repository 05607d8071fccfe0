namespace BestHTTP.SignalR
{
    /// <summary>
    /// Different implemented transport types.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// Values follow declaration order: WebSocket 0, ServerSentEvents 1, LongPoll 2.
        /// </summary>
        WebSocket,
        ServerSentEvents,
        LongPoll,
    }
}
