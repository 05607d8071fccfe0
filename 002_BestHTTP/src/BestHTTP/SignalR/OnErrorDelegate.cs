namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback definition to the OnError event.
	/// </summary>
	public delegate void OnErrorDelegate(Connection connection, string error);
}
