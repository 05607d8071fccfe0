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
        readonly StringWriter _log = new StringWriter();

        /// <summary>Starts the game and runs the script; with passUpdate the start's hot update is
        /// run to its end first (see PassUpdate), so the script begins at the login screen.</summary>
        public static void Play(Action<GameSession> script, bool passUpdate = true)
        {
            var domain = AppDomain.CreateDomain("game", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var game = (GameSession)domain.CreateInstanceAndUnwrap(typeof(GameSession).Assembly.FullName, typeof(GameSession).FullName);
                game.Start();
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

        void Start()
        {
            Console.SetOut(TextWriter.Synchronized(_log));   // the server stand-in's log and the game's
            _server = new GameServer(Path.Combine(Program.Repo, "stubs", "GameServer", "scenario.json"));
            _server.Start();
            _persistent = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            _server.UploadPath = Path.Combine(_persistent, "uploads");
            Program.Start(_persistent);
        }

        void Stop()
        {
            EngineHost.Reset("");
            _server.Stop();
            Directory.Delete(_persistent, true);
        }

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
            Until(() => _log.ToString().Contains(text), "no log line with " + text, seconds);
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

        public void Click(string path)
        {
            if (!EngineHost.Click(Get(path))) throw new InvalidOperationException(path + " takes no click");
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

        public string Text(string path) { return Program.TextOf(Get(path).transform); }

        public bool Has(string path) { return Find(path) != null; }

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
