namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Callback definition for retry events. Should return true to retry connection or false to not.
	/// </summary>
	public delegate bool OnRetryDelegate(EventSource eventSource);

	/// <summary>
	/// Handlers get both the previous and the new state, so they can react to specific transitions.
	/// </summary>
	public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);
}
