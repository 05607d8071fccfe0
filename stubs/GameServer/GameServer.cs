// Stand-in for the game's servers: the HTTP endpoints (*.php) and the TCP socket server, on
// 127.0.0.1, answering what a scenario file lists (see Scenario.cs). Socket frame, both ways:
// int32 LE total length incl. the 8-byte header, uint32 LE MSG_TYPE, protobuf-net body.
// MSG_HEARTBEAT is echoed as it came (the client's connect check and heartbeat expect that).
// The HTTP port is also the CDN (GameConfigInfo's CDNIp): a path naming a file in the folder "cdn"
// beside the scenario file (e.g. cdn/Bundles/Android/md5.txt) is answered with that file as it is.
// A file sent in a multipart form (an upload, e.g. upload_file.php's "file" with its "path" field)
// is saved under UploadPath (the folder "uploads" beside the scenario file), at path/filename.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using LitJson;

namespace GameServerStub
{
    public class GameServer
    {
        public const int DefaultHttpPort = 10081, DefaultSocketPort = 8101;

        public int HttpPort { get; private set; }
        public int SocketPort { get; private set; }
        public Scenario Scenario { get; private set; }
        /// <summary>The CDN's folder: "cdn" beside the scenario file.</summary>
        public string CdnPath { get; private set; }
        /// <summary>Where uploaded files are saved: "uploads" beside the scenario file, unless set.</summary>
        public string UploadPath { get; set; }

        readonly List<TcpClient> _clients = new List<TcpClient>();
        HttpListener _http;
        TcpListener _tcp;

