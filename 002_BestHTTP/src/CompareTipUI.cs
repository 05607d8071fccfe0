/*
 * Handles an incoming sparring invitation. SetData stores the message, sets ProxyStudy.isOpen to
 * false and starts a countdown that rejects automatically when it runs out. Agree broadcasts
 * ClOSE_UI and opens CardGroupSelectUI; MSG_CARD_GROUP_EQUIP then stores the chosen group, and
 * OPEN_UI asks for confirmation before sending the agree request. Closing sets isOpen back to true
 * and stops the countdown.
 */
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class CompareTipUI : BaseUI
{
    public Text Content;
    public Text CutDown;
    /// <summary>
    /// Starting seconds, copied into _timer on each SetData.
    /// </summary>
    public int Timer = 30;
    private int _timer;
    /// <summary>
    /// Gates the countdown; only SetData sets it and only Invoke_Close clears it.
    /// </summary>
    bool isExcute = false;
    StudyResMsg _studyResMsg;
    int _groundId;

    public static void Open(MSG.StudyResMsg studyResMsg)
    {
        CompareTipUI compareTipUI = Singleton<UIManager>.Instance.OpenUI(UIType.CompareTipUI) as CompareTipUI;

        if (compareTipUI != null)
        {
            compareTipUI.SetData(studyResMsg);
        }
    }
    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<StudyResMsg>(MSG_COMPARE_STUDY.CANCEL_STUDY.ToString(), CancelStudy);
        Messenger.AddListener(MSG_COMPARE_STUDY.STUDY_ERROR.ToString(), AgreeStudy);
        Messenger.AddListener(MSG_COMPARE_STUDY.OPEN_UI.ToString(), StarResponStudy);
        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), SelCardGroup);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener<StudyResMsg>(MSG_COMPARE_STUDY.CANCEL_STUDY.ToString(), CancelStudy);
        Messenger.RemoveListener(MSG_COMPARE_STUDY.STUDY_ERROR.ToString(), AgreeStudy);
        Messenger.RemoveListener(MSG_COMPARE_STUDY.OPEN_UI.ToString(), StarResponStudy);
        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), SelCardGroup);
    }

    public override void Init()
    {
        base.Init();
    }


    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public void SetData(StudyResMsg studyResMsg)
    {
        Singleton<ProxyStudy>.Instance.isOpen = false;
        _studyResMsg = studyResMsg;
        _timer = Timer;
        // The friend is looked up by the inviter's study_id to put their name in the text.
        msg_FriendData friend = Singleton<ProxyFriend>.Instance.GetFriendData((int)_studyResMsg.study_id);
        Content.text = string.Format(TextUtil.CompareTipContent, friend.player_name);
        isExcute = true;
        SetCutDown();
    }

    /// <summary>
    /// Replaces the remaining seconds; the new value appears at the next tick.
    /// </summary>
    public void SetCurTime(int time)
    {
        _timer = time;
    }

    /// <summary>
    /// Example with Timer 30: shows 30, then 29 a second later, down to 0; after showing 0, _timer
    /// becomes -1 and Invoke_Reject runs, about 30 s after SetData.
    /// </summary>
    private void SetCutDown()
    {
        CutDown.text = _timer.ToString();
        if (isExcute)
        {
            _timer--;
            if (_timer >= 0)
            {
                Invoke("SetCutDown", 1.0f);
            }
            else
            {
                //倒计时结束 拒绝切磋
                Invoke_Reject();
            }
        }
    }

    public void Invoke_Agree()
    {
        if (_studyResMsg != null)
        {
            Messenger.Broadcast(MSG_COMPARE_STUDY.ClOSE_UI.ToString());
            Singleton<UIManager>.Instance.OpenUI(UIType.CardGroupSelectUI);

        }
    }

    /// <summary>
    /// An offline inviter gets no reject request; a tip is shown and the panel closes. Otherwise
    /// the reject carries this player's rank card group.
    /// </summary>
    public void Invoke_Reject()
    {
        if (_studyResMsg != null)
        {
            msg_FriendData friend = Singleton<ProxyFriend>.Instance.GetFriendData((int)_studyResMsg.study_id);
            if (friend.is_online == 0)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.OffLine, friend.player_name));
                Invoke_Close();
                return;
            }
            Singleton<ProxyStudy>.Instance.MSG_REJECT_STUDY_REQ(Singleton<ProxyRank>.Instance.GetRankCardGroup(), (int)_studyResMsg.study_id);
            Invoke_Close();
        }
    }

    /// <summary>
    /// StarResponStudy uses this id for both the group name and the agree request.
    /// </summary>
    private void SelCardGroup(uint groundId)
    {
        _groundId = (int)groundId;
    }

    /// <summary>
    /// The OK callback checks again whether the inviter is online, and if not, drops the stored
    /// request in ProxyStudy. Cancel passes no callback.
    /// </summary>
    private void StarResponStudy()
    {
        TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.IsCompareText, Singleton<ProxyCard>.Instance.GetGroupData(_groundId).GroupName), TextUtil.OK, TextUtil.Cancel,
         () =>
         {
             msg_FriendData friend = Singleton<ProxyFriend>.Instance.GetFriendData((int)_studyResMsg.study_id);
             if (friend.is_online == 0)
             {
                 Singleton<ProxyStudy>.Instance.RemoveStudyResMsg((int)_studyResMsg.study_id);
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.OffLine, friend.player_name));
                 Invoke_Close();
                 return;
             }
             RENMERIODebuger.LogError("卡组Id： " + Singleton<ProxyRank>.Instance.GetRankCardGroup());
             Singleton<ProxyStudy>.Instance.MSG_AGREE_STUDY_REQ(_groundId, (int)_studyResMsg.study_id);
         }
         , null);
    }

    /// <summary>
    /// Handles STUDY_ERROR: shows the CancelCompare tip and closes.
    /// </summary>
    private void AgreeStudy()
    {
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.CancelCompare);
        Invoke_Close();
    }

    private void CancelStudy(StudyResMsg cancelStudyResMsg)
    {
        if (cancelStudyResMsg != null)
        {
            Invoke_Close();
        }
    }


    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Restores the flag that SetData cleared.
        Singleton<ProxyStudy>.Instance.isOpen = true;
        CancelInvoke();
        this.isExcute = false;
    }
}
