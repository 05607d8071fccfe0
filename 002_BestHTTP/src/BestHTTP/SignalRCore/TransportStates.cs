namespace BestHTTP.SignalRCore
{
    /// <summary>
    /// Different states of a transport.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// Failed is separate from Closed; ITransport.ErrorReason holds the error behind the
        /// failure.
        /// </summary>
        Initial,
        Connecting,
        Connected,
        Closing,
        Failed,
        Closed
    }
}
