// Stands in for BestHTTP's HTTPManager and its update delegator: results of requests, finished
// on worker threads, wait in a queue until a hidden DontDestroyOnLoad GameObject's Update runs
// them on the main thread, in the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BestHTTP
{
    public static class HTTPManager
    {
        static readonly Queue<Action> pending = new Queue<Action>();
        static HTTPUpdateDelegator delegator;

        internal static void Start()
        {
            if (delegator != null) return;
            var go = new GameObject("HTTP Update Delegator");
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            delegator = go.AddComponent<HTTPUpdateDelegator>();
        }

        internal static void Post(Action action)
        {
            lock (pending) pending.Enqueue(action);
        }

        /// <summary>Runs the callbacks that arrived since the last frame.</summary>
        public static void OnUpdate()
        {
            while (true)
            {
                Action next;
                lock (pending)
                {
                    if (pending.Count == 0) return;
                    next = pending.Dequeue();
                }
                try { next(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public sealed class HTTPUpdateDelegator : MonoBehaviour
    {
        void Update() { HTTPManager.OnUpdate(); }
    }

    /// <summary>Named by HTTPConnectionStates.cs; requests here need no pooled connection.</summary>
    public abstract class ConnectionBase { }
}
