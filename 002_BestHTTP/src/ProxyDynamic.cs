using System;
using System.Collections.Generic;
using BestHTTP;
using LitJson;

/// <summary>
/// 潮流话题（动态）代理类: the social feed. Every call is a php request under the game_dynamic
/// address that InitUrl takes from the enter-game reply; replies carry return_code (0 is success).
/// </summary>
public class ProxyDynamic : Singleton<ProxyDynamic>, IProxy
{
    private string _url = string.Empty;

    /// <summary>
    /// Feed rows loaded so far for the current tab; pages are appended until Cleardynamiclist.
    /// </summary>
    private List<DynamicInfos> _dynamiclist = new List<DynamicInfos>();

    /// <summary>
    /// Only the last page of comments fetched; CommentUI appends it to its own list.
    /// </summary>
    private List<CommentInfos> _commentlist = new List<CommentInfos>();

    /// <summary>
    /// Ids of the player's own posts that have unread comments.
    /// </summary>
    private List<int> _redpointlist = new List<int>();

    private DateTime _lastSendTime = DateTime.MinValue;

    public List<int> getredpointlist
    {
        get { return _redpointlist; }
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
        Messenger.AddListener<Achievement>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_DYNAMIC.ToString(), OnAchievementDynamic);
    }

    public void ReleaseListener()
    {
        Messenger.RemoveListener<Achievement>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_DYNAMIC.ToString(), OnAchievementDynamic);
    }

    public void InitUrl()
    {
        _url = GameConfigInfo.Instance.DynmaticWebIp();
    }

    private HTTPRequest _Request(string php, OnRequestFinishedDelegate callback)
    {
        HTTPRequest request = new HTTPRequest(new Uri(_url + php), HTTPMethods.Post, callback);
        request.AddField("player_id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        return request;
    }

    /// <summary>
    /// Null for no reply or a non-zero return_code; post-related failures make the feed reload.
    /// </summary>
    private JsonData _Result(HTTPResponse response, bool resetFeed = false)
    {
        int code = -1;
        JsonData data = null;
        if (response != null && !string.IsNullOrEmpty(response.DataAsText))
        {
            data = JsonMapper.ToObject(ToolUtils.UnicodeToString(response.DataAsText));
            code = (int)data["return_code"];
        }
        if (code == 0)
        {
            return data;
        }
        string tip = TextUtil.dynamicTipsCode(code);
        if (!string.IsNullOrEmpty(tip))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, tip);
        }
        if (resetFeed)
        {
            Messenger.Broadcast(MSG_UI.MSG_UI_ERRORMSG.ToString());
        }
        return null;
    }

    #region 发布
    /// <summary>
    /// Posts a feed entry. isSelf marks a post the player wrote: those are limited to one a minute,
    /// and a success jumps the feed to the player's own posts. Automatic posts pass false.
    /// </summary>
    public void httpdynamicSend(string dynamicStr, int type, string link = "", bool isSelf = false)
    {
        if (string.IsNullOrEmpty(_url))
        {
            return;
        }
        if (isSelf)
        {
            if ((DateTime.Now - _lastSendTime).TotalSeconds < 60)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.MinUpdateDynamic);
                return;
            }
            _lastSendTime = DateTime.Now;
        }
        HTTPRequest request = _Request("publish_dynamic.php", isSelf ? new OnRequestFinishedDelegate(_httpSelfSendback) : _httpSendback);
        request.AddField("d_content", ToolUtils.FilterWord(dynamicStr));
        request.AddField("d_type", type.ToString());
        request.AddField("link", link ?? string.Empty);
        request.Send();
    }

    private void _httpSendback(HTTPRequest originalRequest, HTTPResponse response)
    {
        _Result(response);
    }

    private void _httpSelfSendback(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (_Result(response) != null)
        {
            Messenger.Broadcast(MSG_UI.MSG_UI_RELEASE_DYNAMIC_ITEM.ToString());
        }
    }

    private void OnAchievementDynamic(Achievement achievement)
    {
        string name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CupConfig, achievement.Config.id));
        httpdynamicSend(string.Format(TextUtil.AchievementDynamic, name), 5);
    }
    #endregion

    #region 列表
    /// <summary>
    /// Loads the next page of a feed tab after lastId (empty for the first page) and appends it.
    /// </summary>
    public void GetDynamicList(DynamicType type, string lastId, Callback callback)
    {
        if (string.IsNullOrEmpty(_url))
        {
            return;
        }
        HTTPRequest request = _Request("dynamic_list.php", delegate (HTTPRequest req, HTTPResponse response)
        {
            JsonData data = _Result(response);
            if (data == null)
            {
                return;
            }
            for (int i = 0; i < data["dynamic_list"].Count; i++)
            {
                _dynamiclist.Add(JsonMapper.ToObject<DynamicInfos>(data["dynamic_list"][i].ToJson()));
            }
            if (callback != null)
            {
                callback();
            }
        });
        request.AddField("type", type.ToString());
        request.AddField("last_id", lastId ?? string.Empty);
        request.Send();
    }

    public List<DynamicInfos> GetDynamiclist()
    {
        return _dynamiclist;
    }

    public void Cleardynamiclist()
    {
        _dynamiclist.Clear();
    }

    private int _FindDynamic(string dynamicId)
    {
        return _dynamiclist.FindIndex(d => d.dynamicdata.id == dynamicId);
    }

    /// <summary>
    /// 点赞 (toggles the like); the row and the comment window refresh from the new counts.
    /// </summary>
    public void setlike_num(string dynamicId)
    {
        HTTPRequest request = _Request("like_dynamic.php", delegate (HTTPRequest req, HTTPResponse response)
        {
            JsonData data = _Result(response, true);
            if (data == null)
            {
                return;
            }
            int index = _FindDynamic(dynamicId);
            DynamicInfos infos = index >= 0 ? _dynamiclist[index] : null;
            if (infos != null)
            {
                infos.dynamicdata.like_num = (string)data["like_num"];
                infos.dynamicdata.is_like = (string)data["is_like"];
            }
            Messenger.Broadcast<DynamicInfos, int>(MSG_UI.MSG_UI_SET_DYNAMIC_LIKENUM.ToString(), infos, index);
        });
        request.AddField("dynamic_id", dynamicId);
        request.Send();
    }

    public void deleteDynamic(string dynamicId)
    {
        HTTPRequest request = _Request("delete_dynamic.php", delegate (HTTPRequest req, HTTPResponse response)
        {
            if (_Result(response, true) == null)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.DeleteFail);
                return;
            }
            int index = _FindDynamic(dynamicId);
            if (index >= 0)
            {
                _dynamiclist.RemoveAt(index);
            }
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.DeleteSuccess);
            Messenger.Broadcast(MSG_UI.MSG_UI_DELETE_DYNAMIC_ITEM.ToString());
        });
        request.AddField("dynamic_id", dynamicId);
        request.Send();
    }

    /// <summary>
    /// Card ids of the cards whose str_id is listed (the share link carries str_ids).
    /// </summary>
    public List<int> findCardDateByStrID(List<int> strIds)
    {
        return ToolUtils.FindCardDateByStrID(strIds);
    }
    #endregion

    #region 评论
    /// <summary>
    /// Fetches the page of comments after lastCommentId (empty for the first page); the store then
    /// holds only that page.
    /// </summary>
    public void GetDynamicComment(Callback callback, string dynamicId, string lastCommentId)
    {
        HTTPRequest request = _Request("dynamic_comment_list.php", delegate (HTTPRequest req, HTTPResponse response)
        {
            JsonData data = _Result(response, true);
            if (data == null)
            {
                return;
            }
            _commentlist = new List<CommentInfos>();
            for (int i = 0; i < data["comment_list"].Count; i++)
            {
                _commentlist.Add(JsonMapper.ToObject<CommentInfos>(data["comment_list"][i].ToJson()));
            }
            if (callback != null)
            {
                callback();
            }
        });
        request.AddField("dynamic_id", dynamicId);
        request.AddField("last_id", lastCommentId ?? string.Empty);
        request.Send();
    }

    public List<CommentInfos> GetCommentInfolist()
    {
        return _commentlist;
    }

    public void ClearCommentDate()
    {
        _commentlist.Clear();
    }

    public void CommentDynamic(string dynamicId, string comment, string lastCommentId)
    {
        HTTPRequest request = _Request("comment_dynamic.php", delegate (HTTPRequest req, HTTPResponse response)
        {
            JsonData data = _Result(response, true);
            if (data == null)
            {
                return;
            }
            CommentData commentData = JsonMapper.ToObject<CommentData>(data["commentdata"].ToJson());
            int commentNum = int.Parse((string)data["comment_num"]);
            int index = _FindDynamic(dynamicId);
            if (index >= 0)
            {
                _dynamiclist[index].dynamicdata.comment_num = commentNum.ToString();
            }
            Messenger.Broadcast<DynamicInfos, int>(MSG_UI.MSG_UI_SET_DYNAMIC_LIKENUM.ToString(), index >= 0 ? _dynamiclist[index] : null, index);
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccesCommont);
            Messenger.Broadcast<CommentData, int>(MSG_UI.MSG_UI_COMMENT_COMMENT_ITEM.ToString(), commentData, commentNum);
        });
        request.AddField("dynamic_id", dynamicId);
        request.AddField("comment", ToolUtils.FilterWord(comment));
        request.AddField("last_id", lastCommentId ?? string.Empty);
        request.Send();
    }

    /// <summary>
    /// 评论点赞; the index sent with the refresh counts comments only, as in CommentUI.
    /// </summary>
    public void setcomment_num(string commentId)
    {
        HTTPRequest request = _Request("like_comment.php", delegate (HTTPRequest req, HTTPResponse response)
        {
            JsonData data = _Result(response, true);
            if (data == null)
            {
                return;
            }
            int index = _commentlist.FindIndex(c => c.commentdata._id == commentId);
            if (index >= 0)
            {
                _commentlist[index].commentdata.like_num = (string)data["like_num"];
                _commentlist[index].commentdata.is_like = (string)data["is_like"];
            }
            Messenger.Broadcast<int>(MSG_UI.MSG_UI_COMMENT_LIKE_ITEM.ToString(), index);
        });
        request.AddField("comment_id", commentId);
        request.Send();
    }
    #endregion

    #region 小红点
    /// <summary>
    /// Asks which of the player's posts got comments since they were last read.
    /// </summary>
    public void firstloginRedlist()
    {
        if (string.IsNullOrEmpty(_url))
        {
            return;
        }
        HTTPRequest request = _Request("dynamic_red_list.php", delegate (HTTPRequest req, HTTPResponse response)
        {
            JsonData data = _Result(response);
            if (data == null)
            {
                return;
            }
            for (int i = 0; i < data["red_list"].Count; i++)
            {
                int dynamicId = (int)data["red_list"][i];
                if (!_redpointlist.Contains(dynamicId))
                {
                    _redpointlist.Add(dynamicId);
                }
                Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.DynamicComment, dynamicId);
                Messenger.Broadcast<int>(MSG_UI.MSG_UI_RED_COMMENT_HUD.ToString(), dynamicId);
            }
        });
        request.Send();
    }

    /// <summary>
    /// Marks a post's comments as read, here and on the server; the feed's tip recounts (with 0, no
    /// post's id, since a row named by the broadcast shows its comments unread).
    /// </summary>
    public void UnHandleRedPoint(int dynamicId)
    {
        if (!_redpointlist.Remove(dynamicId))
        {
            return;
        }
        Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo(dynamicId);
        Messenger.Broadcast<int>(MSG_UI.MSG_UI_RED_COMMENT_HUD.ToString(), 0);
        HTTPRequest request = _Request("read_dynamic_red.php", _httpSendback);
        request.AddField("dynamic_id", dynamicId.ToString());
        request.Send();
    }
    #endregion

    public void ClearAll()
    {
        _dynamiclist.Clear();
        _commentlist.Clear();
        _redpointlist.Clear();
        _lastSendTime = DateTime.MinValue;
    }
}

/// <summary>
/// One feed row as the dynamic php sends it: the post and its author.
/// </summary>
public class DynamicInfos
{
    public DynamicData dynamicdata;
    public CommenterData comerdata;
}

public class DynamicData
{
    public string id;
    public string player_id;
    /// <summary>
    /// ShareCardsUI.DynamicType as a number: 1 deck, 2 shop, 3 replay, 5 or 6 text.
    /// </summary>
    public string d_type;
    public string d_content;
    /// <summary>
    /// "~"-separated share data, read by DynamicattentionItem per d_type.
    /// </summary>
    public string link;
    public string like_num;
    public string comment_num;
    /// <summary>
    /// "0" not liked by the player, otherwise liked.
    /// </summary>
    public string is_like;
    public string publish_time;
}

public class CommentInfos
{
    public CommentData commentdata;
    public CommenterData comerdata;
}

public class CommentData
{
    public string _id;
    public string player_id;
    public string _comment;
    public string like_num;
    public string is_like;
    public string c_time;
}

public class CommenterData
{
    public string _id;
    public string _icon;
    public string _frame;
    public string _name;
}