        public GameServer(string scenarioPath, int httpPort = DefaultHttpPort, int socketPort = DefaultSocketPort)
        {
            HttpPort = httpPort;
            SocketPort = socketPort;
            Scenario = new Scenario(File.ReadAllText(scenarioPath), httpPort, socketPort);
            CdnPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(scenarioPath)), "cdn");
            UploadPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(scenarioPath)), "uploads");
        }

        /// <summary>The log: each request received and each reply sent, in order.</summary>
        static void Write(string line) { Console.WriteLine(line); }

        public void Start()
        {
            _http = new HttpListener();
            _http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            _http.Start();
            _tcp = new TcpListener(IPAddress.Loopback, SocketPort);
            _tcp.Start();
            new Thread(HttpLoop) { IsBackground = true }.Start();
            new Thread(TcpLoop) { IsBackground = true }.Start();
            Write("listening: http 127.0.0.1:" + HttpPort + ", socket 127.0.0.1:" + SocketPort);
        }

        public void Stop()
        {
            _http.Close();
            _tcp.Stop();
            lock (_clients) foreach (var c in _clients.ToArray()) { c.Client.Shutdown(SocketShutdown.Both); c.Close(); }
        }

        void HttpLoop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = _http.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception e) { Write("HTTP error: " + e.Message); }
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath.TrimStart('/');
            var fields = new NameValueCollection(req.QueryString);
            string type = req.ContentType ?? "";
            var raw = new MemoryStream();
            if (req.HasEntityBody) req.InputStream.CopyTo(raw);
            byte[] body = raw.ToArray();
            var files = new List<KeyValuePair<string, byte[]>>();
            if (type.StartsWith("application/x-www-form-urlencoded")) fields.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
            else if (type.StartsWith("multipart/form-data"))
                foreach (byte[] part in Split(body, Encoding.ASCII.GetBytes("--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"'))))
                {
                    int end = IndexOf(part, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
                    if (end < 0) continue;
                    string head = Encoding.UTF8.GetString(part, 0, end);
                    byte[] value = part.Skip(end + 4).Take(Math.Max(0, part.Length - end - 6)).ToArray();   // less the CRLF before the next boundary
                    string name = Header(head, "name"), fileName = Header(head, "filename");
                    if (name == null) continue;
                    fields.Add(name, fileName != null ? "(file " + value.Length + " bytes)" : Encoding.UTF8.GetString(value));
                    if (fileName != null) files.Add(new KeyValuePair<string, byte[]>(fileName, value));
                }
            Write("HTTP <- " + req.HttpMethod + " " + path + " " + string.Join("&", fields.AllKeys.Select(k => k + "=" + fields[k])));
            foreach (var f in files)
            {
                string saved = Path.GetFullPath(Path.Combine(UploadPath, fields["path"] ?? "", Path.GetFileName(f.Key)));
                if (!saved.StartsWith(Path.GetFullPath(UploadPath))) { Write("HTTP upload outside the upload folder refused: " + saved); continue; }
                Directory.CreateDirectory(Path.GetDirectoryName(saved));
                File.WriteAllBytes(saved, f.Value);
                Write("HTTP saved " + saved + " (" + f.Value.Length + " bytes)");
            }
            string file = Path.Combine(CdnPath, path);
            if (path.Length > 0 && File.Exists(file))
            {
                byte[] content = File.ReadAllBytes(file);
                Write("HTTP -> file " + content.Length + " bytes");
                ctx.Response.ContentType = "application/octet-stream";
                ctx.Response.ContentLength64 = content.Length;
                ctx.Response.OutputStream.Write(content, 0, content.Length);
                ctx.Response.Close();
                return;
            }
            JsonData reply = Scenario.Find("http", path, k => fields[k]);
            string text = reply == null ? "" : reply.ToJson();
            Write(reply == null ? "HTTP -> 404 (no reply in scenario)" : "HTTP -> " + text);
            ctx.Response.StatusCode = reply == null ? 404 : 200;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            byte[] data = Encoding.UTF8.GetBytes(text);
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        void TcpLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = _tcp.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (_clients) _clients.Add(client);
                Write("TCP connected " + client.Client.RemoteEndPoint);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            var stream = client.GetStream();
            try
            {
                byte[] head = new byte[8];
                while (ReadAll(stream, head))
                {
                    int length = BitConverter.ToInt32(head, 0);
                    var type = (MSG.MSG_TYPE)BitConverter.ToUInt32(head, 4);
                    byte[] body = new byte[length - 8];
                    if (!ReadAll(stream, body)) break;
                    Handle(stream, type, body);
                }
            }
            catch (Exception e) { Write("TCP error: " + e.Message); }
            lock (_clients) _clients.Remove(client);
            client.Close();
            Write("TCP closed");
        }

        void Handle(Stream stream, MSG.MSG_TYPE type, byte[] body)
        {
            string name = type.ToString();
            Type cls = type == MSG.MSG_TYPE.MSG_HEARTBEAT ? Scenario.MessageClass("msg_IntValues", false) : Scenario.RequestClass(name);
            object msg = cls != null && body.Length > 0 ? Scenario.Deserialize(cls, body) : null;
            Write("TCP <- " + name + " " + (msg != null ? Scenario.ToJson(msg) : body.Length + " bytes"));
            if (type == MSG.MSG_TYPE.MSG_HEARTBEAT)
            {
                Send(stream, type, body, "(echo)");
                return;
            }
            JsonData replies = Scenario.Find("socket", name, k => Scenario.Field(msg, k));
            if (replies == null)
            {
                Write("TCP (no reply in scenario)");
                return;
            }
            for (int i = 0; i < replies.Count; i++)
            {
                JsonData r = replies[i];
                MSG.MSG_TYPE replyType;
                object reply;
                try
                {
                    replyType = (MSG.MSG_TYPE)Enum.Parse(typeof(MSG.MSG_TYPE), r["type"].ToString());
                    reply = r.Keys.Contains("class") ? Scenario.FromJson(r.Keys.Contains("body") ? r["body"] : new JsonData(), Scenario.MessageClass((string)r["class"])) : null;
                }
                catch (Exception e)
                {
                    Write("TCP scenario error, reply skipped: " + r.ToJson() + ": " + (e.InnerException ?? e).Message);
                    continue;
                }
                Send(stream, replyType, Scenario.Serialize(reply), reply != null ? Scenario.ToJson(reply) : "");
            }
        }

        void Send(Stream stream, MSG.MSG_TYPE type, byte[] body, string text)
        {
            byte[] frame = new byte[8 + body.Length];
            BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
            BitConverter.GetBytes((uint)type).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            Write("TCP -> " + type + " " + text);
            lock (stream) stream.Write(frame, 0, frame.Length);
        }

        // A multipart body's parts, between the boundary lines.
        static List<byte[]> Split(byte[] body, byte[] boundary)
        {
            var parts = new List<byte[]>();
            int at = IndexOf(body, boundary, 0);
            while (at >= 0)
            {
                int start = at + boundary.Length, next = IndexOf(body, boundary, start);
                if (next < 0) break;
                parts.Add(body.Skip(start).Take(next - start).ToArray());
                at = next;
            }
            return parts;
        }

        static int IndexOf(byte[] data, byte[] what, int from)
        {
            for (int i = from; i <= data.Length - what.Length; i++)
            {
                int k = 0;
                while (k < what.Length && data[i + k] == what[k]) k++;
                if (k == what.Length) return i;
            }
            return -1;
        }

        // A parameter of a part's Content-Disposition header, e.g. name="file".
        static string Header(string head, string key)
        {
            int i = head.IndexOf(" " + key + "=\"");
            if (i < 0) i = head.IndexOf(";" + key + "=\"");
            if (i < 0) return null;
            i += key.Length + 3;
            return head.Substring(i, head.IndexOf('"', i) - i);
        }

        static bool ReadAll(Stream s, byte[] buf)
        {
            for (int n = 0, r; n < buf.Length; n += r)
                if ((r = s.Read(buf, n, buf.Length - n)) <= 0) return false;
            return true;
        }

        /// <summary>GameServer.exe [--http-port N] [--socket-port N] [--scenario FILE]</summary>
        public static void Main(string[] args)
        {
            // By default the scenario shipped beside the program.
            string scenario = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "scenario.json");
            int http = DefaultHttpPort, socket = DefaultSocketPort;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--http-port") http = int.Parse(args[i + 1]);
                else if (args[i] == "--socket-port") socket = int.Parse(args[i + 1]);
                else if (args[i] == "--scenario") scenario = args[i + 1];
                else { Console.Error.WriteLine("usage: GameServer.exe [--http-port N] [--socket-port N] [--scenario FILE]"); return; }
            }
            new GameServer(scenario, http, socket).Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
