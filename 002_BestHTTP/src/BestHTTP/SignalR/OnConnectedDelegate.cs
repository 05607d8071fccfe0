namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback definition to the OnConnected event.
	/// </summary>
	public delegate void OnConnectedDelegate(Connection connection);
}
