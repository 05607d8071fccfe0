namespace BestHTTP.SignalR.Transports
{
	/// <summary>
	/// Callback definition to the OnStateChanged event.
	/// </summary>
	public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
