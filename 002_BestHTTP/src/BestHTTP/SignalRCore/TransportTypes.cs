namespace BestHTTP.SignalRCore
{
    /// <summary>
    /// Transport types.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// Sole member, value 0, so it is what ITransport.TransportType reports.
        /// </summary>
        WebSocket,
    }
}
