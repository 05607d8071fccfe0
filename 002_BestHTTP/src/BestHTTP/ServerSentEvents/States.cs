namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Define the possible states of the event source.
	/// </summary>
	public enum States
	{
		/// <summary>
		/// Values follow declaration order, Initial 0 through Closed 5; inserting a member
		/// renumbers the later ones.
		/// </summary>
		Initial,
		Connecting,
		Open,
		Retrying,
		Closing,
		Closed
	}
}
