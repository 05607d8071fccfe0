using System.Collections.Generic;

namespace BestHTTP.SocketIO.JsonEncoders
{
	/// <summary>
	/// Inteface that provides encoding and decoding functions for the plugin.
	/// </summary>
	public interface IJsonEncoder
	{
		/// <summary>
		/// Both directions use List&lt;object&gt;, so payloads are handled as top-level JSON
		/// arrays.
		/// </summary>
		List<object> Decode(string json);

		string Encode(List<object> obj);
	}
}
