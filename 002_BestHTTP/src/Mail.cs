/*
 * Client-side model of one mail, built from a server EmailData message. Init maps the numeric
 * state to MailStatus and keeps the send time. It takes title and body from the message, or from
 * SystemMailConfig and the language table for system mails. It also gathers item and money
 * attachments into one award list. CompareTo sorts by status, higher enum value first, then newest
 * first. The shared Mail.Empty instance, built from a blank EmailData, serves the UI as a padding
 * placeholder and is recognised by reference.
 */
using System;
using System.Collections.Generic;
using Msg = MSG;

public class Mail : IComparable<Mail>
{
    /// <summary>
    /// Writable through Status; MailItem changes it when a state-change notice arrives.
    /// </summary>
    private MailStatus _status;
    private string _title;
    private string _content;
    private bool _reward;
    /// <summary>
    /// Send time; MailItem.GetTime reads it as whole seconds since 1970.
    /// </summary>
    private int _date;
    private List<Msg.AnnexData> _awardList;
    /// <summary>
    /// The constructor always calls Init, which overwrites this.
    /// </summary>
    private int mailId = -1;

    private int _rankMax = -1;

    /// <summary>
    /// One shared instance; list code compares entries against it by reference.
    /// </summary>
    public static Mail Empty = new Mail(new Msg.EmailData());

    public Mail(Msg.EmailData mailData)
    {
        Init(mailData);
    }

    public int MailId { get { return mailId; } }

    public MailStatus Status
    {
        get
        {
            return _status;
        }

        set
        {
            _status = value;
        }
    }

    public Msg.EmailData EmailData
    {
        get;

        private set;
    }

    public string Title
    {
        get
        {
            return _title;
        }
    }

    public string Content
    {
        get
        {
            return _content;
        }
    }

    public bool Reward
    {
        get
        {
            return _reward;
        }
    }

    public int Date
    {
        get
        {
            return _date;
        }
    }

    public List<Msg.AnnexData> AwardList
    {
        get
        {
            return _awardList;
        }
    }

    /// <summary>
    /// 根据数据刷新内存
    /// </summary>
    /// <param name="mailData">负载的消息体</param>
    public void Init(Msg.EmailData mailData)
    {
        _awardList = new List<Msg.AnnexData>();

        // State 1 maps to Reward, 2 to Read, and any other value, including 0, to Doing.
        if (mailData.state == 1)
        {
            _status = MailStatus.Reward;
        }
        else if (mailData.state == 2)
        {
            _status = MailStatus.Read;
        }
        else
        {
            _status = MailStatus.Doing;
        }

        _date = (int)mailData.sendTime;

        // A match in SystemMailConfig means the text comes from the language table, not from the
        // message.
        SystemMailConfig.systemmail _sysmail = SystemMailConfig.FindsystemmailById((int)mailData.system_id);
        if (_sysmail != null)
        {
            SetSystemLanguage(mailData);
        }
        else
        {
            _title = mailData.title;
            _content = mailData.content;
        }

        // True when either attachment list has at least one entry.
        _reward = mailData.accessory_item.Count + mailData.accessory_money.Count > 0 ? true : false;
        mailId = (int)mailData.emailId;
        if (_reward)
        {
            if (mailData.accessory_item != null && mailData.accessory_item.Count > 0)
            {
                foreach (var item in mailData.accessory_item)
                {
                    _awardList.Add(item);
                }
            }

            if (mailData.accessory_money != null && mailData.accessory_money.Count > 0)
            {
                foreach (var item in mailData.accessory_money)
                {
                    _awardList.Add(item);
                }
            }
        }
    }

    public List<Msg.AnnexData> GetAwardItems()
    {
        return _awardList;
    }

    public int CompareTo(Mail other)
    {
        // The status comparison is negated so higher values come first. Ties compare other.Date to
        // this date, so the later mail comes first. Example: dates 200 and 100 give
        // 100.CompareTo(200) = -1, placing the 200 mail before the other.
        int type = -((int)Status).CompareTo((int)other.Status);
        if (type == 0)
        {
            var oid = Date;
            type = other.Date.CompareTo(oid);
        }
        return type;
    }

