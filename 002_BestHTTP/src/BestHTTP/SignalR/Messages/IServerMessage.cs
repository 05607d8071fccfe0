namespace BestHTTP.SignalR.Messages
{
    /// <summary>
    /// Interface for messages from the server.
    /// </summary>
    public interface IServerMessage
    {
        /// <summary>
        /// The message type.
        /// </summary>
        MessageTypes Type { get; }

        /// <summary>
        /// Parsing the server's response.
        /// </summary>
        void Parse(object data);
    }
}
