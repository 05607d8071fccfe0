// Stands in for BestHTTP's HTTPRequest (the plugin's core is not in the sources): a request with
// a method, form fields and binary data (encoded by the engine's WWWForm: url-encoded, or
// multipart when there is binary data), raw data and a timeout. Send hands it to a worker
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

        readonly UnityEngine.WWWForm form = new UnityEngine.WWWForm();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public void AddField(string fieldName, string value) { form.AddField(fieldName, value ?? string.Empty); }

        public void AddBinaryData(string fieldName, byte[] content, string fileName) { form.AddBinaryData(fieldName, content, fileName, "application/octet-stream"); }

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
                byte[] formData = form.data;   // empty without fields
                bool bodyless = MethodType == HTTPMethods.Get || MethodType == HTTPMethods.Head;
                // HttpWebRequest sends no body with GET/HEAD, so their fields go in the query.
                if (bodyless && formData.Length > 0)
                    uri = new Uri(uri + (uri.Query.Length > 0 ? "&" : "?") + Encoding.UTF8.GetString(formData));
                var web = (HttpWebRequest)WebRequest.Create(uri);
                web.Method = MethodType.ToString().ToUpperInvariant();
                web.Proxy = null;
                web.Timeout = web.ReadWriteTimeout = (int)Timeout.TotalMilliseconds;
                // A POST without fields still says "Content-Length: 0" (servers refuse one without a length).
                byte[] body = bodyless ? null : RawData ?? formData;
                if (body != null)
                {
                    if (RawData == null && body.Length > 0) web.ContentType = form.headers["Content-Type"];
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
