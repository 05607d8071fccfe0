// Stand-in for the Unity engine: GameObject, Component and Behaviour. A GameObject belongs to a
// scene (or to none when it is a loaded prefab asset, which never runs); its components receive
// the life-cycle messages through the PlayerLoop.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal SceneData m_Scene;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, SceneData.Active) { }
        internal GameObject(string name, SceneData scene)
        {
            base.name = name;
            m_Scene = scene;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            PlayerLoop.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, whose setter throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Any int is stored here, unlike Unity, which rejects a layer outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get; set; }
        public Scene scene { get { return new Scene(m_Scene); } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                var p = m_Transform.m_Parent;
                return p == null ? m_Scene != null : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            PlayerLoop.ActiveChanged(this, before);
        }

        internal void MoveToScene(SceneData scene)
        {
            m_Scene = scene;
            foreach (Transform c in m_Transform.m_Children) c.gameObject.MoveToScene(scene);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            if (typeof(RectTransform).IsAssignableFrom(componentType) || NeedsRect(componentType)) m_Transform = Transform.MakeRect(m_Transform);
            if (componentType == typeof(RectTransform)) return m_Transform;
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            PlayerLoop.ComponentAdded(c);
            return c;
        }
        static bool NeedsRect(Type t)
        {
            return typeof(EventSystems.UIBehaviour).IsAssignableFrom(t) && !typeof(EventSystems.EventSystem).IsAssignableFrom(t) || typeof(Canvas).IsAssignableFrom(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { var l = new List<T>(); CollectOwn(l); return l.ToArray(); }
        void CollectOwn<T>(List<T> l) { foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) l.Add(t); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var ch in m_Transform.m_Children)
            {
                c = ch.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); CollectChildren(includeInactive, l); return l.ToArray(); }
        void CollectChildren<T>(bool includeInactive, List<T> l)
        {
            if (!includeInactive && !activeInHierarchy) return;
            CollectOwn(l);
            foreach (var ch in m_Transform.m_Children) ch.gameObject.CollectChildren(includeInactive, l);
        }
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy && m_Scene != null) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        // Unity: a name without '/' matches any active object; a path is followed from the roots.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool path = name.IndexOf('/') >= 0;
            var p = name.TrimStart('/');
            foreach (var go in PlayerLoop.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (!path) { if (go.name == name) return go; continue; }
                if (go.m_Transform.m_Parent != null) continue;
                int i = p.IndexOf('/');
                if (go.name != (i < 0 ? p : p.Substring(0, i))) continue;
                var t = i < 0 ? go.m_Transform : go.m_Transform.Find(p.Substring(i + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag that no object carries gives null in this stub, even when Unity would not know the
        /// tag at all; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in PlayerLoop.LiveObjects()) if (go.activeInHierarchy && go.m_Tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled != value) { m_Enabled = value; PlayerLoop.EnabledChanged(this); } }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
    }
}
