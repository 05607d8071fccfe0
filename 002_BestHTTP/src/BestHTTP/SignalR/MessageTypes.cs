using System;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// For transport mechanisms, the payload may have additional details that indicate messages in the payload that aren't destined for the parameter-specified MethodName.
    /// Additional messages may be directed to MethodName of other registered Hubs or to the connection itself. These additional messages are specified as a JSON array under the parameter M in the payload.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// The numbers are explicit and IServerMessage.Type reports them, so existing values must
        /// stay fixed when types are added.
        /// </summary>
        KeepAlive = 0,      // A keep alive
        Data = 1,           // Invoked Client function
        Multiple = 2,       // An array of messages is in the "messages" body
        Result = 3,         // Result responses to hub-calls from the client
        Failure = 4,        // Carries a result response of a call. {I: "1", E: "Error message" } , when "E" is abscent it has a custom exception in "D"
        MethodCall = 5,     // Call Hub functions
        /// <summary>
        /// Pairs with the ProgressMessage passed to OnMethodProgressDelegate.
        /// </summary>
        Progress = 6
    }
}
