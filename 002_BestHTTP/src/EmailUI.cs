/*
 * Drives the mail window. It pulls the mail list from the ProxyEmail singleton and pads a short,
 * non-empty list with the shared Mail.Empty placeholder so there are five rows. It hands that list
 * to the scroll view and lets MailContentPanel show the selected mail. Two Messenger events
 * rebuild the list: a mail sync and a delete. On a sync it also scrolls to the mail whose id is
 * stored under the PlayerPrefs key "_mailId", which MailItem writes on click. ShowDisplay relies
 * on the panel position that OnLoad records.
 */
using UnityEngine;
using UnityEngine.UI;
using Msg = MSG;
using System.Collections.Generic;
using System;


public class EmailUI : BaseUI
{
    public MailContentPanel MailContent;
    public DynamicInfinityScrollView MailSV;
    public Button getAllReward;
    public Button delAllReward;
    /// <summary>
    /// The list returned by GetMailData; UpdateUI appends placeholders to this same list object.
    /// </summary>
    List<Mail> mails;
    /// <summary>
    /// Row count, never less than five.
    /// </summary>
    int iMax;
    /// <summary>
    /// Home position of the content panel, recorded in OnLoad and restored by ShowDisplay.
    /// </summary>
    Vector2 MailContentVec;
    public override void AddListener()
    {
        base.AddListener();
        MailContent.AddListener();
        Messenger.AddListener(MSG_UI.ON_SYNC_EMAIL.ToString(), OnSyncEmail);
        Messenger.AddListener(MSG_EMAIL.MSG_DELETE_EMAIL.ToString(), UpdateUI);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        MailContent.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.ON_SYNC_EMAIL.ToString(), OnSyncEmail);
        Messenger.RemoveListener(MSG_EMAIL.MSG_DELETE_EMAIL.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
        MailContent.gameObject.SetActive(true);
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        MailContentVec = MailContent.GetComponent<RectTransform>().anchoredPosition;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        mails = Singleton<ProxyEmail>.Instance.GetMailData();
        // Examples: 3 mails gives iMax 5 and two Mail.Empty entries appended; 7 mails gives iMax 7
        // and no padding; 0 mails gives iMax 5 but nTemp 0, so the list stays empty.
        iMax = mails.Count >= 5 ? mails.Count : 5;
        int nTemp = mails.Count;
        if (iMax == 5 && nTemp != 0)
        {
            for (int i = 0; i < (iMax - nTemp); i++)
            {
                mails.Add(Mail.Empty);
            }
        }
        MailSV.SetDataProvider(mails);
        // Padding only happens for a non-empty list, so this is false only when there is no mail
        // at all.
        ShowDisplay(mails.Count > 0);
        MailContent.Init();
    }

    void ShowDisplay(bool isShow)
    {
        getAllReward.gameObject.SetActive(isShow);
        delAllReward.gameObject.SetActive(isShow);
        // With no mail the content panel sits 200 units left of its recorded spot.
        MailContent.GetComponent<RectTransform>().anchoredPosition = isShow ? MailContentVec : new Vector2(MailContentVec.x - 200, MailContentVec.y);
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        MailContent.Close();
        MailSV.ResetUI();
    }

    public void Invoke_AllRecieve()
    {
        if (Singleton<ProxyEmail>.Instance.IsCanAward())
        {
            // The claim-all request is sent only when the proxy reports something to claim.
            Singleton<ProxyEmail>.Instance.MSG_EMAIL_RECEIVE_ALL_REQ();
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NoMail_Recieve);
        }
    }

    public void Invoke_AllDelete()
    {
        if (Singleton<ProxyEmail>.Instance.IsCanDelMail())
        {
            // The delete-all request is sent only from the OK callback of the confirmation.
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.DelectAllEmails, TextUtil.OK, TextUtil.Cancel, () =>
            {
                Singleton<ProxyEmail>.Instance.MSG_EMAIL_DEL_ALL_REQ();
            }, null);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NoMail_Delete);
        }
        // Runs at once, before the player answers the confirmation or any server reply arrives.
        MailContent.Init();
    }

    void OnSyncEmail()
    {
        MailSV.ResetUI();
        UpdateUI();
        // Looks up the mail last clicked, whose id MailItem saved in PlayerPrefs.
        Mail _mail = mails.Find(model => model.MailId == PlayerPrefs.GetInt("_mailId"));
        int nTemp = 0;
        // No scrolling when the list is padded to five or less, or when the saved mail is gone.
        if (mails.Count < 5 || _mail == null)
        {
            return;
        }
        for (int i = 0; i < mails.Count; i++)
        {
            // Placeholders are recognised by reference and skipped.
            if (mails[i] == Mail.Empty)
            {
                continue;
            }
            if (mails[i].MailId == _mail.MailId)
            {
                nTemp = i;
                break;
            }
        }
        // nTemp is the list index of the saved mail, and 0 if the loop found no match.
        MailSV.LocateRenderItemAtIndex(nTemp);
    }
}
