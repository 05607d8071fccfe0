// Stands in for BestHTTP's HTTPRequest (the plugin's core is not in the sources): a request with
// a method, form fields, binary data, raw data and a timeout. Send hands it to a worker
// thread that talks to the server through System.Net (HttpWebRequest); the result, or null on a
// network error or timeout, reaches Callback on the main thread through HTTPManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace BestHTTP
{
    public sealed class HTTPRequest : IDisposable
    {
        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public OnDownloadProgressDelegate OnProgress { get; set; }
        public OnUploadProgressDelegate OnUploadProgress { get; set; }
        public bool UploadProgressChanged { get; set; }
        /// <summary>Sent as the body instead of the form when set.</summary>
        public byte[] RawData { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public HTTPResponse Response { get; private set; }

        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<(string field, byte[] data, string fileName)> binaries = new List<(string, byte[], string)>();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }

        public void AddBinaryData(string fieldName, byte[] content, string fileName) { binaries.Add((fieldName, content, fileName)); }

        public HTTPRequest Send()
        {
            HTTPManager.Start();
            new Thread(Run) { IsBackground = true, Name = "HTTPRequest " + Uri }.Start();
            return this;
        }

        void Run()
        {
            HttpWebResponse webResponse = null;
            try
            {
                var uri = Uri;
                bool bodyless = MethodType == HTTPMethods.Get || MethodType == HTTPMethods.Head;
                // HttpWebRequest sends no body with GET/HEAD, so their fields go in the query.
                if (bodyless && fields.Count > 0)
                    uri = new Uri(uri + (uri.Query.Length > 0 ? "&" : "?") + UrlEncoded());
                var web = (HttpWebRequest)WebRequest.Create(uri);
                web.Method = MethodType.ToString().ToUpperInvariant();
                web.Proxy = null;
                web.Timeout = web.ReadWriteTimeout = (int)Timeout.TotalMilliseconds;
                // A POST without fields still says "Content-Length: 0" (servers refuse one without a length).
                byte[] body = bodyless ? null : Body(web) ?? new byte[0];
                if (body != null)
                {
                    web.ContentLength = body.Length;
                    using (var s = web.GetRequestStream()) s.Write(body, 0, body.Length);
                    if (OnUploadProgress != null) HTTPManager.Post(() => OnUploadProgress?.Invoke(this, body.Length, body.Length));
                }
                try { webResponse = (HttpWebResponse)web.GetResponse(); }
                catch (WebException e) when (e.Response is HttpWebResponse r) { webResponse = r; }
                Response = Read(webResponse);
            }
            catch (Exception) { } // a network error or timeout: the callback gets no response
            finally { webResponse?.Close(); }
            HTTPManager.Post(() => Callback?.Invoke(this, Response));
        }

        string UrlEncoded()
        {
            var sb = new StringBuilder();
            foreach (var f in fields)
                sb.Append(sb.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
            return sb.ToString();
        }

        byte[] Body(HttpWebRequest web)
        {
            if (RawData != null) return RawData;
            if (binaries.Count == 0)
            {
                if (fields.Count == 0) return null;
                web.ContentType = "application/x-www-form-urlencoded";
                return Encoding.UTF8.GetBytes(UrlEncoded());
            }
            string boundary = "BestHTTP_" + Guid.NewGuid().ToString("N");
            web.ContentType = "multipart/form-data; boundary=" + boundary;
            var ms = new MemoryStream();
            void Text(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
            foreach (var f in fields)
                Text("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            foreach (var b in binaries)
            {
                Text("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + b.field + "\"; filename=\"" + b.fileName +
                     "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                ms.Write(b.data, 0, b.data.Length);
                Text("\r\n");
            }
            Text("--" + boundary + "--\r\n");
            return ms.ToArray();
        }

        HTTPResponse Read(HttpWebResponse web)
        {
            var response = new HTTPResponse((int)web.StatusCode);
            foreach (string name in web.Headers.AllKeys)
                response.Headers[name.ToLowerInvariant()] = new List<string>(web.Headers.GetValues(name));
            long length = web.ContentLength;
            var ms = new MemoryStream();
            using (var s = web.GetResponseStream())
            {
                var buffer = new byte[16384];
                int n;
                while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, n);
                    long done = ms.Length;
                    if (OnProgress != null) HTTPManager.Post(() => OnProgress?.Invoke(this, done, length < 0 ? done : length));
                }
            }
            response.Data = ms.ToArray();
            return response;
        }

        public void Dispose()
        {
            if (Response != null) Response.Data = null;
        }
    }
}
