/*
 * Holds tutorial progress for the client. The server's sync message fills a lazily created
 * GuideModel, and the request methods send progress updates while recording the same ids locally
 * without waiting for a reply. It also holds at most one guide behaviour deferred by a round, and
 * ends it when the next finish event arrives.
 */
using UnityEngine;
using MSG;

/// <summary>
/// 引导数据管理
/// </summary>
public class ProxyGuide : Singleton<ProxyGuide>, IProxy
{
    private GuideModel _guideModel;

    private GuideBehaviourBase _guideDelay;//观察需要延迟一轮执行的引导行为

    /// <summary>
    /// The model is created on first access, so callers get a model even after ClearAll; ClearAll
    /// only forces a fresh one.
    /// </summary>
    public GuideModel GuideModel
    {
        get
        {
            if (_guideModel == null)
            {
                _guideModel = new GuideModel();
            }
            return _guideModel;
        }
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

    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_GUIDE_DATA, MSG_SYNC_GUIDE_DATA);
        Messenger.AddListener<GuideBehaviourBase>(MsgGuide.MsgGuide_FinishGuideBehaviour.ToString(), OnFinishGuideBehaviour);
    }

    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_GUIDE_DATA, MSG_SYNC_GUIDE_DATA);
        Messenger.RemoveListener<GuideBehaviourBase>(MsgGuide.MsgGuide_FinishGuideBehaviour.ToString(), OnFinishGuideBehaviour);
    }

    /// <summary>
    /// 清理，退出登录调用
    /// </summary>
    public void ClearAll()
    {
        _guideModel = null;
    }

    /// <summary>
    /// 服务器返回引导数据
    /// </summary>
    /// <param name="_data"></param>
    void MSG_SYNC_GUIDE_DATA(byte[] _data)
    {
        // Sync data goes through the property, which creates the model if this is the first data
        // since startup or ClearAll.
        var data = GameSocketManager.ProtoBuf_Deserialize<SyncGuideMsg>(_data);
        this.GuideModel.SetData(data);
    }

    /// <summary>
    /// 请求更新引导数据
    /// </summary>
    public void MSG_UPDATE_GUIDE_REQ(int guideId = -1)
    {
        // -1 is the default and means no request: nothing is sent or recorded.
        if (guideId == -1)
        {
            return;
        }

        msg_GuideData _msg = new msg_GuideData();
        _msg.guide_id = guideId;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_UPDATE_GUIDE_REQ, _msg);
        // The id is added locally right after sending, so the model shows it before any server
        // reply.
        this.GuideModel.AddGuideId(guideId);
        RENMERIODebuger.LogALNOZO(GetType() + "/MSG_UPDATE_GUIDE_REQ()/请求更新引导数据 guideId == " + guideId);
    }

    /// <summary>
    /// 有新系统功能开启
    /// </summary>
    public void MSG_ADD_GUIDE_NEW_FUN(int systemId)
    {
        msg_IntValue _msg = new msg_IntValue();
        _msg._value = systemId;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_ADD_GUIDE_NEW_FUN, _msg);
        // Same pattern as guide ids: the id is sent, then recorded locally at once.
        this.GuideModel.AddSystemId(systemId);
    }

    /// <summary>
    /// 玩家战斗胜利后胜利界面动画播完通知服务端
    /// </summary>
    /// <param name="value"></param>
    public void MSG_SET_GUIDE_BATTLE_REQ(uint value)
    {
        msg_IntValue _msg = new msg_IntValue();
        // The uint is cast to int because msg_IntValue carries an int.
        _msg._value = (int)value;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_SET_GUIDE_BATTLE, _msg);
    }

    //引导执行结束
    private void OnFinishGuideBehaviour(GuideBehaviourBase guideBehaviour)
    {
        // Any finish event ends the deferred behaviour, whichever behaviour finished. Clearing the
        // field afterwards means End runs only once.
        if (_guideDelay != null)
        {
            _guideDelay.End();
            _guideDelay = null;
        }
    }

    /// <summary>
    /// 引导迟钝延后一帧执行
    /// </summary>
    /// <param name="guideBehaviour">Guide behaviour.</param>
    public void GuideDelayOneRound(GuideBehaviourBase guideBehaviour)
    {
        // Replaces any previously deferred behaviour without ending it; passing null clears the
        // pending one.
        _guideDelay = guideBehaviour;
        if (guideBehaviour != null)
        {
            guideBehaviour.OnDelayOneRound();
        }
    }
}
