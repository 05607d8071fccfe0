namespace BestHTTP.WebSocket
{
    /// <summary>
    /// A function that is called when the server sends a complete text message.
    /// </summary>
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
}
