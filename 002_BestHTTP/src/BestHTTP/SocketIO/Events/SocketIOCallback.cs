using BestHTTP.SocketIO.Events;

namespace BestHTTP.SocketIO.Events
{
    /// <summary>
    /// Callback for a normal event.
    /// </summary>
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}
