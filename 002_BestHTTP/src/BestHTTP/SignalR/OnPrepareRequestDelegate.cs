namespace BestHTTP.SignalR
{
    /// <summary>
    /// Callback definition to the OnPrepareRequest event.
    /// </summary>
    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);
}
