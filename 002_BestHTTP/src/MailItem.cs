/*
 * Row for one mail in the list. SetData hides the row for the Mail.Empty placeholder. Otherwise it
 * draws the title, an icon and state mark chosen from attachments and status, the send time, and a
 * highlight when the id matches the PlayerPrefs "_mailId" selection. Clicking an unread row sends
 * a read request and broadcasts Mail_Select_Notify, so every row and the content panel update,
 * then stores the id. Mail_State_Change_Notify refreshes the status of a mail without attachments
 * from ProxyEmail.EmailData.
 */
using UnityEngine;
using Msg = MSG;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NorlaLix;

public class MailItem : UIItemBase<Mail>, IPointerClickHandler
{
    public Text _title;
    public Image _ico;
    public Text _dateTime;
    public Image _opt;
    public Image _state;
    int _id;

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<string>(Define.Mail_Select_Notify.ToString(), Handler);
        Messenger.AddListener(Define.Mail_State_Change_Notify.ToString(), MailStateChange);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<string>(Define.Mail_Select_Notify.ToString(), Handler);
        Messenger.RemoveListener(Define.Mail_State_Change_Notify.ToString(), MailStateChange);
    }

    public override void SetData(Mail data)
    {
        base.SetData(data);
        // Reference test against the shared placeholder that EmailUI pads the list with.
        if (data == Mail.Empty)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            _title.text = _data.Title;
            if (_data.Reward)
            {
                // For mails with attachments the state mark appears only after claiming.
                _state.gameObject.SetActive(_data.Status == MailStatus.Reward);
                if (_data.Status == MailStatus.Reward)
                {
                    _ico.sprite = UIPathDefines.GetSpriteByPath("Picture/Email/mail_icon_04");
                }
                else
                {
                    _ico.sprite = UIPathDefines.GetSpriteByPath("Picture/Email/mail_icon_03");
                }
            }
            else
            {
                // For mails without attachments the state mark appears once the mail is no longer
                // unread.
                _state.gameObject.SetActive(_data.Status != MailStatus.Doing);
                if (_data.Status == MailStatus.Doing)
                {
                    _ico.sprite = UIPathDefines.GetSpriteByPath("Picture/Email/mail_icon_01");
                }
                else
                {
                    _ico.sprite = UIPathDefines.GetSpriteByPath("Picture/Email/mail_icon_02");
                }
            }
            _dateTime.text = GetTime(_data.Date.ToString()).ToString("yyyy/MM/dd HH:mm");

            if (_data.MailId == PlayerPrefs.GetInt("_mailId"))
            {
                _opt.gameObject.SetActive(true);
            }
            else
            {
                _opt.gameObject.SetActive(false);
            }
        }
    }

    public static DateTime GetTime(string timeStamp)
    {
        // Converts the 1970 epoch to local time, so the result is in the device's zone.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies seconds by 10^7, the tick count per second. Example:
        // "1600000000" becomes 16000000000000000 ticks, or 1.6 billion seconds.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    public void Handler(string id)
    {
        // Every row receives the broadcast and only the matching row stays highlighted; a
        // non-numeric id makes int.Parse throw.
        if (int.Parse(id) == _data.MailId)
        {
            _opt.gameObject.SetActive(true);
        }
        else
        {
            _opt.gameObject.SetActive(false);
        }
    }

    private void MailStateChange()
    {
        Msg.EmailData _data2 = Singleton<ProxyEmail>.Instance.EmailData;
        // Only the row whose id matches the proxy's current message changes, and only if its mail
        // has no attachments.
        if (_data.MailId == _data2.emailId && !_data.Reward)
        {
            _data.Status = (MailStatus)_data2.state;
            Set(_data);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A read request goes out only for unread mail.
        if (_data.Status == MailStatus.Doing)
        {
            Singleton<ProxyEmail>.Instance.ReadEmailReqMsg(_data.MailId);
        }
        Messenger.Broadcast(Define.Mail_Select_Notify.ToString(), _data.MailId + "");
        // Kept so the highlight and EmailUI's scroll target survive a list rebuild.
        PlayerPrefs.SetInt("_mailId", _data.MailId);
    }
}
