namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Callback definition for error messages.
	/// </summary>
	public delegate void OnErrorDelegate(EventSource eventSource, string error);

	/// <summary>
	/// Callback definition for messages.
	/// </summary>
	public delegate void OnEventDelegate(EventSource eventSource, Message message);

	/// <summary>
	/// Callback definition for messages without any extra data sent by the server.
	/// </summary>
	public delegate void OnGeneralEventDelegate(EventSource eventSource);

	/// <summary>
	/// Callback definition for messages.
	/// </summary>
	public delegate void OnMessageDelegate(EventSource eventSource, Message message);
}
