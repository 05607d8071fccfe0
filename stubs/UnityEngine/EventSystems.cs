// Stand-in for the Unity engine: EventSystems. UIBehaviour is the base of the UI components; the
// pointer events come from the host (EngineHost.Click), which sends them like Unity's input
// module: down and up along the parents to the first handler, the click to the first object up
// the hierarchy that handles clicks, to every click handler on it.
using System;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        public static EventSystem current { get { return s_Current; } set { s_Current = value; } }
        void OnEnable() { if (s_Current == null) s_Current = this; }
        void OnDisable() { if (s_Current == this) s_Current = null; }
    }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
    }

    internal static class PointerEvents
    {
        // The first object from go up its parents with an enabled handler of type T.
        internal static GameObject HandlerOf<T>(GameObject go) where T : IEventSystemHandler
        {
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.m_Components)
                    if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
            return null;
        }

        internal static GameObject Send<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            var target = go == null ? null : HandlerOf<T>(go);
            if (target == null) return null;
            foreach (var c in target.m_Components.ToArray())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    try { call(h); } catch (Exception e) { Debug.LogException(e); }
                }
            return target;
        }
    }
}
