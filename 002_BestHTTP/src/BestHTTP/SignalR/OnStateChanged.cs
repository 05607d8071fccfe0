namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback definition to the OnStateChanged event.
	/// </summary>
	public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);
}
