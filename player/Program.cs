// The start: plays Unity's part and no more. It sets the Resources and persistent-data folders,
// opens the scene "Game" (the bootstrap object with its Inspector values, see Start)
// and runs the player loop in real time. Since nothing is drawn, it stands in
// for the screen and the touch: between frames it takes one typed command from standard input
// (a piped file works the same; its end quits):
//   screen            the open screens and, under them, every active text (Text or TextMesh
//                     Pro), button, toggle, input, slider and dropdown with its path and text
//                     or state (but none moved a screen or more away off the screen); then,
//                     under [GUI], the buttons and labels OnGUI drew
//   click PATH        taps the object (a path from a root, or its unique end, e.g. LoginPanel/Start;
//                     PATH#N[/REST]: the N-th of the objects at PATH, in screen order, e.g.
//                     Content/Item(Clone)#2, and REST an object under it); a 3D object with a
//                     collider is tapped where a camera sees it (mouse button 0 at that screen
//                     point, so the game's raycast from there hits it); or else the GUI button
//                     with that label
//   press PATH SECONDS  holds the pointer down on the object for SECONDS of game time, the
//                     next commands running meanwhile (a long press), then lifts it
//   type PATH TEXT    types TEXT into the input at PATH (its old text cleared first)
//   wait SECONDS      lets the game run that long before the next command
//   drag PATH [to PATH2]
//                     a touch where PATH is on the screen (a battle grid, unit or card: through
//                     the battle camera for the field, the UI camera for the UI): the pointer
//                     presses there, moves over a few frames to PATH2 and lifts; without "to",
//                     it presses and lifts in place (a tap). Dragging a hand card up onto a grid
//                     summons it, dragging a unit to a grid moves it, a unit onto an enemy
//                     attacks; tapping picks a card in the mulligan or a target
//   quit
// Started with --android it plays an Android phone instead of this desktop (the album and the
// camera of the engine's AndroidJavaObject hand back a picture).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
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

    static int Main(string[] args)
    {
        // "--android": the host plays an Android phone (its album and camera, see the engine's
        // AndroidJavaObject) instead of this desktop.
        if (Array.IndexOf(args, "--android") >= 0) EngineHost.Platform = RuntimePlatform.Android;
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
            if (s_Steps.Count > 0) s_Steps.Dequeue()();
            else if (Time.unscaledTime >= waitUntil)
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
    /// the bootstrap, whose Inspector values are in place before Awake: every login the SDK offers
    /// (Official and the SDK sign-ins) and the Google Play channel (the build whose store is
    /// Prime31's Google billing); the rest at their defaults (so UseLocalResource is off and the
    /// start checks the CDN for a hot update, as a shipped build does).</summary>
    public static void Start(string persistentDataPath)
    {
        EngineHost.ResourcesPath = Path.Combine(Repo, "002_BestHTTP", "Resources");
        EngineHost.PersistentDataPath = persistentDataPath;
        EngineHost.Reset("Game");
        var root = new GameObject("LanteBex_Bootstrap");
        root.SetActive(false);
        root.AddComponent<MessengerHelper>();
        var bootstrap = root.AddComponent<LanteBex_Bootstrap>();
        bootstrap.SDKValue = new SDKValue { SDKLoginTypes = new List<SDKType> { SDKType.Official, SDKType.Facebook, SDKType.GameCenter, SDKType.ZaldeVex, SDKType.GooglePlayGame } };
        bootstrap.ChannelType = ChannelType.GooglePlay;
        root.SetActive(true);

        // A battle scene holds the camera rig the battle looks through: CameraMono is scene content
        // that no code creates (it finds "MainCameraRoot" by name and needs its camera set before
        // Awake), and the battle scenes BattleSceneConfig names load as empty placeholders here.
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged += (from, to) =>
        {
            foreach (var scene in BattleSceneConfig.GetDict().Values)
                if (scene.scene_model == to.name) { AddCameraRig(); break; }
        };
    }

    static void AddCameraRig()
    {
        var cameraRoot = new GameObject("MainCameraRoot");
        var main = new GameObject("Main Camera") { tag = "MainCamera" };
        main.transform.SetParent(cameraRoot.transform);
        main.SetActive(false);
        var cameraMono = main.AddComponent<CameraMono>();
        cameraMono.MainCamera = main.AddComponent<Camera>();
        main.SetActive(true);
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
            case "press":
                {
                    int sp = arg.LastIndexOf(' ');
                    float held;
                    if (sp < 0 || !float.TryParse(arg.Substring(sp + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out held)) { Console.WriteLine("press takes a path and a number of seconds"); break; }
                    var go = Find(arg.Substring(0, sp).Trim());
                    if (go != null) Console.WriteLine(EngineHost.Press(go, held) ? "pressed " + PathOf(go.transform) : "nothing at " + arg.Substring(0, sp).Trim() + " takes a press");
                    break;
                }
            case "type":
                {
                    int sp = arg.IndexOf(' ');
                    var go = Find(sp < 0 ? arg : arg.Substring(0, sp));
                    if (go != null) Type(go, sp < 0 ? "" : arg.Substring(sp + 1));
                    break;
                }
            case "drag":
                {
                    int to = arg.IndexOf(" to ");
                    var from = Find(to < 0 ? arg : arg.Substring(0, to));
                    var target = to < 0 ? from : Find(arg.Substring(to + 4).Trim());
                    if (from != null && target != null)
                    {
                        foreach (var step in Drag(from, target)) s_Steps.Enqueue(step);
                        Console.WriteLine((to < 0 ? "tapped " : "dragged ") + PathOf(from.transform) + (to < 0 ? "" : " to " + PathOf(target.transform)));
                    }
                    break;
                }
            default: Console.WriteLine("unknown command: " + parts[0] + " (screen, click PATH, press PATH SECONDS, type PATH TEXT, drag PATH [to PATH], wait SECONDS, quit)"); break;
        }
        return true;
    }

    static readonly Queue<Action> s_Steps = new Queue<Action>();

    /// <summary>A touch from one object to another (the same one for a tap), one step a frame: the
    /// press, a short hold, the move in even steps, a short hold, the lift.</summary>
    public static List<Action> Drag(GameObject from, GameObject to)
    {
        Vector3 a = ScreenPoint(from), b = ScreenPoint(to);
        var steps = new List<Action> { () => EngineHost.Press(from, a), () => { }, () => { } };
        if (from != to)
            for (int i = 1; i <= 12; i++) { var p = Vector3.Lerp(a, b, i / 12f); steps.Add(() => EngineHost.MovePointer(p)); }
        steps.Add(() => { });
        steps.Add(() => { });
        steps.Add(EngineHost.Release);
        return steps;
    }

    /// <summary>Where an object is on the screen: a UI object through the UI camera, anything else
    /// (its box's centre, if it has one) through the battle camera.</summary>
    static Vector3 ScreenPoint(GameObject go)
    {
        var box = go.GetComponent<BoxCollider>();
        var world = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
        var camera = go.transform is RectTransform ? UnitySingleton<UIRoot>.Instance.UICamera : Camera.main;
        return camera != null ? camera.WorldToScreenPoint(world) : Vector3.zero;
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

    /// <summary>The object at a full path from a root, or else every object whose path ends with it;
    /// "PATH#N" is the N-th of them in the screen's order (list items of one name).</summary>
    public static List<Transform> Matches(string path)
    {
        // "PATH#N[/REST]": the Nth (from 1, in screen order) of the objects PATH names, or the
        // active object at REST under it, e.g. a list's third row "List/Item(Clone)#3" and its
        // name "List/Item(Clone)#3/Name".
        var m = System.Text.RegularExpressions.Regex.Match(path, "^(.+?)#([0-9]+)(?:/(.+))?$");
        if (m.Success)
        {
            string head = m.Groups[1].Value, rest = m.Groups[3].Value;
            int n = int.Parse(m.Groups[2].Value);
            var all = new List<Transform>();
            foreach (var t in Live()) { var p = PathOf(t); if (p == head || p.EndsWith("/" + head)) all.Add(t); }
            var hit = n >= 1 && all.Count >= n ? (rest.Length == 0 ? all[n - 1] : all[n - 1].Find(rest)) : null;
            return hit != null && hit.gameObject.activeInHierarchy ? new List<Transform> { hit } : new List<Transform>();
        }
        var found = new List<Transform>();
        foreach (var t in Live())
        {
            var p = PathOf(t);
            if (p == path) return new List<Transform> { t };
            if (p == path || p.EndsWith("/" + path)) found.Add(t);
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
            Console.WriteLine(path + " is ambiguous (PATH#N picks the N-th):");
            foreach (var t in found) Console.WriteLine("  " + PathOf(t));
        }
        return null;
    }

    static void Type(GameObject go, string text)
    {
        var input = go.GetComponentInChildren<InputField>();
        var drop = go.GetComponentInChildren<Dropdown>();
        var slider = go.GetComponentInChildren<Slider>();
        float value;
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
        else if (slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            slider.value = value;
            Console.WriteLine(PathOf(slider.transform) + " = " + slider.value.ToString(CultureInfo.InvariantCulture));
        }
        else Console.WriteLine("no input at " + PathOf(go.transform));
    }

    // A screen is an object opened under the UI root's "OpenedRoot"; anything else shows under its root.
    static Transform ScreenOf(Transform t)
    {
        for (var s = t; s != null; s = s.parent) if (s.parent != null && s.parent.name == "OpenedRoot") return s;
        return t.root;
    }

    /// <summary>Whether a UI object lies a whole screen or more off the screen, seen through the UI
    /// camera: the game moved it away to hide it (the battle log's ClosePanel), so the screen does not
    /// show it; content that the stand-in's layouts let spill a little past an edge still shows.</summary>
    public static bool MovedAway(Transform t)
    {
        var ui = t is RectTransform ? UnityEngine.Object.FindObjectOfType(typeof(UIRoot)) as UIRoot : null;
        if (ui == null || ui.UICamera == null) return false;
        var p = ui.UICamera.WorldToScreenPoint(t.position);
        return p.x < -Screen.width || p.x > 2 * Screen.width || p.y < -Screen.height || p.y > 2 * Screen.height;
    }

    static void Show()
    {
        var screens = new List<Transform>();
        var lines = new Dictionary<Transform, List<string>>();
        foreach (var t in Live())
        {
            var line = Describe(t);
            if (line == null || MovedAway(t)) continue;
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
        var x = LabelOf(t);
        return x == null ? "" : " " + Quote(TextOf(x));
    }

    // The first active text on a control or under it: the control's label.
    static Transform LabelOf(Transform t)
    {
        foreach (var x in t.GetComponentsInChildren<Transform>()) if (TextOf(x) != null) return x;
        return null;
    }

    static string Describe(Transform t)
    {
        var p = PathOf(t);
        var b = t.GetComponent<Button>();
        if (b != null && (b.isActiveAndEnabled || TakesClick(t))) return "button   " + p + Label(t) + (b.IsInteractable() ? "" : " (disabled)");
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

    // A button switched off whose object still takes the tap through another handler (a feature's
    // entrance that checks the unlock first, then raises the button's onClick).
    static bool TakesClick(Transform t)
    {
        if (!t.gameObject.activeInHierarchy) return false;
        foreach (var c in t.GetComponents<MonoBehaviour>())
            if (c is UnityEngine.EventSystems.IPointerClickHandler && !(c is Button) && c.isActiveAndEnabled) return true;
        return false;
    }

    // A control's label (and an input's or dropdown's texts) shows on the control's line; any
    // other text inside a button or toggle (a count, a badge, a state) has a line of its own,
    // unless it repeats the label (a second look of the same label).
    static bool InsideControl(Transform t)
    {
        for (var a = t; a != null; a = a.parent)
        {
            if (a.GetComponent<InputField>() != null || a.GetComponent<Dropdown>() != null) return true;
            if (a.GetComponent<Button>() != null || a.GetComponent<Toggle>() != null)
            {
                var label = LabelOf(a);
                return label == t || TextOf(label) == TextOf(t);
            }
        }
        return false;
    }
}
