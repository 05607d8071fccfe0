using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// A Connection routes traffic through this contract. HasSentMessageId picks the hub that owns
    /// a returned invocation id, OnMethod receives hub method calls from the server, and OnMessage
    /// receives the other data messages.
    /// </summary>
    public interface IHub
    {
        /// <summary>
        /// Parent Connection instance.
        /// </summary>
        Connection Connection { get; set; }

        /// <summary>
        /// Sends a method call to the server with the given method descriptor object. It will create a
        /// new invocation id, update the clientMsg's InvocationId property with it then store it for
        /// further use to match it against return messages.
        /// </summary>
        bool Call(ClientMessage msg);

        /// <summary>
        /// It means that this hub has the ID. A returned message will contain this ID and the hub has to decide is it for him or not.
        /// </summary>
        bool HasSentMessageId(ulong id);

        /// <summary>
        /// Closes this hub.
        /// </summary>
        void Close();

        /// <summary>
        /// When the connection send a hub message, it will call the hub's OnMethod() function to process.
        /// </summary>
        void OnMethod(MethodCallMessage msg);

        /// <summary>
        /// General message handler for data messages.
        /// </summary>
        void OnMessage(IServerMessage msg);
    }
}
