namespace BestHTTP.SignalRCore
{
    /// <summary>
    /// With the transfer format option, we can specify how we are sending data over the underlying transport.
    /// </summary>
    public enum TransferModes
    {
        /// <summary>
        /// ITransport.TransferMode reports one of these; Binary is 0 and Text is 1.
        /// </summary>
        Binary                  = 0,
        Text                    = 1,
    }
}
