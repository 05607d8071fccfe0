// Stand-in for the Unity engine: Object.Instantiate. A hierarchy is copied detached (no life
// cycle runs while it is built), the serialized field values are copied with references into
// the copied hierarchy pointing at the copies, and then the copy joins the scene and wakes up.
// Which fields are serialized follows Unity: public or [SerializeField], not static, readonly or
// [NonSerialized], of a serializable type (primitive, enum, string, engine object reference,
// [Serializable] class or struct, array or List<T> of those). The engine's own components copy
// all their state but the bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;


        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            var root = Copy(srcGo, null, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            if (parent != null) root.transform.SetParent(parent, false);
            else { root.MoveToScene(SceneData.Active); PlayerLoop.ActiveChanged(root, false); }
            return map[original];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, (SceneData)null) { tag = src.tag, layer = src.layer };
            dst.m_ActiveSelf = src.m_ActiveSelf;
            if (src.transform is RectTransform) dst.m_Transform = Transform.MakeRect(dst.m_Transform);
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null) { dst.m_Transform.m_Parent = parent; parent.m_Children.Add(dst.m_Transform); }
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = dst;
                dst.m_Components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.m_Transform.m_Children) Copy(ch.m_GameObject, dst.m_Transform, map);
            return dst;
        }

        // ---- which fields are serialized ----
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] r;
            if (s_Fields.TryGetValue(type, out r)) return r;
            var l = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized || f.IsLiteral || !IsSerializable(f.FieldType)) continue;
                    bool engine = t.Assembly == s_Engine;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    l.Add(f);
                }
            return s_Fields[type] = l.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // Nesting is followed to any depth, so a List of Lists counts as serialized here,
            // although Unity's serializer does not store nested collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsPointer) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GlobalAssemblyCache && t.Assembly != typeof(object).Assembly;
        }

        // ---- copying values ----
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy here, while Unity's serializer gives a null
            // field of a serializable class a new empty instance.
            if (v == null) return null;
            var o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == s_Engine)) return v;
            if (depth > 10) return null;
            var arr = v as Array;
            if (arr != null)
            {
                var a = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return a;
            }
            var list = v as IList;
            if (list != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in list) l.Add(CopyValue(x, map, depth + 1));
                return l;
            }
            // The copy takes the value's runtime type, so a field of a base type keeps a derived
            // object; Unity stores plain fields by their declared type and drops the derived part.
            var n = New(t);
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        internal static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            var c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return c != null ? c.Invoke(null) : FormatterServices.GetUninitializedObject(t);
        }
    }
}
