/*
 * Passes server heartbeat messages back to the socket connection they name; Init registers the
 * handler and Remove unregisters it.
 */
using UnityEngine;
using MSG;

public class ProxyHeartBeat : Singleton<ProxyHeartBeat>, IProxy
{

    public override void Init()
    {
        base.Init();
        this.AddListener();
    }

    public void OnEnterBattle()
    {


    }

    public void OnRemoveBattle()
    {
    }

    public override void Remove()
    {
        base.Remove();
        this.ReleaseListener();
    }

    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_HEARTBEAT, this.MSG_HEARTBEAT);
    }

    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_HEARTBEAT, this.MSG_HEARTBEAT);
    }

    public override void Update()
    {
        base.Update();
    }


    /// <summary>
    /// 收到心跳包就通知对应连接
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_HEARTBEAT(byte[] _msgData)
    { 
        msg_IntValues msg = GameSocketManager.ProtoBuf_Deserialize<msg_IntValues>(_msgData);
        // Messages with fewer than two values are ignored. Element 0 gives the socket type, and
        // element 1 must equal 1 for the heartbeat to be passed on.
        if (msg == null || msg._value == null || msg._value.Count <= 1)
        {
            return;
        }

        if (msg._value[1] != 1)
            return;

        // For values {1, 1}, this calls OnHeartBeat with (GameSocketType)1.
        GameSocketManager.Instance.OnHeartBeat((GameSocketType)msg._value[0]);
    }
}
