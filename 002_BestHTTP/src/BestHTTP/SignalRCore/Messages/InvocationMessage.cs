using System;

namespace BestHTTP.SignalRCore.Messages
{
    /// <summary>
    /// Represents an invocation message for StreamInvocationMessage and InvocationMessage.
    /// </summary>
    public struct InvocationMessage
    {
        /// <summary>
        /// Type of the current message.
        /// </summary>
        public MessageTypes type;

        /// <summary>
        /// Unique id of the current invocation.
        /// </summary>
        public string invocationId;

        public bool nonblocking;

        public string target;

        /// <summary>
        /// In a default instance of this struct, invocationId, target and arguments are all null.
        /// </summary>
        public object[] arguments;
    }
}
