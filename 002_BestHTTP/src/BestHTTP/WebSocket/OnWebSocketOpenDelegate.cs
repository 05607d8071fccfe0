namespace BestHTTP.WebSocket
{
    /// <summary>
    /// A function that is called when the connection to the server is established.
    /// </summary>
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
}
