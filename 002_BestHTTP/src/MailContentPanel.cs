/*
 * Detail view of the mail window. It keeps the selected mail id in _maidIdReq, set by the
 * Mail_Select_Notify broadcast a clicked MailItem sends. It redraws from ProxyEmail on each
 * selection and on each ON_SYNC_EMAIL. With no valid selection it shows a prompt and hides the
 * claim and delete buttons, which otherwise send requests for the kept id. Close clears both the
 * id and the PlayerPrefs selection, so the next Init shows the selection prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;
using Msg = MSG;

public class MailContentPanel : UISinglePanel
{
    public Transform RightContent;
    public Transform AwardContent;
    public Button AwardButton;
    public Button DeleteButton;
    public Text Title;
    public Text MailContent;
    public Text Time;
    public Text NoReward;
    public Image EmailIcon;
    public Transform _bg;

    /// <summary>
    /// -1 means no mail is selected.
    /// </summary>
    int _maidIdReq = -1;


    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<string>(Define.Mail_Select_Notify.ToString(), MailSelectNotify);
        Messenger.AddListener(MSG_UI.ON_SYNC_EMAIL.ToString(), SyncEmail);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<string>(Define.Mail_Select_Notify.ToString(), MailSelectNotify);
        Messenger.RemoveListener(MSG_UI.ON_SYNC_EMAIL.ToString(), SyncEmail);
    }

    public override void Init()
    {
        base.Init();
        if (Singleton<ProxyEmail>.Instance.GetMailData().Count > 0)
        {
            _bg.gameObject.SetActive(true);
            // Only positive ids are restored, so a selection of id 0 is not re-shown.
            if (_maidIdReq > 0 && Singleton<ProxyEmail>.Instance.IsExsistMail(_maidIdReq))
            {
                // Turns the id back into a string so the broadcast handler can be reused.
                MailSelectNotify(_maidIdReq + string.Empty);
            }
            else
            {
                NoRewardShow(TextUtil.Select_Mail);
            }
        }
        else
        {
            NoRewardShow(TextUtil.No_Mail);
            // The background is hidden only when there is no mail at all.
            _bg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示没有奖励之后做的调整
    /// </summary>
    public void NoRewardShow(string content)
    {
        // Puts the panel into its message-only state: details hidden, both buttons hidden, text
        // shown.
        DisplayUI(false);
        AwardButton.gameObject.SetActive(false);
        DeleteButton.gameObject.SetActive(false);
        NoReward.text = content;
    }

    void DisplayUI(bool isShow)
    {
        RightContent.gameObject.SetActive(isShow);
        AwardContent.gameObject.SetActive(isShow);
        Title.gameObject.SetActive(isShow);
        MailContent.gameObject.SetActive(isShow);
        Time.gameObject.SetActive(isShow);
        NoReward.gameObject.SetActive(!isShow);
    }

    #region 主界面刷新方法
    /// <summary>
    /// 刷新当前界面数值
    /// </summary>
    public void Refresh(Mail _mail)
    {
        DisplayUI(true);
        Title.text = _mail.Title;
        MailContent.text = _mail.Content;
        var dt = GradeRank.GetTime(_mail.Date.ToString());
        Time.text = dt.ToString("yyyy-MM-dd");
        // The claim button shows for a mail with attachments not yet claimed; otherwise the delete
        // button shows. Exactly one of the two is visible.
        ShowBtn(_mail.Reward && _mail.Status != MailStatus.Reward);
        // Old award icons are removed first; otherwise icons from earlier selections would pile
        // up.
        ToolUtils.DestroyChildren(AwardContent);
        if (_mail.Reward)
        {
            // The prefab is loaded once per refresh and copied for each award.
            var obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/KnapSmallItem");
            for (int i = 0; i < _mail.AwardList.Count; i++)
            {
                var go = GameObject.Instantiate(obj);
                go.SetActive(true);
                ToolUtils.SetParentAndReset(go.transform, AwardContent);
                go.name = _mail.AwardList[i].annexId + string.Empty;
                var script = go.GetComponent<KnapsackItem>();
                // Each copy gets its own AwardTipBase; the claimed marker is set on that
                // component.
                var scriptTip = go.AddComponent<AwardTipBase>();
                ItemModel item = new ItemModel((int)_mail.AwardList[i].annexId,(int)_mail.AwardList[i].annexNum);
                script.SetData(item);
                if (_mail.Status == MailStatus.Reward)
                {
                    go.GetComponent<AwardTipBase>().SetAlready();
                }
            }
            // With attachments, icon 04 marks claimed and 03 unclaimed; without attachments, 02
            // and 01 are chosen by the same status test.
            EmailIcon.sprite = UIPathDefines.GetSpriteByPath("Picture/Email/" + string.Format("{0}", _mail.Status == MailStatus.Reward ? "mail_icon_04" : "mail_icon_03"));
        }
        else
        {
            EmailIcon.sprite = UIPathDefines.GetSpriteByPath("Picture/Email/" + string.Format("{0}", _mail.Status == MailStatus.Reward ? "mail_icon_02" : "mail_icon_01"));
        }
    }

    void ShowBtn(bool isShow)
    {
        AwardButton.gameObject.SetActive(isShow);
        DeleteButton.gameObject.SetActive(!isShow);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void Invoke_RecieveReward()
    {        
        // Nothing is sent while no mail is selected.
        if (_maidIdReq != -1)
        {
            Singleton<ProxyEmail>.Instance.GetAnnexReqMsg(_maidIdReq);
        }
    }

    public void Invoke_DeleteReward()
    {
        if (_maidIdReq != -1)
        {
            Singleton<ProxyEmail>.Instance.DeleteEmailReqMsg(_maidIdReq);
        }
    }
    #endregion

    #region 自身消息刷新方法
    void MailSelectNotify(string id)
    {
        // The id is kept even when no mail matches; the panel is then cleared, which hides the
        // claim and delete buttons. A non-numeric id makes int.Parse throw.
        _maidIdReq = int.Parse(id);
        if (Singleton<ProxyEmail>.Instance.GetMailById(_maidIdReq) != null)
        {
            Refresh(Singleton<ProxyEmail>.Instance.GetMailById(_maidIdReq));
        }
        else
        {
            NoRewardShow(Singleton<ProxyEmail>.Instance.GetMailData().Count > 0 ? TextUtil.Select_Mail : TextUtil.No_Mail);
        }
    }

    void SyncEmail()
    {
        // Re-runs the selection for the kept id; if ProxyEmail no longer has that mail, the prompt
        // is shown instead.
        MailSelectNotify(_maidIdReq.ToString());
    }

    void DeleteEmail()
    {
        NoRewardShow(TextUtil.Select_Mail);
    }
    #endregion

    public void Close()
    {
        // 0 clears the selection that MailItem and EmailUI compare against MailId.
        PlayerPrefs.SetInt("_mailId", 0);
        _maidIdReq = -1;
    }
}
