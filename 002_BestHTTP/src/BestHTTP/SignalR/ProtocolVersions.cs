namespace BestHTTP.SignalR
{
	/// <summary>
	/// The SignalR service versions
	/// </summary>
	public enum ProtocolVersions: byte
	{
		/// <summary>
		/// Byte-backed; only the first value is explicit, so Protocol_2_1 is 1 and Protocol_2_2 is
		/// 2.
		/// </summary>
		Protocol_2_0 = 0,
		Protocol_2_1,
		Protocol_2_2,
	}
}
