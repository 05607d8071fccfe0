/*
 * Keeps one delegate list per event name in _eventTable, shared by all four arities: the typed
 * AddListener and RemoveListener overloads funnel into the two private helpers, and each Broadcast
 * walks a snapshot from GetListeners, casting every entry to its own callback type. A listener of
 * another arity under the same name stays listed but is passed over.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 全局消息：按字符串事件名注册、移除和广播回调（Callback.cs 中 0~3 个参数的委托）。
/// A broadcast reaches the listeners registered under its name with the same delegate type.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, List<Delegate>> _eventTable = new Dictionary<string, List<Delegate>>();

    /// <summary>
    /// Set by Cleanup, cleared again by MessengerHelper when it wakes.
    /// </summary>
    public static bool IsClean;

    /// <summary>
    /// 清理所有事件，在关闭程序时调用
    /// </summary>
    public static void Cleanup()
    {
        // Every listener is dropped, so anything registered earlier must add itself again; a
        // Broadcast already running iterates its own array copy and finishes unaffected.
        _eventTable.Clear();
        IsClean = true;
    }

    private static void OnListenerAdding(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (!_eventTable.TryGetValue(eventType, out list))
        {
            list = new List<Delegate>();
            _eventTable.Add(eventType, list);
        }
        // Duplicates are kept: a handler added twice runs twice per broadcast and needs two
        // removals.
        list.Add(handler);
    }

    private static void OnListenerRemoving(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (_eventTable.TryGetValue(eventType, out list))
        {
            // List.Remove drops only the first equal delegate and ignores a handler never added;
            // an emptied list stays in the table.
            list.Remove(handler);
        }
    }

    /// <summary>
    /// A copy, so listeners may add or remove themselves while the broadcast runs.
    /// </summary>
    private static Delegate[] GetListeners(string eventType)
    {
        List<Delegate> list;
        // An unknown name yields an empty array, so broadcasting an event nobody registered does
        // nothing.
        return _eventTable.TryGetValue(eventType, out list) ? list.ToArray() : new Delegate[0];
    }

    public static void AddListener(string eventType, Callback handler) { OnListenerAdding(eventType, handler); }
    public static void AddListener<T>(string eventType, Callback<T> handler) { OnListenerAdding(eventType, handler); }
    public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { OnListenerAdding(eventType, handler); }
    public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler) { OnListenerAdding(eventType, handler); }

    public static void RemoveListener(string eventType, Callback handler) { OnListenerRemoving(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Callback<T> handler) { OnListenerRemoving(eventType, handler); }
    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) { OnListenerRemoving(eventType, handler); }
    public static void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler) { OnListenerRemoving(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            // The as cast yields null for a listener stored with arguments, so a plain Broadcast
            // skips it; a Callback<int> under the same name never runs here.
            Callback callback = d as Callback;
            if (callback != null) callback();
        }
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            // Type arguments must match: Broadcast<int> does not reach a Callback<long> registered
            // under that name.
            Callback<T> callback = d as Callback<T>;
            if (callback != null) callback(arg1);
        }
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Callback<T, U> callback = d as Callback<T, U>;
            if (callback != null) callback(arg1, arg2);
        }
    }

    public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Callback<T, U, V> callback = d as Callback<T, U, V>;
            if (callback != null) callback(arg1, arg2, arg3);
        }
    }
}
