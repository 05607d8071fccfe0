// Stand-in for the Unity engine: the base of every engine object (UnityEngine.Object), with
// Unity's "destroyed object equals null" rule, Instantiate, Destroy and the object searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int s_NextId;
        int m_InstanceID = --s_NextId;
        string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return m_InstanceID; }
        internal Object CloneAsset() { var o = (Object)MemberwiseClone(); o.m_InstanceID = --s_NextId; return o; }
        /// <summary>
        /// The name alone is returned here, unlike Unity, where ToString adds the type in
        /// parentheses, as "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }
        public override int GetHashCode() { return m_InstanceID; }
        public override bool Equals(object other)
        {
            if (other == null) return m_Destroyed;
            var o = other as Object;
            return o != null && this == o;
        }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) PlayerLoop.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) PlayerLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.MoveToScene(SceneData.DontDestroy);
        }

        // Live objects only, as Unity: active scene objects, no assets, nothing marked DontSave.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in PlayerLoop.LiveObjects())
            {
                if ((go.hideFlags & HideFlags.DontSave) != 0 || !go.activeInHierarchy) continue;
                // Asked for Object, this stub lists the game objects alone, while Unity also
                // returns their components.
                if (type == typeof(GameObject) || type == typeof(Object)) { found.Add(go); continue; }
                foreach (var c in go.m_Components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
    }
}
