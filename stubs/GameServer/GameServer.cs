// Stand-in for the game's servers: the HTTP endpoints (*.php), the TCP socket server (the lobby)
// and the battle server's TCP socket, on 127.0.0.1, answering what a scenario file lists (see
// Scenario.cs): the lobby socket from its "socket" section, the battle socket (the address a
// scenario reply such as NotifyStartBattleMsg hands the client) from its "battle" section.
// Socket frame, both ways: int32 LE total length incl. the 8-byte header, uint32 LE MSG_TYPE,
// protobuf-net body. MSG_HEARTBEAT is echoed as it came (the client's connect check and heartbeat
// expect that). A battle server numbers what it sends: on the battle socket each reply whose
// message has a msg_idx field that the scenario leaves unset gets the connection's next number.
// The HTTP port is also the CDN (GameConfigInfo's CDNIp): a path naming a file in the folder "cdn"
// beside the scenario file (e.g. cdn/Bundles/Android/md5.txt) is answered with that file as it is.
// A file sent in a multipart form (an upload, e.g. upload_file.php's "file" with its "path" field)
// is saved under UploadPath (the folder "uploads" beside the scenario file), at path/filename, and
// served back from there like the CDN's files; a head picture posted to upload_head_icon.php is
// saved as path/<player_id>.png, where the game fetches a player's head from.
// Console (standard input), one command a line: "drop" closes every client's socket, as a dropped
// connection; "push NAME" sends the scenario's push of that name to every client, and
// "push {"type": ..., "class": ..., "body": {...}}" that one message.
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
        public const int DefaultHttpPort = 10081, DefaultSocketPort = 8101, DefaultBattlePort = 8102;

        public int HttpPort { get; private set; }
        public int SocketPort { get; private set; }
        public int BattlePort { get; private set; }
        public Scenario Scenario { get; private set; }
        /// <summary>The CDN's folder: "cdn" beside the scenario file.</summary>
        public string CdnPath { get; private set; }
        /// <summary>Where uploaded files are saved: "uploads" beside the scenario file, unless set.</summary>
        public string UploadPath { get; set; }

        readonly List<TcpClient> _clients = new List<TcpClient>();
        HttpListener _http;
        TcpListener _tcp, _battle;

        public GameServer(string scenarioPath, int httpPort = DefaultHttpPort, int socketPort = DefaultSocketPort, int battlePort = DefaultBattlePort)
        {
            HttpPort = httpPort;
            SocketPort = socketPort;
            BattlePort = battlePort;
            Scenario = new Scenario(File.ReadAllText(scenarioPath), httpPort, socketPort, battlePort);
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
            _battle = new TcpListener(IPAddress.Loopback, BattlePort);
            _battle.Start();
            new Thread(HttpLoop) { IsBackground = true }.Start();
            new Thread(() => TcpLoop(_tcp, "socket")) { IsBackground = true }.Start();
            new Thread(() => TcpLoop(_battle, "battle")) { IsBackground = true }.Start();
            Write("listening: http 127.0.0.1:" + HttpPort + ", socket 127.0.0.1:" + SocketPort + ", battle 127.0.0.1:" + BattlePort);
        }

        public void Stop()
        {
            _http.Close();
            _tcp.Stop();
            _battle.Stop();
            // A client that has already gone (the game quit first) has nothing left to shut down.
            lock (_clients) foreach (var c in _clients.ToArray()) { try { c.Client.Shutdown(SocketShutdown.Both); } catch (SocketException) { } c.Close(); }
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
                // A head picture is kept where the game fetches a player's head from: <path>/<player id>.png.
                string name = path == "upload_head_icon.php" ? fields["player_id"] + ".png" : Path.GetFileName(f.Key);
                string saved = Path.GetFullPath(Path.Combine(UploadPath, fields["path"] ?? "", name));
                if (!saved.StartsWith(Path.GetFullPath(UploadPath))) { Write("HTTP upload outside the upload folder refused: " + saved); continue; }
                Directory.CreateDirectory(Path.GetDirectoryName(saved));
                File.WriteAllBytes(saved, f.Value);
                Write("HTTP saved " + saved + " (" + f.Value.Length + " bytes)");
            }
            string file = path.Length == 0 ? null : new[] { CdnPath, UploadPath }.Select(d => Path.Combine(d, path)).FirstOrDefault(File.Exists);
            if (file != null)
            {
                byte[] content = File.ReadAllBytes(file);
                Write("HTTP -> file " + content.Length + " bytes");
                ctx.Response.ContentType = "application/octet-stream";
                ctx.Response.ContentLength64 = content.Length;
                ctx.Response.OutputStream.Write(content, 0, content.Length);
                ctx.Response.Close();
                return;
            }
            JsonData reply = Scenario.Sent(Scenario.Find("http", path, k => fields[k]), k => fields[k]);
            string text = reply == null ? "" : Scenario.OfFields(reply.ToJson(), k => fields[k]);
            Write(reply == null ? "HTTP -> 404 (no reply in scenario)" : "HTTP -> " + text);
            ctx.Response.StatusCode = reply == null ? 404 : 200;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            byte[] data = Encoding.UTF8.GetBytes(text);
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        void TcpLoop(TcpListener listener, string section)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (_clients) _clients.Add(client);
                Write("TCP connected " + client.Client.RemoteEndPoint + (section == "battle" ? " (battle)" : ""));
                new Thread(() => Serve(client, section)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client, string section)
        {
            int msgIdx = 0;
            object login = null;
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
                    Handle(stream, type, body, section, ref msgIdx, ref login);
                }
            }
            catch (Exception e) { Write("TCP error: " + e.Message); }
            lock (_clients) _clients.Remove(client);
            client.Close();
            Write("TCP closed");
        }

        /// <summary>Answers one request. login is the connection's login, kept from its
        /// MSG_CLIENT_LOGIN_REQ (lobby) or MSG_CONNET_BATTLE_REQ (battle): a condition
        /// "login.FIELD" reads that field of it (the player the connection is for).</summary>
        void Handle(Stream stream, MSG.MSG_TYPE type, byte[] body, string section, ref int msgIdx, ref object login)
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
            if (type == MSG.MSG_TYPE.MSG_CLIENT_LOGIN_REQ || type == MSG.MSG_TYPE.MSG_CONNET_BATTLE_REQ) login = msg;
            object of = login;
            JsonData replies = Scenario.Find(section, name, k => k.StartsWith("login.") ? Scenario.Field(of, k.Substring(6)) : Scenario.Field(msg, k));
            if (replies == null)
            {
                Write("TCP (no reply in scenario)");
                return;
            }
            for (int i = 0; i < replies.Count; i++) Reply(stream, Scenario.Sent(replies[i]), msg, section, ref msgIdx);
        }

        /// <summary>Sends one reply entry ({"type", "class", "body"}) of the scenario; "$req.FIELD"
        /// in its body stands for that field of the request, if any. On the battle socket a message
        /// with a msg_idx the entry leaves unset gets the connection's next number.</summary>
        void Reply(Stream stream, JsonData r, object request, string section, ref int msgIdx)
        {
            MSG.MSG_TYPE replyType;
            object reply;
            try
            {
                replyType = (MSG.MSG_TYPE)Enum.Parse(typeof(MSG.MSG_TYPE), r["type"].ToString());
                reply = r.Keys.Contains("class") ? Scenario.FromJson(r.Keys.Contains("body") ? r["body"] : new JsonData(), Scenario.MessageClass((string)r["class"]), request) : null;
                var idx = section == "battle" && reply != null ? reply.GetType().GetProperty("msg_idx") : null;
                if (idx != null && !(r.Keys.Contains("body") && r["body"].Keys.Contains("msg_idx"))) idx.SetValue(reply, Convert.ChangeType(++msgIdx, idx.PropertyType), null);
            }
            catch (Exception e)
            {
                Write("TCP scenario error, reply skipped: " + r.ToJson() + ": " + (e.InnerException ?? e).Message);
                return;
            }
            Send(stream, replyType, Scenario.Serialize(reply), reply != null ? Scenario.ToJson(reply) : "");
        }

        /// <summary>Closes every client's socket, as a dropped connection.</summary>
        public void Drop()
        {
            lock (_clients) foreach (var c in _clients.ToArray()) { Write("TCP drop " + c.Client.RemoteEndPoint); c.Client.Shutdown(SocketShutdown.Both); c.Close(); }
        }

        /// <summary>Sends, unasked, to every connected client the replies of the scenario's "pushes"
        /// entry of that name (a level reached), or the one reply entry given as JSON
        /// ({"type", "class", "body"}: a notice).</summary>
        public void Push(string nameOrEntry)
        {
            nameOrEntry = nameOrEntry.Trim();
            JsonData replies = nameOrEntry.StartsWith("{") ? JsonMapper.ToObject("[" + nameOrEntry + "]") : Scenario.Find("pushes", nameOrEntry, k => null);
            if (replies == null) { Write("push " + nameOrEntry + ": no such push in the scenario"); return; }
            int none = 0;
            lock (_clients) foreach (var c in _clients.ToArray()) for (int i = 0; i < replies.Count; i++) Reply(c.GetStream(), Scenario.Sent(replies[i]), null, "socket", ref none);
        }

        /// <summary>The console: "drop" drops every client's socket; "push NAME" or
        /// "push {reply entry}" sends messages to every client.</summary>
        public void Command(string line)
        {
            line = line.Trim();
            try
            {
                if (line == "drop") Drop();
                else if (line.StartsWith("push ")) Push(line.Substring(5));
                else if (line.Length > 0) Write("commands: drop | push NAME | push {\"type\": MSG_TYPE, \"class\": ..., \"body\": {...}}");
            }
            catch (Exception e) { Write("command failed: " + e.Message); }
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

        /// <summary>GameServer.exe [--http-port N] [--socket-port N] [--battle-port N] [--scenario FILE]</summary>
        public static void Main(string[] args)
        {
            // By default the scenario shipped beside the program.
            string scenario = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "scenario.json");
            int http = DefaultHttpPort, socket = DefaultSocketPort, battle = DefaultBattlePort;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--http-port") http = int.Parse(args[i + 1]);
                else if (args[i] == "--socket-port") socket = int.Parse(args[i + 1]);
                else if (args[i] == "--battle-port") battle = int.Parse(args[i + 1]);
                else if (args[i] == "--scenario") scenario = args[i + 1];
                else { Console.Error.WriteLine("usage: GameServer.exe [--http-port N] [--socket-port N] [--battle-port N] [--scenario FILE]"); return; }
            }
            var server = new GameServer(scenario, http, socket, battle);
            server.Start();
            for (string line; (line = Console.ReadLine()) != null;) server.Command(line);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
