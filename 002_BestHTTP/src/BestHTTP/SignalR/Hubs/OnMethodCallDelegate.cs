namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// Callback definition to the OnMethodCall event.
    /// </summary>
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);
}
