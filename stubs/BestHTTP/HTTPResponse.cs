// Stands in for BestHTTP's HTTPResponse: the status, headers (names lower-cased) and body of a
// finished HTTPRequest.
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; private set; }
        public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }
        public Dictionary<string, List<string>> Headers { get; } = new Dictionary<string, List<string>>();
        public byte[] Data { get; internal set; }

        string dataAsText;
        public string DataAsText
        {
            get { return Data == null ? null : dataAsText ?? (dataAsText = Encoding.UTF8.GetString(Data)); }
        }

        internal HTTPResponse(int statusCode) { StatusCode = statusCode; }
    }
}
