namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback definition to the OnClosed event.
	/// </summary>
	public delegate void OnClosedDelegate(Connection connection);
}
