// Stands in for the BestHTTP protocol classes (WebSocket, SignalR, Socket.IO, Server-Sent
// Events) that the delegates and interfaces under src/BestHTTP name. No game file opens one of
// these connections, so they carry no members.
namespace BestHTTP.WebSocket
{
    public sealed class WebSocket { }
    public sealed class WebSocketResponse { }
}

namespace BestHTTP.WebSocket.Frames
{
    public sealed class WebSocketFrame { }
    public sealed class WebSocketFrameReader { }
}

namespace BestHTTP.SignalR
{
    public sealed class Connection { }
    public enum TransportStates { }
}

namespace BestHTTP.SignalR.Authentication
{
    public interface IAuthenticationProvider { }
}

namespace BestHTTP.SignalR.Transports
{
    public abstract class TransportBase { }
}

namespace BestHTTP.SignalR.Hubs
{
    public class Hub { }
}

namespace BestHTTP.SignalR.Messages
{
    public struct ClientMessage { }
    public sealed class MethodCallMessage { }
    public sealed class ResultMessage { }
    public sealed class FailureMessage { }
    public sealed class ProgressMessage { }
}

namespace BestHTTP.SignalRCore
{
    public interface IAuthenticationProvider { }
}

namespace BestHTTP.SignalRCore.Messages
{
    /// <summary>The kinds InvocationMessage.cs says it carries.</summary>
    public enum MessageTypes { }
}

namespace BestHTTP.SocketIO
{
    public sealed class Socket { }
    public sealed class Packet { }
}

namespace BestHTTP.ServerSentEvents
{
    public sealed class EventSource { }
    public sealed class Message { }
}
