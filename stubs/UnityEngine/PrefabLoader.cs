// Stand-in for the Unity engine: loads a prefab from a plain text file.
//
// FORMAT. One object a line, children indented two spaces deeper than their parent; the first
// line is the root. Under an object, "+ Type" adds a component, and the lines indented under
// that component set its fields. '#' starts a comment line.
//
//   LoginUI                              object: its name, then optional [inactive] [tag=T] [layer=L]
//     + LoginUI                          component: type name (short, or with namespace)
//       panel = @Root/LoginPanel         field or property: name = value
//     Root
//       LoginPanel [inactive]
//         + UnityEngine.UI.Text
//           text = Log in
//         + Button
//           onClick += @Root/LoginPanel LoginPanel.Invoke_Login
//
// Values: numbers, true/false, enum names and text (the rest of the line, "\n" a line break);
// "x,y" / "x,y,z" / "x,y,z,w" for vectors, colours (r,g,b[,a]) and rects; list and array items
// separated by "|"; "@path" is the object at that path under the root ("@" alone: the root),
// or, for a component field, that object's component of the field's type (added if missing);
// "null" leaves a reference empty (None in Unity's Inspector); "new" gives an asset field (an Object
// that is neither a GameObject nor a component, e.g. an animator controller) a blank asset of its
// type, as art that has no file;
// "#N" gives a list or array of objects or components N placeholders. An animation clip (its art
// has no file) is written "NAME LENGTH [Method@seconds ...]": it plays LENGTH seconds and calls
// each Method at its time on the components of the object that plays it (Unity's animation
// events). "a.b = v" sets field b of
// the serializable value in field a; "a.0.b = v" sets field b of item 0 of the list in field a.
// "event += @path Type.Method [argument]" binds a persistent call of a UnityEvent (Type is
// informative; the method is looked up on that object's component of that type, or on the
// object's components in order).
//
// LOADING does what Unity's deserialization would: serialized fields of the game's components
// that stay null get "" (string), an empty list or array, or a new object ([Serializable]
// class). Then every serialized reference field (of a Component or GameObject type) that the
// file leaves unset gets a blank placeholder: a child object named after the field, carrying a
// component of the field's type, itself filled the same way; a field whose type is already
// being filled (the component itself or one further up) is left unset: the cycle guard.
// Abstract types stay unset.
//
// Objects under a UI object get a RectTransform, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        sealed class Pending { public object target; public MemberInfo member; public string value; public string where; public Component owner; }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        // Builds the objects detached (no scene), so no life cycle runs before they are complete.
        internal static GameObject Load(string file) { return Load(Path.GetFileName(file), File.ReadAllLines(file)); }

        internal static GameObject Load(string fileName, string[] lines)
        {
            GameObject root = null;
            var stack = new List<KeyValuePair<int, GameObject>>();
            var refs = new List<Pending>();
            var bound = new HashSet<string>();
            var events = new List<Pending>();
            Component comp = null; int compIndent = -1;
            for (int n = 0; n < lines.Length; n++)
            {
                var raw = lines[n];
                var line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                int indent = raw.Length - raw.TrimStart(' ').Length;
                string where = fileName + ":" + (n + 1);
                if (comp != null && indent > compIndent && !line.StartsWith("+ "))
                {
                    int eq = line.IndexOf('=');
                    if (eq < 0) { Debug.LogError(where + ": expected 'name = value'"); continue; }
                    bool add = eq > 0 && line[eq - 1] == '+';
                    var name = line.Substring(0, add ? eq - 1 : eq).Trim();
                    var value = line.Substring(eq + 1).Trim();
                    if (add) { events.Add(new Pending { target = comp, member = Find(comp.GetType(), name), value = value, where = where }); continue; }
                    bound.Add(comp.GetInstanceID() + "." + name.Split('.')[0]);
                    SetPath(comp, name.Split('.'), 0, value, refs, where, comp);
                    continue;
                }
                while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
                var owner = stack.Count > 0 ? stack[stack.Count - 1].Value : null;
                if (line.StartsWith("+ "))
                {
                    var type = TypeOf(line.Substring(2).Trim());
                    if (owner == null || type == null) { Debug.LogError(where + ": unknown component type or no object for " + line); comp = null; continue; }
                    comp = owner.AddComponent(type);
                    compIndent = indent;
                    continue;
                }
                comp = null;
                var go = NewObject(line, owner);
                if (root == null) root = go;
                stack.Add(new KeyValuePair<int, GameObject>(indent, go));
            }
            if (root == null) return null;
            RectUnderRect(root.transform);
            foreach (var p in refs) Assign(p.target, p.member, Resolve(p.value, MemberType(p.member), root, p.where, p.owner, p.member.Name));
            foreach (var e in events) Bind(e, root);
            Fill(root, new HashSet<Type>(), bound, new HashSet<Component>());
            return root;
        }

        // In Unity every object under a UI object has a RectTransform.
        static void RectUnderRect(Transform t)
        {
            foreach (var c in t.m_Children.ToArray())
            {
                if (t is RectTransform) c.m_GameObject.m_Transform = Transform.MakeRect(c);
                RectUnderRect(c.m_GameObject.m_Transform);
            }
        }

        static GameObject NewObject(string line, GameObject owner)
        {
            var name = line; bool active = true; string tag = null; int layer = -1;
            while (name.EndsWith("]") && name.LastIndexOf('[') > 0)
            {
                int b = name.LastIndexOf('[');
                var opt = name.Substring(b + 1, name.Length - b - 2);
                if (opt == "inactive") active = false;
                else if (opt.StartsWith("tag=")) tag = opt.Substring(4);
                else if (opt.StartsWith("layer=")) { var l = opt.Substring(6); layer = int.TryParse(l, out var li) ? li : LayerMask.NameToLayer(l); }
                name = name.Substring(0, b).TrimEnd();
            }
            var go = new GameObject(name, (SceneData)null);
            go.m_ActiveSelf = active;
            if (tag != null) go.tag = tag;
            if (layer >= 0) go.layer = layer;
            if (owner != null) { go.m_Transform.m_Parent = owner.m_Transform; owner.m_Transform.m_Children.Add(go.m_Transform); }
            return go;
        }

        internal static Type TypeOf(string name)
        {
            Type t;
            if (s_Types.TryGetValue(name, out t)) return t;
            Type best = null;
            // The game's scripts are in Assembly-CSharp, as in Unity; it may not be loaded yet.
            try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var x in types)
                {
                    if (x == null || !typeof(Component).IsAssignableFrom(x)) continue;
                    if (x.FullName == name) { best = x; break; }
                    if (x.Name == name && (best == null || (x.Namespace ?? "").StartsWith("UnityEngine"))) best = x;
                }
                if (best != null && best.FullName == name) break;
            }
            return s_Types[name] = best;
        }

        static MemberInfo Find(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) return f;
                var p = t.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }
        static Type MemberType(MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }
        static object Get(object o, MemberInfo m) { return m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o, null); }
        static void Assign(object o, MemberInfo m, object v)
        {
            if (m is FieldInfo f) f.SetValue(o, v); else ((PropertyInfo)m).SetValue(o, v, null);
        }

        // Sets target.path[i..] = value and returns the target (boxed structs come back changed).
        static object SetPath(object target, string[] path, int i, string value, List<Pending> refs, string where, Component owner)
        {
            if (target is IList list && Element(target.GetType()) != null && int.TryParse(path[i], out var index) && i < path.Length - 1)
            {
                var e = Element(target.GetType());
                if (list.IsFixedSize) { Debug.LogError(where + ": an array item is set through a list field only"); return target; }
                while (list.Count <= index) list.Add(Cloner.New(e));
                list[index] = SetPath(list[index], path, i + 1, value, refs, where, owner);
                return target;
            }
            var m = Find(target.GetType(), path[i]);
            if (m == null) { Debug.LogError(where + ": " + target.GetType().Name + " has no field " + path[i]); return target; }
            var t = MemberType(m);
            if (i < path.Length - 1)
            {
                var inner = Get(target, m) ?? Cloner.New(t);
                Assign(target, m, SetPath(inner, path, i + 1, value, refs, where, owner));
                return target;
            }
            if (t == typeof(AnimationClip)) Assign(target, m, Clip(value));
            else if (IsRef(t)) refs.Add(new Pending { target = target, member = m, value = value, where = where, owner = owner });
            else Assign(target, m, Parse(value, t, where));
            return target;
        }

        internal static AnimationClip Clip(string v)
        {
            var parts = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var clip = new AnimationClip { name = parts[0], length = float.Parse(parts[1], CultureInfo.InvariantCulture) };
            for (int i = 2; i < parts.Length; i++)
            {
                var e = parts[i].Split('@');
                clip.m_Events.Add(new KeyValuePair<float, string>(float.Parse(e[1], CultureInfo.InvariantCulture), e[0]));
            }
            return clip;
        }

        static bool IsRef(Type t)
        {
            var e = Element(t);
            return typeof(Object).IsAssignableFrom(e ?? t);
        }
        static Type Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static object Parse(string v, Type t, string where)
        {
            var inv = CultureInfo.InvariantCulture;
            var e = Element(t);
            if (e != null)
            {
                var items = v.Length == 0 ? new string[0] : v.Split('|');
                var a = Array.CreateInstance(e, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Parse(items[i].Trim(), e, where), i);
                if (t.IsArray) return a;
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in a) l.Add(x);
                return l;
            }
            if (t == typeof(string)) return v.Replace("\\n", "\n");
            if (t.IsEnum) return Enum.Parse(t, v.Replace('|', ','));
            if (t == typeof(bool)) return v == "true" || v == "True" || v == "1";
            if (t.IsPrimitive) return Convert.ChangeType(v, t, inv);
            var f = Array.ConvertAll(v.Split(','), s => float.Parse(s.Trim(), inv));
            float F(int i, float d) { return i < f.Length ? f[i] : d; }
            if (t == typeof(Vector2)) return new Vector2(F(0, 0), F(1, 0));
            if (t == typeof(Vector3)) return new Vector3(F(0, 0), F(1, 0), F(2, 0));
            if (t == typeof(Vector4)) return new Vector4(F(0, 0), F(1, 0), F(2, 0), F(3, 0));
            if (t == typeof(Color)) return new Color(F(0, 0), F(1, 0), F(2, 0), F(3, 1));
            if (t == typeof(Color32)) return (Color32)new Color(F(0, 0) / 255, F(1, 0) / 255, F(2, 0) / 255, F(3, 255) / 255);
            if (t == typeof(Rect)) return new Rect(F(0, 0), F(1, 0), F(2, 0), F(3, 0));
            if (t == typeof(Vector2Int)) return new Vector2Int((int)F(0, 0), (int)F(1, 0));
            if (t == typeof(Quaternion)) return Quaternion.Euler(F(0, 0), F(1, 0), F(2, 0));
            Debug.LogError(where + ": can't read a " + t.Name + " from '" + v + "'");
            return null;
        }

        static object Resolve(string v, Type t, GameObject root, string where, Component owner = null, string field = null)
        {
            var e = Element(t);
            if (e != null)
            {
                Object[] items;
                if (v.StartsWith("#"))
                {
                    items = new Object[int.Parse(v.Substring(1))];
                    for (int i = 0; i < items.Length; i++) items[i] = Placeholder(owner.gameObject, field + i, e);
                }
                else
                {
                    var parts = v.Length == 0 ? new string[0] : v.Split('|');
                    items = Array.ConvertAll(parts, p => (Object)Resolve(p.Trim(), e, root, where));
                }
                var a = Array.CreateInstance(e, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                if (t.IsArray) return a;
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in a) l.Add(x);
                return l;
            }
            if (v == "null") return null;
            if (v == "new" && typeof(Object).IsAssignableFrom(t) && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return Activator.CreateInstance(t);
            if (!v.StartsWith("@")) { Debug.LogError(where + ": a reference is written @path, not '" + v + "'"); return null; }
            var path = v.Substring(1).Trim();
            var tr = path.Length == 0 ? root.transform : root.transform.Find(path);
            if (tr == null) { Debug.LogError(where + ": no object " + path + " under " + root.name); return null; }
            if (t == typeof(GameObject) || t == typeof(Object)) return tr.gameObject;
            if (!typeof(Component).IsAssignableFrom(t)) return null;
            return tr.GetComponent(t) ?? (t.IsAbstract ? null : tr.gameObject.AddComponent(t));
        }

        static void Bind(Pending e, GameObject root)
        {
            var ev = e.member == null ? null : Get(e.target, e.member) as UnityEventBase;
            var parts = e.value.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (ev == null || parts.Length < 2 || !parts[0].StartsWith("@")) { Debug.LogError(e.where + ": expected 'event += @path Type.Method [argument]'"); return; }
            var go = (GameObject)Resolve(parts[0], typeof(GameObject), root, e.where);
            if (go == null) return;
            int dot = parts[1].LastIndexOf('.');
            var type = dot > 0 ? TypeOf(parts[1].Substring(0, dot)) : null;
            var method = parts[1].Substring(dot + 1);
            Object target = type != null ? go.GetComponent(type) : null;
            if (target == null)
                foreach (var c in go.m_Components)
                    if (c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public) != null) { target = c; break; }
            if (target == null) { Debug.LogError(e.where + ": no component with " + parts[1] + " on " + go.name); return; }
            ev.AddPersistent(target, method, parts.Length > 2 ? parts[2] : null);
        }

        // ---- defaults and placeholders ----
        static readonly HashSet<string> s_EngineFills = new HashSet<string> { "ScrollRect.m_Content", "ScrollRect.m_Viewport", "InputField.m_TextComponent", "Dropdown.m_CaptionText" };

        static void Fill(GameObject go, HashSet<Type> chain, HashSet<string> bound, HashSet<Component> done)
        {
            foreach (var c in go.m_Components.ToArray()) if (done.Add(c)) FillComponent(c, chain, bound, done);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Fill(ch.m_GameObject, chain, bound, done);
        }

        static void FillComponent(Component c, HashSet<Type> chain, HashSet<string> bound, HashSet<Component> done)
        {
            bool engine = c.GetType().Assembly == typeof(Object).Assembly, own = chain.Add(c.GetType());
            foreach (var f in Cloner.SerializedFields(c.GetType()))
            {
                if ((engine && !s_EngineFills.Contains(c.GetType().Name + "." + f.Name)) || bound.Contains(c.GetInstanceID() + "." + f.Name)) continue;
                if (!engine) f.SetValue(c, Defaults(f.GetValue(c), f.FieldType, 0));
                var t = f.FieldType;
                if (f.GetValue(c) as Object != null || t.IsAbstract || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) continue;
                if (chain.Contains(t)) continue;
                var v = Placeholder(c.gameObject, f.Name, t);
                f.SetValue(c, v);
                chain.Add(t);
                Fill(v as GameObject ?? ((Component)v).gameObject, chain, bound, done);
                chain.Remove(t);
            }
            if (own) chain.Remove(c.GetType());
        }

        static Object Placeholder(GameObject parent, string name, Type t)
        {
            var child = new GameObject(name, parent.m_Scene);
            child.m_Transform.m_Parent = parent.transform; parent.transform.m_Children.Add(child.m_Transform);
            if (parent.transform is RectTransform) child.m_Transform = Transform.MakeRect(child.m_Transform);
            return t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : (Object)child.AddComponent(t);
        }

        // Unity's deserialized values: no null strings, lists, arrays or serializable objects.
        static object Defaults(object v, Type t, int depth)
        {
            if (depth > 7 || typeof(Object).IsAssignableFrom(t)) return v;
            if (v == null)
            {
                if (t == typeof(string)) return "";
                if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
                if (t.IsClass && Cloner.IsSerializable(t)) v = Cloner.New(t); else return v;
            }
            if (!t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !(v is IList) && t.Assembly != typeof(Object).Assembly)
                foreach (var f in Cloner.SerializedFields(v.GetType())) f.SetValue(v, Defaults(f.GetValue(v), f.FieldType, depth + 1));
            return v;
        }
    }
}
