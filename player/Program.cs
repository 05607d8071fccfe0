// The start: plays Unity's part and no more. It sets the Resources and persistent-data folders,
// opens the scene "Game" (the bootstrap object with its Inspector values, see Start)
// and runs the player loop in real time. Since nothing is drawn, it stands in
// for the screen and the touch: between frames it takes one typed command from standard input
// (a piped file works the same; its end quits):
//   screen            the open screens and, under them, every active text (Text or TextMesh
//                     Pro), button, toggle, input, slider and dropdown with its path and text
//                     or state; then, under [GUI], the buttons and labels OnGUI drew
//   click PATH        taps the object (a path from a root, or its unique end, e.g. LoginPanel/Start),
//                     or else the GUI button with that label
//   type PATH TEXT    types TEXT into the input at PATH (its old text cleared first)
//   wait SECONDS      lets the game run that long before the next command
//   quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float FrameTime = 1 / 30f;

    /// <summary>The checkout this build runs from (the folder that holds Game.sln).</summary>
    public static readonly string Repo = FindRepo();

    static string FindRepo()
    {
        var repo = AppDomain.CurrentDomain.BaseDirectory;
        while (repo != null && !File.Exists(Path.Combine(repo, "Game.sln"))) repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
        return repo ?? Directory.GetCurrentDirectory();
    }

    static int Main()
    {
        Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersistentData"));

        var commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double next = 0;
        float waitUntil = 0;
        while (!EngineHost.QuitRequested)
        {
            EngineHost.Frame(FrameTime);
            if (Time.unscaledTime >= waitUntil)
            {
                string cmd;
                if (commands.TryTake(out cmd)) { if (!Run(cmd.Trim(), ref waitUntil)) break; }
                else if (commands.IsCompleted) break;
            }
            next += FrameTime;
            var sleep = next - clock.Elapsed.TotalSeconds;
            if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
        }
        EngineHost.Reset("");
        Console.Out.Flush();
        Environment.Exit(0);
        return 0;
    }

    /// <summary>Sets the game's Resources folder and the given persistent-data folder, then opens
    /// the scene "Game" as the shipped build holds it: one root object with MessengerHelper and
    /// the bootstrap, whose Inspector values are in place before Awake: the Official login as the
    /// SDK offered; the rest at their defaults (so UseLocalResource is off and the start checks the
    /// CDN for a hot update, as a shipped build does).</summary>
    public static void Start(string persistentDataPath)
    {
        EngineHost.ResourcesPath = Path.Combine(Repo, "002_BestHTTP", "Resources");
        EngineHost.PersistentDataPath = persistentDataPath;
        EngineHost.Reset("Game");
        var root = new GameObject("LanteBex_Bootstrap");
        root.SetActive(false);
        root.AddComponent<MessengerHelper>();
        var bootstrap = root.AddComponent<LanteBex_Bootstrap>();
        bootstrap.SDKValue = new SDKValue { SDKLoginTypes = new List<SDKType> { SDKType.Official } };
        root.SetActive(true);
    }

    static bool Run(string cmd, ref float waitUntil)
    {
        if (cmd.Length == 0 || cmd[0] == '#') return true;
        Console.WriteLine("> " + cmd);
        var parts = cmd.Split(new[] { ' ' }, 2);
        var arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "quit": return false;
            case "screen": Show(); break;
            case "wait":
                float s;
                if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) waitUntil = Time.unscaledTime + s;
                else Console.WriteLine("wait takes a number of seconds");
                break;
            case "click":
                {
                    if (Matches(arg).Count == 0 && EngineHost.ClickGui(arg)) { Console.WriteLine("clicked GUI button " + arg); break; }
                    var go = Find(arg);
                    if (go != null) Console.WriteLine(EngineHost.Click(go) ? "clicked " + PathOf(go.transform) : "nothing at " + arg + " takes a click");
                    break;
                }
            case "type":
                {
                    int sp = arg.IndexOf(' ');
                    var go = Find(sp < 0 ? arg : arg.Substring(0, sp));
                    if (go != null) Type(go, sp < 0 ? "" : arg.Substring(sp + 1));
                    break;
                }
            default: Console.WriteLine("unknown command: " + parts[0] + " (screen, click PATH, type PATH TEXT, wait SECONDS, quit)"); break;
        }
        return true;
    }

    public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
    static string Quote(string s) { return "\"" + s.Replace("\n", "\\n") + "\""; }

    /// <summary>Every active object, roots first.</summary>
    public static List<Transform> Live()
    {
        var all = new List<Transform>();
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>()) if (t.parent == null) Collect(t, all);
        return all;
    }
    static void Collect(Transform t, List<Transform> all)
    {
        all.Add(t);
        foreach (Transform c in t) if (c.gameObject.activeSelf) Collect(c, all);
    }

    /// <summary>The object at a full path from a root, or else every object whose path ends with it.</summary>
    public static List<Transform> Matches(string path)
    {
        var found = new List<Transform>();
        foreach (var t in Live())
        {
            var p = PathOf(t);
            if (p == path) return new List<Transform> { t };
            if (p.EndsWith("/" + path)) found.Add(t);
        }
        return found;
    }

    // A full path from a root, or the unique object whose path ends with it.
    static GameObject Find(string path)
    {
        var found = Matches(path);
        if (found.Count == 1) return found[0].gameObject;
        if (found.Count == 0) Console.WriteLine("no object " + path);
        else
        {
            Console.WriteLine(path + " is ambiguous:");
            foreach (var t in found) Console.WriteLine("  " + PathOf(t));
        }
        return null;
    }

    static void Type(GameObject go, string text)
    {
        var input = go.GetComponentInChildren<InputField>();
        var drop = go.GetComponentInChildren<Dropdown>();
        if (input != null)
        {
            input.text = "";
            EngineHost.Type(input, text);
            Console.WriteLine(PathOf(input.transform) + " = " + Quote(input.text));
        }
        else if (drop != null)
        {
            int i = drop.options.FindIndex(o => o.text == text);
            if (i < 0 && !int.TryParse(text, out i)) { Console.WriteLine("no option " + text); return; }
            drop.value = i;
            Console.WriteLine(PathOf(drop.transform) + " = " + drop.value);
        }
        else Console.WriteLine("no input at " + PathOf(go.transform));
    }

    // A screen is an object opened under the UI root's "OpenedRoot"; anything else shows under its root.
    static Transform ScreenOf(Transform t)
    {
        for (var s = t; s != null; s = s.parent) if (s.parent != null && s.parent.name == "OpenedRoot") return s;
        return t.root;
    }

    static void Show()
    {
        var screens = new List<Transform>();
        var lines = new Dictionary<Transform, List<string>>();
        foreach (var t in Live())
        {
            var line = Describe(t);
            if (line == null) continue;
            var s = ScreenOf(t);
            if (!lines.ContainsKey(s)) { screens.Add(s); lines[s] = new List<string>(); }
            lines[s].Add(line);
        }
        if (screens.Count == 0 && EngineHost.GuiControls.Count == 0) Console.WriteLine("(nothing on the screen)");
        foreach (var s in screens)
        {
            Console.WriteLine("[" + PathOf(s) + "]");
            foreach (var l in lines[s]) Console.WriteLine("  " + l);
        }
        if (EngineHost.GuiControls.Count > 0) Console.WriteLine("[GUI]");
        foreach (var c in EngineHost.GuiControls) Console.WriteLine("  " + c);
    }

    /// <summary>The text an active Text or TextMesh Pro text on t shows (null: none, or empty).</summary>
    public static string TextOf(Transform t)
    {
        var x = t.GetComponent<Text>();
        if (x != null && x.isActiveAndEnabled && x.text.Length > 0) return x.text;
        var m = t.GetComponent<TMP_Text>();
        return m != null && m.isActiveAndEnabled && m.text.Length > 0 ? m.text : null;
    }

    static string Label(Transform t)
    {
        foreach (var x in t.GetComponentsInChildren<Transform>()) { var s = TextOf(x); if (s != null) return " " + Quote(s); }
        return "";
    }

    static string Describe(Transform t)
    {
        var p = PathOf(t);
        var b = t.GetComponent<Button>();
        if (b != null && b.isActiveAndEnabled) return "button   " + p + Label(t) + (b.IsInteractable() ? "" : " (disabled)");
        var tg = t.GetComponent<Toggle>();
        if (tg != null && tg.isActiveAndEnabled) return "toggle   " + p + (tg.isOn ? " on" : " off") + Label(t);
        var i = t.GetComponent<InputField>();
        if (i != null && i.isActiveAndEnabled) return "input    " + p + " " + Quote(i.text);
        var sl = t.GetComponent<Slider>();
        if (sl != null && sl.isActiveAndEnabled) return "slider   " + p + " " + sl.value;
        var d = t.GetComponent<Dropdown>();
        if (d != null && d.isActiveAndEnabled) return "dropdown " + p + " " + d.value + Label(t);
        var x = TextOf(t);
        return x == null || InsideControl(t) ? null : "text     " + p + " " + Quote(x);
    }

    // Texts of buttons, toggles, inputs and dropdowns are shown on the control's line.
    static bool InsideControl(Transform t)
    {
        for (var a = t; a != null; a = a.parent)
            if (a.GetComponent<Button>() != null || a.GetComponent<Toggle>() != null || a.GetComponent<InputField>() != null || a.GetComponent<Dropdown>() != null) return true;
        return false;
    }
}
