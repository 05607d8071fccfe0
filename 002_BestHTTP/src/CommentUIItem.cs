/*
 * Renders one comment row: like icon, time, commenter name, text, like count and avatar. A row
 * with no commenter data is treated as the local player's and filled from login and user data.
 * Invoke_like blocks repeated taps while the loading object is active, then asks ProxyDynamic to
 * like the comment.
 */
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class CommentUIItem : UIItemBase<CommentInfos>
{
    public Transform HeadFrameParent;
 
    private HeadAndFrameItem _headFrame;

    public Text playername;
    public Text time;
    public Text comment;

    public Image loveicon;
    public Text lovenum;

    //loading
    public GameObject loading;

    protected override void OnLoad()
    {
        base.OnLoad();

    }

    public override void SetData(CommentInfos data)
    {
        base.SetData(data);
        _UpdateUI(data);
    }


    private void _UpdateUI(CommentInfos data)
    {

        if (loveicon != null)
        {
            // is_like is a numeric string. "0" shows chat_icon_37 and any other number shows
            // chat_icon_36.
            int num = int.Parse(data.commentdata.is_like);
            loveicon.sprite = num == 0 ? UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_37") : UIPathDefines.GetSpriteByPath("Atlas_Common", "chat_icon_36");
        }

        time.text = ToolUtils.PhpTimetransition(_data.commentdata.c_time);
        // With no commenter data the name comes from the player's login data. This runs before
        // _UpdateHeadFrame fills in comerdata, so a re-render shows the A1218 text instead.
        playername.text = data.comerdata == null ? Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_name : (data.comerdata._name);
        comment.text = data.commentdata._comment;
        _UpdateHeadFrame();
        lovenum.text = data.commentdata.like_num;
    }

    protected void _UpdateHeadFrame()
    {
        // The avatar item is created once and reused on later SetData calls.
        if(this._headFrame == null)
        {
            this._headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(HeadFrameParent.gameObject);
        }
        if (this._headFrame != null)
        {
            // Missing commenter data is filled with the local player's id, icon and frame.
            if (_data.comerdata == null)
            {
                _data.comerdata = new CommenterData();
                _data.comerdata._id = Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id;
                _data.comerdata._icon = Singleton<ProxyUser>.Instance.SyncCharMsg.icon.ToString();
                _data.comerdata._frame = Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame.ToString();
                _data.comerdata._name = LanguageConfig.Get("A1218");
            }

            // For the local player the live icon and frame from ProxyUser are used. For others the
            // stored strings are parsed, and int.Parse throws on non-numeric values.
            if (_data.comerdata._id == Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id)
            {
                _headFrame.SetData(Singleton<ProxyUser>.Instance.SyncCharMsg.icon, Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame, _data.comerdata._id);
            }
            else {
                _headFrame.SetData(int.Parse(_data.comerdata._icon), int.Parse(_data.comerdata._frame), _data.comerdata._id);
            }
        }
    }

    /// <summary>
    /// 点赞
    /// </summary>
    public void Invoke_like()
    {
        // An active loading object means a like is pending, so a tooltip is shown and nothing is
        // sent.
        if (loading != null)
        {
            if (loading.activeSelf)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1296"));
                return;
            }

            loading.SetActive(true);
        }
        Singleton<ProxyDynamic>.Instance.setcomment_num(_data.commentdata._id);
    }
}
