using System;

using BestHTTP.WebSocket.Frames;

namespace BestHTTP.WebSocket.Extensions
{
	/// <summary>
	/// Interface for frame extensions.
	/// See: http://tools.ietf.org/html/rfc6455#section-9
	/// </summary>
	public interface IExtension
	{
        /// <summary>
        /// This function called before sending the extension negotiation request when the HTTPRequest is built to send.
        /// </summary>
        void AddNegotiation(HTTPRequest request);

        /// <summary>
        /// Parsing the extension's negotiation result.
        /// </summary>
        bool ParseNegotiation(WebSocketResponse resp);

        /// <summary>
        /// Using the writer, and the already written (not sent) header byte the extension can return a new, modified header byte.
        ///  This new value will be the header's first byte.
        /// </summary>
        Byte GetFrameHeader(WebSocketFrame writer, byte inFlag);

        /// <summary>
        /// To support WebSocket protocol extensions, this function called after the frame is written to a buffer,
        /// just before the actual sending, and  gives him there its last chance to modify the data to send out.
        /// </summary>
        byte[] Encode(WebSocketFrame writer);

        /// <summary>
        /// Before the actual message is decoded this function gives him a chance to modify the received data,
        ///  and using the given header flags the extension can decide if it has to or not to do anything with it.
        /// </summary>
        byte[] Decode(byte header, byte[] data);
    }
}