    /// <summary>
    /// Sets the title from the system mail's language key, then builds the body from the template
    /// and the message content. If the content contains a backtick, it is split on '~' into ids,
    /// and iParameter split on '-' picks each id's table through GetTableType. With iParameter
    /// "2-3", the first id is named from CardConfig and the second from ActivityConfig.
    /// </summary>
    void SetSystemLanguage(Msg.EmailData _mailData)
    {
        SystemMailConfig.systemmail _sysmail = SystemMailConfig.FindsystemmailById((int)_mailData.system_id);
        if (_sysmail != null)
        {
            _title = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SystemMailConfig, _sysmail.id));
            if (!string.IsNullOrEmpty(_mailData.content))
            {
                if (_mailData.content.Contains("`"))
                {
                    var curSectionIdArry = _mailData.content.Split('~');
                    var paraName = _sysmail.iParameter.Split('-');
                    var nameTalbe = new string[curSectionIdArry.Length];

                    var content = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SystemMailConfig, (int)_mailData.system_id, true));
                    if (curSectionIdArry.Length > 1)
                    {
                        // int.Parse throws if a part is not numeric, and indexing paraName throws
                        // if it has fewer parts than the content.
                        for (int i = 0; i < curSectionIdArry.Length; i++)
                        {
                            nameTalbe[i] = LanguageConfig.Get(TextUtil.GetNameByItemId(GetTableType(int.Parse(paraName[i])), int.Parse(curSectionIdArry[i])));
                        }
                        // The format arguments are the looked-up names, and at most the first four are
                        // used.
                        if (curSectionIdArry.Length > 3)
                        {
                            _content = string.Format(content, nameTalbe[0], nameTalbe[1], nameTalbe[2], nameTalbe[3]);
                        }
                        else if (curSectionIdArry.Length > 2)
                        {
                            _content = string.Format(content, nameTalbe[0], nameTalbe[1], nameTalbe[2]);
                        }
                        else if (nameTalbe.Length > 1)
                        {
                            _content = string.Format(content, nameTalbe[0], nameTalbe[1]);
                        }
                        else
                        {
                            RENMERIODebuger.LogError("超出数组长度: " + nameTalbe.Length);
                        }
                    }
                    else
                    {
                        // With a single part _content is left as it was.
                        RENMERIODebuger.LogError("超出数组长度：" + curSectionIdArry.Length);
                    }


                }
                else
                {
                    if (_sysmail != null)
                    {
                        var content = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SystemMailConfig, _sysmail.id, true));
                        // With no backtick, one name is formatted in only when both iParameter and
                        // content are all digits; otherwise _content is not set here.
                        if (MailUtil.IsNumber(_sysmail.iParameter) && MailUtil.IsNumber(_mailData.content))
                        {
                            var curType = LanguageConfig.Get(TextUtil.GetNameByItemId(GetTableType(int.Parse(_sysmail.iParameter)), int.Parse(_mailData.content)));
                            _content = string.Format(content, curType);
                        }
                    }
                }
            }
            else
            {
                if (_sysmail != null)
                {
                    // With empty content the template text itself becomes the body.
                    _content = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SystemMailConfig, _sysmail.id, true));
                }
            }
        }
        else
        {
            RENMERIODebuger.LogError("找不到当前的系统邮件,Id: " + _mailData.system_id);
        }
    }

    /// <summary>
    /// Maps a parameter code to a config table: 3 to ActivityConfig, 2 to CardConfig, anything else
    /// to None.
    /// </summary>
    TableType GetTableType(int mailType)
    {
        if (mailType == 3)
        {
            return TableType.ActivityConfig;
        }
        else if (mailType == 2)
        {
            return TableType.CardConfig;
        }
        return TableType.None;
    }
}
