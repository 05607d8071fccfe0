/*
 * Handles compare-study invitations between players. Outgoing requests go to the game server as a
 * StudyReqMsg holding a group id and a study id; server pushes are deserialized and turned into
 * Messenger broadcasts or calls that open and close the prompt. An incoming invitation either
 * opens CompareTipUI at once, when isOpen is true, or waits in _applyStudyList. OpenCompareTipUI
 * shows the last queued entry; it runs after a cancel of the shown invitation and after every
 * REJECT_STUDY broadcast, because this class listens to its own broadcast. Init registers all
 * handlers and Remove unregisters the same set, so they must be called in pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using MSG;

public class ProxyStudy : Singleton<ProxyStudy> ,IProxy
{
    /// <summary>
    /// Invitations held back while isOpen is false; entries leave by study_id when agreed, rejected
    /// or cancelled, and the last entry is the next one shown.
    /// </summary>
    List<StudyResMsg> _applyStudyList = new List<StudyResMsg>();

    /// <summary>
    /// When true, an incoming invitation opens the prompt directly instead of being queued;
    /// CloseCompareTipUI and ClearAllDatas set it back to true.
    /// </summary>
    public bool isOpen = true;

    /// <summary>
    /// The invitation most recently passed to the prompt.
    /// </summary>
    StudyResMsg _shownStudyMsg = null;

    public ProxyStudy() { }

    public override void Init()
    {
        base.Init();
        // Remove must run before a second Init, or each message would reach the same handler
        // twice.
        AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    public void AddListener()
    {
        // The REQ types go to the Opposite* handlers and the RES types to the handlers named after
        // them.
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_APPLY_STUDY_REQ, OppositeApplyStudy);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_APPLY_STUDY_RES, MSG_APPLY_STUDY_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_CANCEL_STUDY_REQ, OppositeCancelStudy);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_CANCEL_STUDY_RES, MSG_CANCEL_STUDY_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_REJECT_STUDY_RES, MSG_REJECT_STUDY_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_STUDY_ERROR_CODE, MSG_STUDY_ERROR_CODE);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_REJECT_STUDY_REQ, OppositeRejectStudy);
        // Listening to its own REJECT_STUDY broadcast makes every rejection, from either side,
        // bring up the next queued invitation.
        Messenger.AddListener <MSG.StudyResMsg> (MSG_COMPARE_STUDY.REJECT_STUDY.ToString(), _rejectEvent);
    }

    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_APPLY_STUDY_REQ, OppositeApplyStudy);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_APPLY_STUDY_RES, MSG_APPLY_STUDY_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_CANCEL_STUDY_REQ, OppositeCancelStudy);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_CANCEL_STUDY_RES, MSG_CANCEL_STUDY_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_REJECT_STUDY_RES, MSG_REJECT_STUDY_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_STUDY_ERROR_CODE, MSG_STUDY_ERROR_CODE);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_REJECT_STUDY_REQ, OppositeRejectStudy);
        Messenger.RemoveListener<MSG.StudyResMsg>(MSG_COMPARE_STUDY.REJECT_STUDY.ToString(), _rejectEvent);
    }

    /// <summary>
    /// 请求对比学习
    /// </summary>
    /// <param name="groudid"></param>
    /// <param name="studyid"></param>
    public void MSG_APPLY_STUDY_REQ (int groudid, int studyid)
    {
        StudyReqMsg _msgdata = new StudyReqMsg();
        // The signed ids are cast to uint for the message; a negative id wraps, e.g. -1 becomes
        // 4294967295.
        _msgdata.group_id = (uint)groudid;
        _msgdata.study_id = (uint)studyid;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_APPLY_STUDY_REQ, _msgdata, GameSocketType.GameServer);
    }

    /// <summary>
    /// 请求取消对比学习
    /// </summary>
    /// <param name="groudid"></param>
    /// <param name="studyid"></param>
    public void MSG_CANCEL_STUDY_REQ(int groudid, int studyid)
    {
        StudyReqMsg _msgdata = new StudyReqMsg();
        _msgdata.group_id = (uint)groudid;
        _msgdata.study_id = (uint)studyid;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_CANCEL_STUDY_REQ, _msgdata, GameSocketType.GameServer);
    }

    /// <summary>
    /// 请求同意邀请
    /// </summary>
    /// <param name="groudid"></param>
    /// <param name="studyid"></param>
    public void MSG_AGREE_STUDY_REQ(int groudid, int studyid)
    {
        StudyReqMsg _msgdata = new StudyReqMsg();
        _msgdata.group_id = (uint)groudid;
        _msgdata.study_id = (uint)studyid;
        // The invitation leaves the local queue before the request is sent, so it is not offered
        // again whatever the server answers.
        RemoveStudyResMsg(studyid);
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_AGREE_STUDY_REQ, _msgdata, GameSocketType.GameServer);
    }

    /// <summary>
    /// 请求拒绝邀请
    /// </summary>
    public void MSG_REJECT_STUDY_REQ(int groudid, int studyid)
    {
        StudyReqMsg _msgdata = new StudyReqMsg();
        _msgdata.group_id = (uint)groudid;
        _msgdata.study_id = (uint)studyid;
        // As with agreeing, the queued copy is removed before sending.
        RemoveStudyResMsg(studyid);
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_REJECT_STUDY_REQ, _msgdata, GameSocketType.GameServer);
    }


    #region 收到消息

    void OppositeApplyStudy(byte[] _msgDatas)
    {     
        StudyResMsg _studyResMsg = GameSocketManager.ProtoBuf_Deserialize<StudyResMsg>(_msgDatas);
        if (_studyResMsg != null)
        {
            ProxyUser.Instance.SaveRecordData();
            // A queued invitation is not shown here; a direct one replaces _shownStudyMsg and
            // opens the prompt without entering the queue.
            if (!isOpen)
            {
                _applyStudyList.Add(_studyResMsg);
            }
            else
            {
                _shownStudyMsg = _studyResMsg;
                CompareTipUI.Open(_studyResMsg);
            }
        }
    }

    private void MSG_APPLY_STUDY_RES(byte[] _msgDatas)
    {
        StudyResMsg _studyResMsg = GameSocketManager.ProtoBuf_Deserialize<StudyResMsg>(_msgDatas);
        if (_studyResMsg != null)
        {
            ProxyUser.Instance.SaveRecordData();
            // Listeners of APPLY_STUDY receive the server's answer to this client's own request.
            Messenger.Broadcast(MSG_COMPARE_STUDY.APPLY_STUDY.ToString(), _studyResMsg);
        }        
    }
    void OppositeCancelStudy(byte[] _msgDatas)
    {
        StudyResMsg _studyResMsg = GameSocketManager.ProtoBuf_Deserialize<StudyResMsg>(_msgDatas);
        if (_studyResMsg != null)
        {
            RemoveStudyResMsg((int)_studyResMsg.study_id);
            // Only a cancel of the shown invitation, or of any invitation while nothing has been
            // shown, closes and reopens the prompt. Example: queue [5,7] showing 7, cancel 7
            // leaves [5] and the prompt reopens with 5; with an empty queue only the close
            // happens.
            if (_shownStudyMsg == null || _shownStudyMsg.study_id == _studyResMsg.study_id)
            {
                CloseCompareTipUI();
                OpenCompareTipUI();
            }
        }
    }
    private void MSG_CANCEL_STUDY_RES(byte[] _msgDatas)
    {
        StudyResMsg _studyResMsg = GameSocketManager.ProtoBuf_Deserialize<StudyResMsg>(_msgDatas);
        if (_studyResMsg != null)
        {
            Messenger.Broadcast(MSG_COMPARE_STUDY.CANCEL_STUDY.ToString(), _studyResMsg);
        }
    }

    void OppositeRejectStudy(byte[] _msgDatas)
    {
        StudyResMsg _studyResMsg = GameSocketManager.ProtoBuf_Deserialize<StudyResMsg>(_msgDatas);
        if (_studyResMsg != null)
        {            
            // The close is followed by the broadcast, which reaches _rejectEvent and shows the
            // next queued invitation.
            CloseCompareTipUI();
            Messenger.Broadcast(MSG_COMPARE_STUDY.REJECT_STUDY.ToString(), _studyResMsg);
        }
    }
    private void MSG_REJECT_STUDY_RES(byte[] _msgDatas)
    {
        StudyResMsg _studyResMsg = GameSocketManager.ProtoBuf_Deserialize<StudyResMsg>(_msgDatas);
        if (_studyResMsg != null)
        {
            CloseCompareTipUI();
            Messenger.Broadcast(MSG_COMPARE_STUDY.REJECT_STUDY.ToString(), _studyResMsg);
        }
    }

    public List<StudyResMsg> GetStudyList ()
    {
        // Returns the live list, not a copy, so callers that change it change the queue.
        return _applyStudyList;
    }

    private void MSG_STUDY_ERROR_CODE(byte[] _msgDatas)
    {
        NotifyErrorMsg _msg = GameSocketManager.ProtoBuf_Deserialize<NotifyErrorMsg>(_msgDatas);
        if (_msg != null)
        {
            // Only the event name is broadcast; the contents of NotifyErrorMsg are not passed on.
            Messenger.Broadcast(MSG_COMPARE_STUDY.STUDY_ERROR.ToString());
        }
    }

    /// <summary>
    /// 移除学习数据
    /// </summary>
    /// <param name="studyid"></param>
    public void RemoveStudyResMsg(int studyid)
    {
        // Walking backward keeps RemoveAt from skipping the element after a removed one; every
        // entry with the id goes, and an unknown id changes nothing.
        for (int i = _applyStudyList.Count - 1; i >= 0; i--)
        {
            if (_applyStudyList[i].study_id == studyid)
            {
                _applyStudyList.RemoveAt(i);
            }
        }
    }

    public void OpenCompareTipUI()
    {
        // Does nothing on an empty queue; the shown entry stays in the list until it is agreed,
        // rejected or cancelled.
        if (_applyStudyList.Count > 0)
        {
            _shownStudyMsg = _applyStudyList[_applyStudyList.Count - 1];
            CompareTipUI.Open(_shownStudyMsg);
        }        
    }

    void _rejectEvent(StudyResMsg _studyResMsg)
    {
        OpenCompareTipUI();
    }

    void CloseCompareTipUI ()
    {
        UIManager.Instance.CloseUI(UIType.CompareTipUI, false, false);
        // Resetting isOpen lets the next incoming invitation open the prompt immediately.
        isOpen = true;
    }

    #endregion

    public void ClearAllDatas()
    {
        // Empties the queue without closing the prompt or clearing _shownStudyMsg.
        _applyStudyList.Clear();
        isOpen = true;
    }
}
