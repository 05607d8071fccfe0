/*
 * Dispatches queued network messages to per-protocol delegate chains: the observer methods combine
 * or strip handlers in _observers, and Update drains the shared queue, holding its lock only while
 * dequeuing so handlers run outside it.
 */
using System.Collections.Generic;
using MSG;

/// <summary>
/// 网络消息中心：socket 接收线程把消息放入队列，主线程在 Update 中取出，
/// 按协议号分发给注册的处理函数（参数为消息体）。
/// </summary>
public class MessageCenter : SingletonMonoBehaviour<MessageCenter>
{
    /// <summary>
    /// Filled from the receive thread; every access holds a lock on the queue itself.
    /// </summary>
    public Queue<sEvent_NetMessageData> _netMessageDataQueue = new Queue<sEvent_NetMessageData>();

    private Dictionary<MSG_TYPE, Callback_NetMessage_Handle> _observers = new Dictionary<MSG_TYPE, Callback_NetMessage_Handle>();

    public void addObsever(MSG_TYPE protocalType, Callback_NetMessage_Handle callback)
    {
        Callback_NetMessage_Handle handles;
        _observers.TryGetValue(protocalType, out handles);
        // For a new protocol, handles stays null, and null plus callback is just callback; adding
        // one callback twice makes it run twice per message.
        _observers[protocalType] = handles + callback;
    }

    public void removeObserver(MSG_TYPE protocalType, Callback_NetMessage_Handle callback)
    {
        Callback_NetMessage_Handle handles;
        if (_observers.TryGetValue(protocalType, out handles))
        {
            _observers[protocalType] = handles - callback;
        }
    }

    private void Update()
    {
        while (true)
        {
            sEvent_NetMessageData netMessageData;
            lock (_netMessageDataQueue)
            {
                if (_netMessageDataQueue.Count == 0)
                {
                    return;
                }
                netMessageData = _netMessageDataQueue.Dequeue();
            }
            Callback_NetMessage_Handle handles;
            // removeObserver can leave a null chain once its last handler is subtracted, and this
            // check skips it.
            if (_observers.TryGetValue(netMessageData._eventType, out handles) && handles != null)
            {
                handles(netMessageData._eventData);
            }
        }
    }
}
