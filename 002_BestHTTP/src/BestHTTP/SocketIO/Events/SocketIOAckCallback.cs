namespace BestHTTP.SocketIO.Events
{
	/// <summary>
	/// Callback for sent events with Ack.
	/// </summary>
	public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
}
