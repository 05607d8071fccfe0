namespace BestHTTP.SignalR
{
	/// <summary>
	/// Connection states.
	/// </summary>
	public enum ConnectionStates
	{
		/// <summary>
		/// Values follow declaration order, Initial 0 through Closed 6; inserting a member
		/// renumbers the later ones.
		/// </summary>
		Initial,
		Authenticating,
		Negotiating,
		Connecting,
		Connected,
		Reconnecting,
		Closed
	}
}
