using System;

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// A function that is called when an unrecoverable error happened with the websocket.
    /// </summary>
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

	/// <summary>
	/// A function that is called when an unrecoverable error happened with the websocket.
	/// </summary>
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);
}
