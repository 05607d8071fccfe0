// Plays the game from its start as player/ does – the server stand-in on 127.0.0.1 with the
// shipped scenario and CDN folder, a fresh persistent-data folder, the player's scene "Game", the
// player loop – in an AppDomain of its own: the game keeps its state in statics, and under Unity
// each start is a new process. The test drives it from outside by object paths, as the player's
// commands do (a full path or its unique end).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GameServerStub;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public sealed class GameSession : MarshalByRefObject
    {
        GameServer _server;
        string _persistent;
        StringWriter _serverLog;
        TextWriter _serverLogWriter;   // the synchronized writer; a read takes its lock too

        /// <summary>Starts the game and runs the script, from a new install; given a folder, from
        /// the device data a previous Play left there (a later start), and the folder is kept. With
        /// passUpdate the start's hot update is run to its end first (see PassUpdate), so the script
        /// begins at the login screen. With android the player stands in for an Android phone (its
        /// album and camera hand back a picture).</summary>
        public static void Play(Action<GameSession> script, string persistentDataPath = null, bool passUpdate = true, bool android = false)
        {
            var domain = AppDomain.CreateDomain("game", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var game = (GameSession)domain.CreateInstanceAndUnwrap(typeof(GameSession).Assembly.FullName, typeof(GameSession).FullName);
                game.Start(persistentDataPath, android);
                try
                {
                    if (passUpdate) game.PassUpdate();
                    script(game);
                }
                finally { game.Stop(); }
            }
            finally { AppDomain.Unload(domain); }
        }

        public override object InitializeLifetimeService() { return null; }

        void Start(string persistentDataPath, bool android)
        {
            if (android) EngineHost.Platform = RuntimePlatform.Android;
            _serverLog = new StringWriter();
            Console.SetOut(_serverLogWriter = TextWriter.Synchronized(_serverLog));   // the server stand-in's log and the game's
            _server = new GameServer(Path.Combine(Program.Repo, "stubs", "GameServer", "scenario.json"));
            _server.Start();
            _keep = persistentDataPath != null;
            _persistent = persistentDataPath ?? Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            _server.UploadPath = Path.Combine(_persistent, "uploads");
            Program.Start(_persistent);
        }

        bool _keep;

        void Stop()
        {
            EngineHost.Reset("");
            _server.Stop();
            if (!_keep) Directory.Delete(_persistent, true);
        }

        /// <summary>A line of the server stand-in's console ("drop", "push NAME", "push {...}").</summary>
        public void Server(string command) { _server.Command(command); }

        /// <summary>Whether the game asked to quit (Application.Quit).</summary>
        public bool QuitRequested { get { return EngineHost.QuitRequested; } }

        /// <summary>Runs frames (each a 30th of a second of game time) until an active object is
        /// found at path; fails after the given seconds of real time, listing what is on the screen.</summary>
        public void Until(string path, float seconds = 20)
        {
            Until(() => Find(path) != null, "no " + path, seconds);
        }

        /// <summary>Runs frames until the object at path shows the text (e.g. a text typed out).</summary>
        public void UntilText(string path, string text, float seconds = 20)
        {
            Until(() => Find(path) != null && Program.TextOf(Find(path).transform) == text, "no \"" + text + "\" at " + path, seconds);
        }

        /// <summary>Runs frames until a log line (the server stand-in's or the game's) holds the text.</summary>
        public void UntilLogged(string text, float seconds = 20)
        {
            Until(() => ServerLog().Contains(text), "no log line with " + text, seconds);
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public void Wait(float seconds)
        {
            for (float t = 0; t < seconds; t += 1 / 30f) Frame();
        }

        void Until(Func<bool> done, string what, float seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException(what + " on the screen:\n" + string.Join("\n", Screen()));
                Frame();
            }
        }

        // Lets the start run its hot update to the end, as a new install does: the update prompt,
        // when it shows, is answered OK; fails after 20 seconds of real time.
        void PassUpdate()
        {
            var end = DateTime.UtcNow.AddSeconds(20);
            while (!Singleton<ProxyLogin>.Instance.DownloadAndLoadResourceOver)
            {
                if (DateTime.UtcNow > end) throw new TimeoutException("the start's update did not end:\n" + string.Join("\n", Screen()));
                if (Has("OkCancelTip/OkBtn")) Click("OkCancelTip/OkBtn");
                else Frame();
            }
        }

        /// <summary>Runs frames until no active object is at path (a closed screen, a spent badge);
        /// fails after the given seconds of real time.</summary>
        public void UntilGone(string path, float seconds = 20)
        {
            Until(() => Find(path) == null, path + " stays", seconds);
        }

        /// <summary>The login screen's Official login with the given account.</summary>
        public void LogIn(string account, string password)
        {
            Until("LoginBtns/Official");
            Click("LoginBtns/Official");
            Until("LoginInputPanel/Account");
            Type("LoginInputPanel/Account", account);
            Type("LoginInputPanel/Password", password);
            Click("LoginInputPanel/LoginBtn");
        }

        /// <summary>Logs in as the scenario's tester and starts the game on its last server, up to
        /// the main screen.</summary>
        public void EnterMainScreen(string account = "tester", string password = "123456")
        {
            LogIn(account, password);
            Until("LoginnedBtns/StartBtn");
            Click("LoginnedBtns/StartBtn");
            Until("MainUI/Root/MainUpPanel/Player/RoleName");
        }

        /// <summary>Runs f in the game (its own AppDomain) between frames and hands back its result:
        /// for the rule tests that call the game's own rules on the running game's state. f must
        /// capture nothing and return something serializable.</summary>
        public T Run<T>(Func<T> f) { return f(); }

        public void Click(string path)
        {
            if (!EngineHost.Click(Get(path))) throw new InvalidOperationException(path + " takes no click");
            Frame();
        }

        /// <summary>Holds the pointer down on the object for the given seconds of game time (the
        /// player's press); the game runs on meanwhile, through later calls.</summary>
        public void Press(string path, float seconds)
        {
            if (!EngineHost.Press(Get(path), seconds)) throw new InvalidOperationException(path + " takes no press");
            Frame();
        }

        /// <summary>Presses the GUI button (drawn by an OnGUI) with this label, as the player's click does.</summary>
        public void ClickGui(string label)
        {
            if (!EngineHost.ClickGui(label)) throw new InvalidOperationException("no GUI button " + label + ": " + string.Join(", ", Gui()));
            Frame();
        }

        /// <summary>The GUI controls the last frame's OnGUI calls drew, as the player's screen lists them.</summary>
        public string[] Gui() { return new List<string>(EngineHost.GuiControls).ToArray(); }

        public void Type(string path, string text)
        {
            var input = Get(path).GetComponent<InputField>();
            input.text = "";
            EngineHost.Type(input, text);
            Frame();
        }

        /// <summary>The player's drag: a touch pressed where one object is on the screen, moved to
        /// another and lifted, a step a frame (to the same object: a tap).</summary>
        public void Drag(string from, string to = null)
        {
            var a = Get(from);
            foreach (var step in Program.Drag(a, to == null ? a : Get(to))) { step(); Frame(); }
        }

        public string Text(string path) { return Program.TextOf(Get(path).transform); }

        public bool Has(string path) { return Find(path) != null; }

        /// <summary>Whether the player's screen shows the object at path: active and not moved away
        /// off the screen (a closed battle log).</summary>
        public bool Shows(string path) { var go = Find(path); return go != null && !Program.MovedAway(go.transform); }

        /// <summary>What the server stand-in logged so far: every request and reply, one a line.</summary>
        public string ServerLog() { lock (_serverLogWriter) return _serverLog.ToString(); }

        /// <summary>Runs code in the game's domain (a lambda that captures nothing), e.g. a call
        /// that only a test may make to a stand-in.</summary>
        public void Run(CrossAppDomainDelegate code) { code(); }

        /// <summary>The texts of every active object at path (rows of a list share their names).</summary>
        public string[] Texts(string path) { return Program.Matches(path).ConvertAll(t => Program.TextOf(t)).ToArray(); }

        /// <summary>"on" or "off", as the player's screen shows a toggle.</summary>
        public string ToggleState(string path) { return Get(path).GetComponent<Toggle>().isOn ? "on" : "off"; }

        void Frame()
        {
            EngineHost.Frame(1 / 30f);
            Thread.Sleep(5);   // lets the network threads answer in real time
        }

        GameObject Get(string path)
        {
            var go = Find(path);
            if (go == null) throw new InvalidOperationException("no " + path + " on the screen:\n" + string.Join("\n", Screen()));
            return go;
        }

        // The player's lookup: a full path or its unique end.
        static GameObject Find(string path)
        {
            var found = Program.Matches(path);
            if (found.Count > 1) throw new InvalidOperationException(path + " is ambiguous");
            return found.Count == 1 ? found[0].gameObject : null;
        }

        static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (var t in Program.Live()) { var s = Program.TextOf(t); if (s != null) lines.Add(Program.PathOf(t) + " \"" + s + "\""); }
            return lines;
        }
    }
}
