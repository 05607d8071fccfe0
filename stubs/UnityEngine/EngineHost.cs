// Stand-in only (no Unity counterpart): the host's side of the engine. The host sets the
// folders, runs the player loop one frame a call, and stands in for the screen's touch and the
// keyboard. Reset tears everything down, so a test can start clean.
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The game's Resources folder (Resources.Load reads files under it).</summary>
        public static string ResourcesPath { get; set; } = "Resources";
        /// <summary>Application.persistentDataPath; PlayerPrefs are kept in a file there.</summary>
        public static string PersistentDataPath
        {
            get { return s_Persistent; }
            set { s_Persistent = Path.GetFullPath(value); Directory.CreateDirectory(s_Persistent); PlayerPrefs.Reload(); }
        }
        static string s_Persistent = Path.Combine(Path.GetTempPath(), "PersistentData");
        /// <summary>Application.platform: this desktop (LinuxPlayer) unless the host plays an
        /// Android phone, whose activity (AndroidJavaObject) answers the album and the camera.</summary>
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>True once the game called Application.Quit.</summary>
        public static bool QuitRequested { get { return Application.s_QuitRequested; } }

        /// <summary>One player-loop frame: time, Start, Update, coroutines, Invoke, LateUpdate, OnGUI, end of frame, destroys.</summary>
        public static void Frame(float deltaTime = 1 / 30f) { PlayerLoop.Frame(deltaTime); }

        /// <summary>A tap on go: pointer down and up along its parents, then the click to the first
        /// object up the hierarchy that handles clicks (Button.onClick, Toggle, every
        /// IPointerClickHandler on it). False when go is not active or nothing takes the click.
        /// A 3D object with a collider that takes none of these is tapped as Press does it.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            if (PointerEvents.HandlerOf<IPointerClickHandler>(go) == null && PointerEvents.HandlerOf<IPointerDownHandler>(go) == null) return Press(go, 0);
            var e = new PointerEventData(EventSystem.current) { position = Input.mousePosition, pressPosition = Input.mousePosition };
            var down = PointerEvents.Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            PointerEvents.Send<IPointerUpHandler>(down ?? go, h => h.OnPointerUp(e));
            return PointerEvents.Send<IPointerClickHandler>(go, h => h.OnPointerClick(e)) != null;
        }

        static GameObject s_Pressed;
        static bool s_Dragged;
        static Vector3 s_PressPoint;

        /// <summary>A touch that goes down on go at a screen point: the pointer moves there, mouse
        /// button 0 goes down (Input reports it from the next frame) and go and its parents get the
        /// pointer-down as in a tap.</summary>
        public static void Press(GameObject go, Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.Feed(KeyCode.Mouse0, true);
            s_PressPoint = screenPoint;
            s_Pressed = go;
            s_Dragged = false;
            PointerEvents.Send<IPointerDownHandler>(go, h => h.OnPointerDown(Event()));
        }

        /// <summary>Moves the held touch to a screen point: the pressed object gets begin-drag the
        /// first time, then drag.</summary>
        public static void MovePointer(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            if (s_Pressed == null) return;
            if (!s_Dragged) PointerEvents.Send<IBeginDragHandler>(s_Pressed, h => h.OnBeginDrag(Event()));
            s_Dragged = true;
            PointerEvents.Send<IDragHandler>(s_Pressed, h => h.OnDrag(Event()));
        }

        /// <summary>Lifts the touch: the button goes up and the pressed object gets pointer-up, then
        /// end-drag after a drag or the click after a tap.</summary>
        public static void Release()
        {
            Input.Feed(KeyCode.Mouse0, false);
            var go = s_Pressed;
            s_Pressed = null;
            if (go == null) return;
            PointerEvents.Send<IPointerUpHandler>(go, h => h.OnPointerUp(Event()));
            if (s_Dragged) PointerEvents.Send<IEndDragHandler>(go, h => h.OnEndDrag(Event()));
            else PointerEvents.Send<IPointerClickHandler>(go, h => h.OnPointerClick(Event()));
        }

        // The held touch's event: where the pointer is now and where it went down.
        static PointerEventData Event() { return new PointerEventData(EventSystem.current) { position = Input.mousePosition, pressPosition = s_PressPoint }; }

        /// <summary>Holds the pointer down on go for the given seconds of game time, then lifts it
        /// (frames run in between): pointer down along its parents now, pointer up and the click
        /// as Click sends them when the time is up. A 3D object with an enabled collider that takes
        /// none of these is pressed where a camera sees it: the mouse moves to the screen point
        /// whose ray from that camera hits the collider first, and mouse button 0 is held (down in
        /// the next frame, up after the time, at least one frame later). False when go is not
        /// active or nothing takes the press.</summary>
        public static bool Press(GameObject go, float seconds)
        {
            if (go == null || !go.activeInHierarchy) return false;
            float end = Time.unscaledTime + seconds;
            var e = new PointerEventData(EventSystem.current) { position = Input.mousePosition, pressPosition = Input.mousePosition };
            var down = PointerEvents.Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            if (down != null || PointerEvents.HandlerOf<IPointerClickHandler>(go) != null)
            {
                PlayerLoop.s_FrameTasks.Add(() =>
                {
                    if (Time.unscaledTime < end) return true;
                    PointerEvents.Send<IPointerUpHandler>(down ?? go, h => h.OnPointerUp(e));
                    if (go.activeInHierarchy) PointerEvents.Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
                    return false;
                });
                return true;
            }
            var col = go.GetComponent<Collider>();
            if (col == null || !col.enabled) return false;
            var box = col as BoxCollider;
            var centre = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
            foreach (var o in PlayerLoop.LiveObjects())
            {
                var cam = o.activeInHierarchy ? o.GetComponent<Camera>() : null;
                if (cam == null || !cam.enabled) continue;
                var point = cam.WorldToScreenPoint(centre);
                RaycastHit hit;
                if (!Physics.Raycast(cam.ScreenPointToRay(point), out hit) || hit.collider != col) continue;
                Input.mousePosition = point;
                Input.Feed(KeyCode.Mouse0, true);
                PlayerLoop.s_FrameTasks.Add(() =>
                {
                    if (Time.unscaledTime < end) return true;
                    Input.Feed(KeyCode.Mouse0, false);
                    return false;
                });
                return true;
            }
            return false;
        }

        /// <summary>The controls the last frame's OnGUI calls drew, one a line ("button   SavePic",
        /// "label    FPS: 30.00").</summary>
        public static IList<string> GuiControls { get { return GUI.s_Drawn.AsReadOnly(); } }

        /// <summary>A tap on the GUI button the last frame drew with this label: its GUI.Button call
        /// answers true in the next frame. False when no such button was drawn.</summary>
        public static bool ClickGui(string label)
        {
            if (!GUI.s_Drawn.Contains("button   " + label)) return false;
            GUI.s_Pressed = label;
            return true;
        }

        /// <summary>Types into an input field as the on-screen keyboard would: it takes focus, each
        /// character goes through its validator (onValueChanged each time), then editing ends
        /// (onEndEdit). Typing replaces nothing: clear the field's text first to start empty.</summary>
        public static void Type(UI.InputField field, string text) { field.Type(text); }

        /// <summary>Holds (true) or releases (false) a key; Input reports the change from the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed) { Input.Feed(key, pressed); }
        /// <summary>Holds or releases mouse button 0..2.</summary>
        public static void SetMouseButton(int button, bool pressed) { Input.Feed(KeyCode.Mouse0 + button, pressed); }
        public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }
        /// <summary>Presses mouse button 0 on go, as a press on its collider would (there is no physics
        /// world to find it, so the host names it): go's scripts get OnMouseDown in the next frame,
        /// OnMouseDrag in each frame after while the button is held, and OnMouseUp in the frame after
        /// SetMouseButton(0, false) releases it.</summary>
        public static void PressOn(GameObject go) { PlayerLoop.s_MouseTarget = go; Input.Feed(KeyCode.Mouse0, true); }

        /// <summary>Sends OnApplicationQuit, destroys every object and scene, clears time, input and
        /// loaded resources, and starts again with one active, empty scene of the given name.</summary>
        public static void Reset(string sceneName)
        {
            PlayerLoop.SendQuit();
            PlayerLoop.Clear();
            SceneData.Loaded.Clear();
            SceneManagement.SceneManager.ClearEvents();
            EventSystem.current = null;
            UI.Graphic.Clear();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            s_Pressed = null;
            GUI.Clear();
            PlayerPrefs.Reload();
            Application.s_QuitRequested = false;
            SceneData.Active = new SceneData(sceneName);
            SceneData.Loaded.Add(SceneData.Active);
        }
    }
}
