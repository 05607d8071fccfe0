namespace BestHTTP.WebSocket
{
    /// <summary>
    /// A function that is called when the server sends a complete binary message.
    /// </summary>
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
}
