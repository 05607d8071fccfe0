// Stand-in for the Unity engine: UnityEvent. Listeners added in code are kept for this object
// only; persistent calls (bound in a prefab file: target object, method name, optional argument)
// are serialized, so Instantiate copies them pointing at the copied targets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    internal sealed class PersistentCall
    {
        public Object target;
        public string method;
        public string argument;

        internal void Invoke(object dynamicArg)
        {
            if (target == null) return;
            foreach (var m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name != method) continue;
                var ps = m.GetParameters();
                if (ps.Length == 0 && argument == null) { Call(m, null); return; }
                if (ps.Length != 1) continue;
                var t = ps[0].ParameterType;
                object a = argument != null ? (t.IsEnum ? Enum.Parse(t, argument) : Convert.ChangeType(argument, t, CultureInfo.InvariantCulture))
                         : dynamicArg != null && t.IsInstanceOfType(dynamicArg) ? dynamicArg : null;
                if (a == null && argument == null && dynamicArg == null && t.IsValueType) continue;
                Call(m, new[] { a });
                return;
            }
            Debug.LogWarning("UnityEvent: no method " + method + " on " + target.GetType().Name);
        }

        void Call(MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();

        public void RemoveAllListeners() { m_Calls.Clear(); }
        protected void InvokeAll(object arg, Action<Delegate> call)
        {
            foreach (var p in m_PersistentCalls.ToArray()) p.Invoke(arg);
            foreach (var d in m_Calls.ToArray()) call(d);
        }
        internal void AddPersistent(Object target, string method, string argument) { m_PersistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument }); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public void Invoke() { InvokeAll(null, d => ((UnityAction)d)()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Unlike Unity's UnityEvent&lt;T0&gt;, this stub has no RemoveListener, so a listener
        /// added here stays until RemoveAllListeners clears every code-added listener at once.
        /// </summary>
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void Invoke(T0 arg0) { InvokeAll(arg0, d => ((UnityAction<T0>)d)(arg0)); }
    }
}
