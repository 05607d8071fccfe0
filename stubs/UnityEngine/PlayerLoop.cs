// Stand-in for the Unity engine: the player loop. It keeps every GameObject and MonoBehaviour,
// sends the life-cycle, OnGUI and mouse messages (found by name, any access level, as Unity does), runs
// coroutines, Invoke timers and deferred Destroy. EngineHost drives it one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Scenes are plain records whose roots are found by scanning the live object list on each
    /// call. PlayerLoop keeps objects, behaviours, coroutines, Invoke timers and pending destroys
    /// in static lists. Each Frame call advances time and input, then sends mouse messages and runs
    /// Start, FixedUpdate, Update, coroutines, invokes, frame tasks, LateUpdate, OnGUI,
    /// end-of-frame coroutines and due destroys in that order. Last, it drops destroyed entries
    /// from the object and behaviour lists.
    /// </summary>
    internal sealed class SceneData
    {
        internal static readonly List<SceneData> Loaded = new List<SceneData>();
        static SceneData s_Active;
        // There is always an active scene: an unnamed one until the host or the game makes another.
        internal static SceneData Active
        {
            get { if (s_Active == null) { s_Active = new SceneData(""); Loaded.Add(s_Active); } return s_Active; }
            set { s_Active = value; }
        }
        internal static readonly SceneData DontDestroy = new SceneData("DontDestroyOnLoad");
        internal static int s_Handles;
        internal readonly string name;
        internal readonly int handle = ++s_Handles;
        internal bool isLoaded = true;
        internal SceneData(string name) { this.name = name; }
        internal List<GameObject> Roots()
        {
            var l = new List<GameObject>();
            foreach (var go in PlayerLoop.LiveObjects()) if (go.m_Scene == this && go.m_Transform.m_Parent == null) l.Add(go);
            return l;
        }
    }

    internal static class PlayerLoop
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Func<bool>> s_FrameTasks = new List<Func<bool>>();
        internal static GameObject s_MouseTarget;   // the object the host pressed the mouse on

        sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float time, rate; public bool cancelled; }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_Objects.Count; i++)
            {
                var go = s_Objects[i];
                if (!go.m_Destroyed && go.m_Scene != null) yield return go;
            }
        }

        // ---- messages ----
        enum Msg { Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationQuit, OnGUI, OnMouseDown, OnMouseDrag, OnMouseUp }
        static readonly string[] s_MsgNames = Enum.GetNames(typeof(Msg));
        static readonly Dictionary<Type, MethodInfo[]> s_MsgCache = new Dictionary<Type, MethodInfo[]>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo FindMethod(Type t, string name, int maxArgs)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length <= maxArgs && !m.IsGenericMethod) return m;
            return null;
        }

        static object Call(MonoBehaviour mb, Msg msg)
        {
            var t = mb.GetType();
            MethodInfo[] ms;
            if (!s_MsgCache.TryGetValue(t, out ms))
            {
                ms = new MethodInfo[s_MsgNames.Length];
                for (int i = 0; i < ms.Length; i++) ms[i] = FindMethod(t, s_MsgNames[i], 0);
                s_MsgCache[t] = ms;
            }
            var mi = ms[(int)msg];
            return mi == null ? null : Invoke(mi, mb, null);
        }

        static object Invoke(MethodInfo mi, object target, object[] args)
        {
            try { return mi.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            var mi = FindMethod(mb.GetType(), name, 1);
            if (mi == null) { Debug.LogWarning("Trying to call method " + mb.GetType().Name + "." + name + ", which does not exist."); return null; }
            return Invoke(mi, mb, mi.GetParameters().Length == 0 ? null : new[] { arg });
        }

        // ---- life cycle ----
        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && c.m_GameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; s_Behaviours.Add(mb); Call(mb, Msg.Awake); }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, Msg.OnEnable);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Call(mb, Msg.OnDisable);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Activate(mb); else Disable(mb);
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before != after) Walk(go, after);
        }

        static void Walk(GameObject go, bool on)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (go.activeInHierarchy != on) return;
                var mb = c as MonoBehaviour;
                if (mb == null) continue;
                if (on) Activate(mb);
                else { Disable(mb); StopCoroutines(mb, x => true); }
            }
            foreach (var ch in go.m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf) Walk(ch.m_GameObject, on);
        }

        // ---- destroy ----
        internal static void DestroyLater(Object obj, float t) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Walk(go, false);
                var p = go.m_Transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.m_Transform);
                Kill(go);
                return;
            }
            var c = obj as Component;
            if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
            if (c != null) { KillComponent(c); c.m_GameObject.m_Components.Remove(c); return; }
            obj.m_Destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) KillComponent(c);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Kill(ch.m_GameObject);
            go.m_Destroyed = true;
        }

        static void KillComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Disable(mb);
                StopCoroutines(mb, x => true);
                if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, Msg.OnDestroy);
            }
            c.m_Destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb, m_Routine = routine };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator e2) { co.m_Stack.Push(e2); continue; }
                co.m_Wait = y;
                co.m_WakeFrame = Time.frameCount + 1;
                var w = y as WaitForSeconds;
                co.m_WakeTime = w != null ? Time.time + w.m_Seconds : 0;
                return;
            }
        }

        static void Finish(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            // Any other yielded value, WaitForFixedUpdate included, resumes after Update in the
            // next Frame call; Unity resumes WaitForFixedUpdate right after FixedUpdate instead.
            if (endOfFrame || Time.frameCount < co.m_WakeFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_WakeTime;
            var c = w as Coroutine;
            if (c != null) return c.m_Done;
            var op = w as AsyncOperation;
            if (op != null) return op.isDone;
            var www = w as WWW;
            if (www != null) return www.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (!co.m_Done && Ready(co, endOfFrame)) Step(co);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)mb && match(co)) Finish(co);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (var e in s_Invokes) if (e.owner == (object)mb && (method == null || e.method == method)) e.cancelled = true;
            s_Invokes.RemoveAll(e => e.cancelled);
        }
        static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.cancelled || e.owner.m_Destroyed) { e.cancelled = true; continue; }
                if (Time.time < e.time) continue;
                if (e.rate < 0) e.cancelled = true; else e.time += Math.Max(e.rate, Time.deltaTime);
                CallByName(e.owner, e.method, null);
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        // ---- one frame ----
        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            MouseEvents();
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_OnEnableCalled && !mb.m_Started)
                {
                    mb.m_Started = true;
                    var r = Call(mb, Msg.Start) as IEnumerator;
                    if (r != null) StartCoroutine(mb, r);
                }
            // FixedUpdate runs exactly once per Frame call, after Start and before Update, with no
            // physics step; Unity runs it zero or more times per frame on a fixed timestep.
            Each(Msg.FixedUpdate);
            Each(Msg.Update);
            RunCoroutines(false);
            RunInvokes();
            foreach (var task in s_FrameTasks.ToArray()) if (!task()) s_FrameTasks.Remove(task);
            Each(Msg.LateUpdate);
            GUI.BeginFrame();
            // OnGUI is sent once per Frame call here; Unity calls it at least twice a frame, for
            // layout and repaint, and again for each input event.
            Each(Msg.OnGUI);
            GUI.EndFrame();
            RunCoroutines(true);
            foreach (var d in s_DestroyQueue.ToArray())
                if (d.Value <= Time.time) { s_DestroyQueue.Remove(d); DestroyNow(d.Key); }
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
        }

        // As Unity's mouse events before Update: OnMouseDown in the frame of the press, OnMouseDrag in
        // each later frame the button is held, OnMouseUp in the frame of the release.
        static void MouseEvents()
        {
            // The target is whatever object the host set, with no raycast and no Collider
            // required, unlike Unity, which picks the Collider under the pointer; OnMouseEnter,
            // OnMouseOver, OnMouseExit and OnMouseUpAsButton are never sent in this stub.
            var go = s_MouseTarget;
            if (go == null) return;
            var msg = Input.GetMouseButtonDown(0) ? Msg.OnMouseDown : Input.GetMouseButtonUp(0) ? Msg.OnMouseUp : Input.GetMouseButton(0) ? Msg.OnMouseDrag : (Msg?)null;
            if (msg == Msg.OnMouseUp || !Input.GetMouseButton(0)) s_MouseTarget = null;
            if (msg == null || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_OnEnableCalled) Call(mb, msg.Value);
        }

        static void Each(Msg msg)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_OnEnableCalled && mb.m_Started) Call(mb, msg);
        }

        internal static void SendQuit()
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken) Call(mb, Msg.OnApplicationQuit);
        }

        internal static void Clear()
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
            s_DestroyQueue.Clear(); s_FrameTasks.Clear(); s_MouseTarget = null;
        }
    }
}
