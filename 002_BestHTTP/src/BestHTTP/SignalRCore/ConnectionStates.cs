using System;

namespace BestHTTP.SignalRCore
{
    /// <summary>
    /// Options of the current state of a HubConnection.
    /// </summary>
    public enum ConnectionStates
    {
        /// <summary>
        /// Initial state. Start() method changes state to Authenticating.
        /// </summary>
        Initial,

        /// <summary>
        /// If the HubOptions has an IAuthenticationProvider instance, the negotiation process will block on this state until the provider calls NegotiateWithAccessToken and the negotiation succedes.
        /// </summary>
        Authenticating,

        /// <summary>
        /// Perform an HTTP POST request to get the available transports, and their parameters, the server can provide to the client.
        /// </summary>
        Negotiating,

        /// <summary>
        /// In Connected state the plugin start to send the internal packages between the plugin and the server (ping and ping response messages)
        /// </summary>
        Connected,

        /// <summary>
        /// When the plugins start to close the connection (by user or by error) it will first send a close message to the server.
        /// </summary>
        CloseInitiated,

        /// <summary>
        /// Terminal state. The transport is closed and all un-finished hub call will be aborted.
        /// </summary>
        Closed
    }

    /// <summary>
    /// Interface that represents a transport that can be used by hubs.
    /// </summary>
    public interface ITransport
    {
        /// <summary>
        /// Gets the transfer mode of the transport, either Binary or as a Text.
        /// </summary>
        TransferModes TransferMode { get; }

        /// <summary>
        /// The enum based type of the transport.
        /// </summary>
        TransportTypes TransportType { get; }

        /// <summary>
        /// The current state of the transport.
        /// </summary>
        TransportStates State { get; }

        /// <summary>
        /// The last error that caused the transport to fail.
        /// </summary>
        string ErrorReason { get; }

        /// <summary>
        /// Called by the transport when it's state changes.
        /// </summary>
        event Action<TransportStates, TransportStates> OnStateChanged;

        /// <summary>
        /// Start to connect to the server.
        /// </summary>
        void StartConnect();

        /// <summary>
        /// Start to close the connection.
        /// </summary>
        void StartClose();

        /// <summary>
        /// Send a packet to the server.
        /// </summary>
        void Send(byte[] msg);
    }
}
