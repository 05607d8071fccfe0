/*
 * Shows notice text pushed by the server; Init registers the notify handler and Remove unregisters
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using MSG;

/// <summary>
/// GM数据管理
/// </summary>
public class ProxyGM : Singleton<ProxyGM>, IProxy
{
    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_GM_SEND_NOTIFY, MSG_GM_SEND_NOTIFY);
    }


    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_GM_SEND_NOTIFY, MSG_GM_SEND_NOTIFY);
    }


    public override void Init()
    {
        base.Init();
        AddListener();
    }


    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }


    /// <summary>
    /// 服务器通知
    /// </summary>
    /// <param name="_data"></param>
    void MSG_GM_SEND_NOTIFY(byte[] _data)
    {
        msg_StringValue msg = GameSocketManager.ProtoBuf_Deserialize<msg_StringValue>(_data);
        // Null or empty notice text is ignored. Any other text is shown in an OK dialog, with an
        // empty string as the second argument.
        if (!string.IsNullOrEmpty(msg._value))
        {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, msg._value, string.Empty);
        }
    }

}
