namespace BestHTTP.WebSocket
{
    /// <summary>
    /// WebSocket connectivity states.
    /// </summary>
    public enum WebSocketStates : byte
    {
        /// <summary>
        /// Initial state, socket is still connecting.
        /// </summary>
        Connecting = 0,

        /// <summary>
        /// Connection established.
        /// </summary>
        Open,

        /// <summary>
        /// Currently being closed.
        /// </summary>
        Closing,

        /// <summary>
        /// Connection closed. State is the initial before the Open and after the Closed.
        /// </summary>
        Closed,

        /// <summary>
        /// Unknown state. An error may occured or something really unexpected.
        /// </summary>
        Unknown
    }
}
