// Stand-in for the game's servers: the scenario file that says what they answer, and the mapping
// between JSON and the game's own protobuf message classes (namespace MSG, found by class name).
//
// Scenario format (JSON):
//   "http":   { "<path>[?field=value&...]": <JSON reply>, ... }
//   "socket": { "<MSG_TYPE>[?field=value&...]": [ {"type": "<MSG_TYPE>", "class": "<MSG class>", "body": {...}}, ... ] }
//   "battle": { same as "socket", for the battle server's socket }
//   "pushes": { "<name>": [ {"type", "class", "body"}, ... ] }   (sent by the server on its own when
//                      "push <name>" is typed on its console, or by GameServer.Push(name))
//   "requestClasses": { "<MSG_TYPE>": "<MSG class>" }   (optional: the class a request is decoded with,
//                      when it is not named after its type, e.g. MSG_CLIENT_LOGIN_REQ -> ClientLoginReqMsg)
// A request takes the reply of the key with its path (or MSG_TYPE) whose field conditions all hold
// (a condition's field may be a dotted path into the request, e.g. change_list.0.look_type; a
// field "login.FIELD" is that field of the connection's login, its MSG_CLIENT_LOGIN_REQ on the
// lobby socket or MSG_CONNET_BATTLE_REQ on the battle socket, e.g. login.player_id=2002, or
// login.room_id=1601, the battle room, so one battle's replies can differ by mode),
// the one with the most conditions first; a key without conditions is the fallback. A reply entry
// without "class" is sent with an empty body. "$HTTP_PORT", "$SOCKET_PORT" and "$BATTLE_PORT"
// anywhere in the file stand for the ports the server runs on. A bool field reads True or False
// in a condition, a list its items joined by commas ("_value=1001,1"). A socket reply's body value "$req.FIELD" (or
// "$req.<dotted.path>") stands for that field of the decoded request (a value, a list or a
// message: the name a rename asked for, the looks a look change asked for); in an HTTP reply, "$req.FIELD"
// stands for that posted field (the text a feedback or a comment sent). What the client posted can be kept:
// a reply (an HTTP reply object or a socket reply entry) with "$set": "NAME" marks NAME once it is
// sent (the mark itself is not sent), and a condition "$NAME" holds from then on for that server;
// a later HTTP reply's "$NAME.FIELD" stands for that field of the HTTP request that set the mark
// (a comment listed after it was sent).
// Unasked, the server's console (standard input, see GameServer.cs) sends a push of the scenario,
// "push NAME", or one message in the form of a reply entry, "push {"type": ..., "class": ...,
// "body": {...}}", to every client, and drops every client's socket, "drop".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using LitJson;
using ProtoBuf;

namespace GameServerStub
{
    public class Scenario
    {
        readonly JsonData _root;
        readonly Dictionary<string, Func<string, string>> _marks = new Dictionary<string, Func<string, string>>();

        public Scenario(string json, int httpPort, int socketPort, int battlePort)
        {
            _root = JsonMapper.ToObject(json.Replace("$HTTP_PORT", httpPort.ToString()).Replace("$SOCKET_PORT", socketPort.ToString()).Replace("$BATTLE_PORT", battlePort.ToString()));
        }

        /// <summary>The reply listed for a request, or null when the scenario lists none.</summary>
        public JsonData Find(string section, string name, Func<string, string> field)
        {
            if (!_root.Keys.Contains(section)) return null;
            JsonData table = _root[section], best = null;
            int bestCount = -1;
            foreach (string key in table.Keys)
            {
                string[] parts = key.Split(new[] { '?' }, 2);
                if (parts[0] != name) continue;
                string[] conds = parts.Length > 1 ? parts[1].Split('&') : new string[0];
                if (conds.Length > bestCount && conds.All(c => { string[] kv = c.Split(new[] { '=' }, 2); return c.StartsWith("$") ? Marked(c.Substring(1)) : field(kv[0]) == (kv.Length > 1 ? kv[1] : ""); }))
                {
                    best = table[key];
                    bestCount = conds.Length;
                }
            }
            return best;
        }

        bool Marked(string name) { lock (_marks) return _marks.ContainsKey(name); }

        /// <summary>Records the reply's "$set" mark, if it has one, as it is sent, with the fields of
        /// the HTTP request it answers; returns the reply as sent (without the mark).</summary>
        public JsonData Sent(JsonData reply, Func<string, string> field = null)
        {
            if (reply == null || !reply.IsObject || !reply.Keys.Contains("$set")) return reply;
            lock (_marks) _marks[(string)reply["$set"]] = field;
            JsonData copy = JsonMapper.ToObject(reply.ToJson());
            ((IDictionary)copy).Remove("$set");
            return copy;
        }

        /// <summary>An HTTP reply's text with "$req.FIELD" as that field of the request and
        /// "$NAME.FIELD" as that field of the request that set mark NAME.</summary>
        public string OfFields(string text, Func<string, string> field)
        {
            return Regex.Replace(text, "\"\\$(\\w+)\\.(\\w+)\"", m =>
            {
                Func<string, string> of = field;
                if (m.Groups[1].Value != "req") lock (_marks) _marks.TryGetValue(m.Groups[1].Value, out of);
                return of == null ? m.Value : HttpUtility.JavaScriptStringEncode(of(m.Groups[2].Value), true);
            });
        }

