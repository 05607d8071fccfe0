using System.Collections.Generic;

namespace BestHTTP.SignalR.JsonEncoders
{
    /// <summary>
    /// Interface for json encoders used to encode and decode json encoded strings.
    /// </summary>
    public interface IJsonEncoder
    {
        string Encode(object obj);
        /// <summary>
        /// Returns a key-to-value map, so the top-level JSON must be an object and not an array.
        /// </summary>
        IDictionary<string, object> DecodeMessage(string json);
    }
}
