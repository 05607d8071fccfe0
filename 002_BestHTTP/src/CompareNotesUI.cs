/*
 * Shows the state of a sparring request. ApplyStudy, reached through Open or APPLY_STUDY, stores
 * the group and player ids, starts a counting-up timer and shows the cancel button. RejectStudy
 * swaps to the confirm button with the friend's name, and CANCEL_STUDY or STUDY_ERROR closes the
 * panel. Invoke_CancelCompare sends a cancel with the stored ids before closing.
 */
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class CompareNotesUI : BaseUI
{
    public Text Content;
    public Text CutDown;

    [Header("倒计时")]
    public GameObject CutDownObj;

    [Header("取消切磋")]
    public GameObject CancelObj;

    [Header("确定")]
    public GameObject SureObj;


    /// <summary>
    /// Seconds shown by SetCutDown, counted up from zero.
    /// </summary>
    private int _timer;
    private int _groudid;
    private int _playerid;


    public static void Open(StudyResMsg applyStudyResMsg)
    {
        CompareNotesUI compareNotesUI = Singleton<UIManager>.Instance.OpenUI(UIType.CompareNotesUI) as CompareNotesUI;

        if (compareNotesUI != null)
        {
            compareNotesUI.ApplyStudy(applyStudyResMsg);
        }
    }

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<StudyResMsg>(MSG_COMPARE_STUDY.APPLY_STUDY.ToString(), ApplyStudy);
        Messenger.AddListener<StudyResMsg>(MSG_COMPARE_STUDY.CANCEL_STUDY.ToString(), CancelStudy);
        Messenger.AddListener<StudyResMsg>(MSG_COMPARE_STUDY.REJECT_STUDY.ToString(), RejectStudy);
        Messenger.AddListener(MSG_COMPARE_STUDY.STUDY_ERROR.ToString(), StudyError);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener<StudyResMsg>(MSG_COMPARE_STUDY.APPLY_STUDY.ToString(), ApplyStudy);
        Messenger.RemoveListener<StudyResMsg>(MSG_COMPARE_STUDY.CANCEL_STUDY.ToString(), CancelStudy);
        Messenger.RemoveListener<StudyResMsg>(MSG_COMPARE_STUDY.REJECT_STUDY.ToString(), RejectStudy);
        Messenger.RemoveListener(MSG_COMPARE_STUDY.STUDY_ERROR.ToString(), StudyError);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    /// <summary>
    /// Stores the ids for a later cancel and sends the apply request; it does not start the
    /// SetCutDown timer.
    /// </summary>
    public void ReqCompare(int groudid, int playerid)
    {
        _groudid = groudid;
        _playerid = playerid;
        _timer = 0;
        Show(true);
        Singleton<ProxyStudy>.Instance.MSG_APPLY_STUDY_REQ(groudid, playerid);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    /// <summary>
    /// True shows cancel and countdown and hides confirm; false does the reverse.
    /// </summary>
    private void Show(bool isShow)
    {
        CancelObj.SetActive(isShow);
        SureObj.SetActive(!isShow);
        CutDownObj.SetActive(isShow);
    }

    #region 组件事件

    public void Invoke_CancelCompare()
    {
        Singleton<ProxyStudy>.Instance.MSG_CANCEL_STUDY_REQ(_groudid, _playerid);
        this.Invoke_Close();
    }

    #endregion

    private void ApplyStudy(StudyResMsg applyStudyResMsg)
    {
        if (applyStudyResMsg != null)
        {
            _timer = 0;
            // The group comes from ProxyRank's rank card group, not from the message; the player
            // id is the message's study_id.
            _groudid = Singleton<ProxyRank>.Instance.GetRankCardGroup();
            _playerid = (int)applyStudyResMsg.study_id;
            SetCutDown();
            this.Show(true);
            Content.text = TextUtil.CompareReq;
        }
    }

    private void CancelStudy(StudyResMsg cancelStudyResMsg)
    {
        if (cancelStudyResMsg != null)
        {
            Invoke_Close();
        }
    }

    private void RejectStudy(StudyResMsg rejectStudyResMsg)
    {
        if (rejectStudyResMsg != null)
        {
            Show(false);
            // Looks up the friend by the _playerid stored in ApplyStudy or ReqCompare.
            msg_FriendData friend = Singleton<ProxyFriend>.Instance.GetFriendData(_playerid);
            Content.text = string.Format(TextUtil.CompareReject, friend.player_name);
        }
    }

    private void StudyError()
    {
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "对手取消切磋！");
        Invoke_Close();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // CancelInvoke with no name stops every pending Invoke on this object, which ends the
        // SetCutDown chain.
        CancelInvoke();
    }


    /// <summary>
    /// Shows the current value, then adds one and reschedules itself after a second, giving 0, 1, 2
    /// … until the panel closes.
    /// </summary>
    void SetCutDown()
    {
        CutDown.text = _timer.ToString();
        _timer++;
        Invoke("SetCutDown", 1.0f);
    }
}
