namespace BestHTTP.SignalR
{
	/// <summary>
	/// Callback definition to the OnNonHubMessage event.
	/// </summary>
	public delegate void OnNonHubMessageDelegate(Connection connection, object data);
}