        public Type RequestClass(string msgType)
        {
            string name = null;
            if (_root.Keys.Contains("requestClasses") && _root["requestClasses"].Keys.Contains(msgType))
                name = (string)_root["requestClasses"][msgType];
            else if (msgType.StartsWith("MSG_"))
                name = string.Concat(msgType.Substring(4).Split('_').Select(w => w.Substring(0, 1) + w.Substring(1).ToLowerInvariant())) + "Msg";
            return name == null ? null : MessageClass(name, false);
        }

        public static Type MessageClass(string name, bool required = true)
        {
            Type t = typeof(MSG.MSG_TYPE).Assembly.GetType("MSG." + name);
            if (t == null && required) throw new InvalidDataException("no message class MSG." + name);
            return t;
        }

        public static byte[] Serialize(object msg)
        {
            var ms = new MemoryStream();
            if (msg != null) Serializer.NonGeneric.Serialize(ms, msg);
            return ms.ToArray();
        }

        public static object Deserialize(Type t, byte[] body)
        {
            return Serializer.NonGeneric.Deserialize(t, new MemoryStream(body));
        }

        /// <summary>Builds a message object from JSON onto the class's properties (nested messages and lists too).</summary>
        public static object FromJson(JsonData j, Type t, object request = null)
        {
            j = OfRequest(j, request);
            if (j == null) return null;
            if (t.IsEnum) return j.IsString ? Enum.Parse(t, (string)j) : Enum.ToObject(t, Convert.ToInt64(Scalar(j)));
            if (t == typeof(string)) return j.IsString ? (string)j : j.ToJson();
            if (t == typeof(byte[])) return Convert.FromBase64String((string)j);
            if (t.IsPrimitive) return Convert.ChangeType(Scalar(j), t, CultureInfo.InvariantCulture);
            Type item = ListItem(t);
            if (item != null)
            {
                var list = (IList)Activator.CreateInstance(t);
                Fill(list, j, item, request);
                return list;
            }
            object o = Activator.CreateInstance(t);
            foreach (string key in j.Keys)
            {
                var p = t.GetProperty(key);
                if (p == null) throw new InvalidDataException(t.Name + " has no field " + key);
                if (!p.CanWrite && ListItem(p.PropertyType) != null) Fill((IList)p.GetValue(o, null), j[key], ListItem(p.PropertyType), request);
                else p.SetValue(o, FromJson(j[key], p.PropertyType, request), null);
            }
            return o;
        }

        // "$req.<field or dotted.path>" in a reply body: that field of the decoded request.
        static JsonData OfRequest(JsonData j, object request)
        {
            return request != null && j != null && j.IsString && ((string)j).StartsWith("$req.") ? Describe(Value(request, ((string)j).Substring(5))) : j;
        }

        /// <summary>A message object as JSON text, for the log.</summary>
        public static string ToJson(object o)
        {
            return Describe(o).ToJson();
        }

        static JsonData Describe(object o)
        {
            if (o == null) return null;
            if (o is string || o is bool || o is int || o is double) return new JsonData(o);
            if (o is Enum) return new JsonData(o.ToString());
            if (o is float) return new JsonData((double)(float)o);
            if (o.GetType().IsPrimitive) return new JsonData(Convert.ToInt64(o));
            if (o is byte[]) return new JsonData(Convert.ToBase64String((byte[])o));
            var j = new JsonData();
            if (o is IList)
            {
                j.SetJsonType(JsonType.Array);
                foreach (object x in (IList)o) j.Add(Describe(x));
                return j;
            }
            j.SetJsonType(JsonType.Object);
            foreach (var p in o.GetType().GetProperties())
                if (p.GetIndexParameters().Length == 0 && !p.Name.EndsWith("Specified")) j[p.Name] = Describe(p.GetValue(o, null));
            return j;
        }

        /// <summary>A field of a decoded request as text (lists joined by commas), for matching scenario keys.</summary>
        public static string Field(object o, string name)
        {
            object v = Value(o, name);
            return v is IList ? string.Join(",", ((IList)v).Cast<object>()) : v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>A field of a message, or a dotted path into it ("change_list.0.look_type").</summary>
        static object Value(object o, string path)
        {
            foreach (string part in path.Split('.'))
            {
                int i;
                if (o is IList && int.TryParse(part, out i)) o = i < ((IList)o).Count ? ((IList)o)[i] : null;
                else { var p = o == null ? null : o.GetType().GetProperty(part); o = p == null ? null : p.GetValue(o, null); }
            }
            return o;
        }

        static void Fill(IList list, JsonData j, Type item, object request = null)
        {
            j = OfRequest(j, request);
            for (int i = 0; j != null && i < j.Count; i++) list.Add(FromJson(j[i], item, request));
        }

        static Type ListItem(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static object Scalar(JsonData j)
        {
            if (j.IsInt) return (int)j;
            if (j.IsLong) return (long)j;
            if (j.IsDouble) return (double)j;
            if (j.IsBoolean) return (bool)j;
            return (string)j;
        }
    }
}
