namespace BestHTTP.SignalR.Messages
{
    /// <summary>
    /// Interface for hub messages.
    /// </summary>
    public interface IHubMessage
    {
        /// <summary>
        /// Unique id of the message.
        /// </summary>
        ulong InvocationId { get; }
    }
}
