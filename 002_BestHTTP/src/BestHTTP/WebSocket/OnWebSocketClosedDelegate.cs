using System;

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// A function that is called when the connection to the server is closed.
    /// </summary>
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);
}
