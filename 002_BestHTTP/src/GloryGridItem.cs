/*
 * Fills one row of a glory leaderboard from a PlayerInfo: a rank badge or number, head and frame,
 * name, level, server and honor. SetData sets the honor icon and text, then calls GetGameDatas for
 * the rest. GetGameDatas also reruns on each Rank_Sync_Date_Notify broadcast, which
 * GloryPanel.SyncData sends, so a visible row can refresh without new data. Rank lookups use the
 * rank type and glory type that GloryPanel.ReqRank last stored on ProxyLevelRank, so rows follow
 * whichever board the panel last requested.
 */
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class GloryGridItem : UIItemBase<PlayerInfo>
{
    public Image _rankImg;
    public Image _rankbg;
    public Text _ranktext;
    public Transform _hfParents;
    public Text _playername;
    public Text _playerlevel;
    public Image _playerglory;
    public Text _playerglorytext;
    public Text _severName;
    public Text GloryName;

    /// <summary>
    /// Created on the first GetGameDatas call and reused afterwards, so refreshes don't stack more
    /// head items under _hfParents.
    /// </summary>
    private HeadAndFrameItem _myHeadAndFrameItem;
    private DBPlayerData bPlayerData;
    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(Define.Rank_Sync_Date_Notify.ToString(), GetGameDatas);
    }

    /// <summary>
    /// Removes the same handler that AddListener registered, so a released row stops reacting to
    /// sync broadcasts.
    /// </summary>
    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(Define.Rank_Sync_Date_Notify.ToString(), GetGameDatas);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // Cached once per load and compared by player_id with each row's id to highlight the local
        // player's own row.
        bPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
    }
    public override void SetData(PlayerInfo data)
    {
        base.SetData(data);
        Debug.LogError("_data.h_type: " + _data.h_type);
        // h_type is parsed into GolryType by name or by number, and a string that matches neither
        // throws. The same field is later given to int.Parse, so it is expected to be numeric
        // text.
        _playerglory.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + SpritePath((GolryType)Enum.Parse(typeof(GolryType), _data.h_type)));
        // Only the local player's own honor is wrapped in a color tag; other rows show the raw
        // text.
        if (bPlayerData.player_id == _data.id) {
            _playerglorytext.text ="<color='#14B9E6FF'>"+_data.honor+ "</color>";
        }else {
            _playerglorytext.text = _data.honor;
        }
      
        GetGameDatas();
    }

    void GetGameDatas()
    {
        // Guards the broadcast path, since the notify can arrive before SetData has supplied a
        // row.
        if (_data == null)
        {
            return;
        }
        // The board key is the product of the stored glory type and rank type, the same key
        // GloryPanel.ReqRank builds. The glory type argument, though, comes from this row's own
        // h_type.
        int rank= Singleton<ProxyLevelRank>.Instance.GetRank(int.Parse(_data.id), (int)Singleton<ProxyLevelRank>.Instance.gameGolryType * (int)Singleton<ProxyLevelRank>.Instance.gameRankType, (GolryType)Enum.Parse(typeof(GolryType),_data.h_type),true);
        // Any rank of 3 or less, including 0 or below, shows an image. The sprite suffix is
        // rank+1, so rank 2 loads icon_c(2)_03.
        if (rank <= 3)
        {
            _rankbg.gameObject.SetActive(false);
            _ranktext.gameObject.SetActive(false);
            _rankImg.gameObject.SetActive(true);
            _rankImg.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c(2)_0{0}",rank+1));
        }
        else
        {
            _rankbg.gameObject.SetActive(true);
            _rankImg.gameObject.SetActive(false);
            _ranktext.gameObject.SetActive(true);
            _ranktext.text = rank + string.Empty;
        }
        ///头像框
        if (_myHeadAndFrameItem == null)
        {
            _myHeadAndFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(_hfParents.gameObject, string.Empty);
            _myHeadAndFrameItem.transform.localScale = Vector3.one * 0.6f;
        }
        if (_myHeadAndFrameItem != null)
        {
            // icon and head_frame must be integer text or int.Parse throws.
            _myHeadAndFrameItem.SetData(int.Parse(_data.icon), int.Parse(_data.head_frame), _data.id);
        }
        //玩家昵称
        
        if (bPlayerData.player_id == _data.id)
        {
            _playername.text = "<color='#14B9E6FF'>" + _data.player_name + "</color>";
        }
        else
        {
            _playername.text = _data.player_name;
        }
        //玩家等级
        _playerlevel.text = "Lv."+_data.level;
        List<Server> msg = Singleton<ProxyLogin>.Instance.ServerListMsg.server_list;
        // The first server whose id matches wins; with no match, the label keeps whatever text it
        // held before.
        for (int i = 0; i < msg.Count; i++)
        {
            if (msg[i].server_id == _data.server_id)
            {
                _severName.text = msg[i].name;
                break;
            }
        }
        // The server name is shown only outside GameType mode.
        if (Singleton<ProxyLevelRank>.Instance.gameRankType== GameRankType.GameType)
        {
            _severName.gameObject.SetActive(false);
        }else
        {
            _severName.gameObject.SetActive(true);
        }
        // honor and h_type must both be integer text here.
        GloryName.text = ToolUtils.GetGloryName(int.Parse(_data.honor), int.Parse(_data.h_type));
    }

    /// <summary>
    /// Maps a glory type to a sprite name under Picture/BattleRecord/. Unlisted types, such as
    /// AllColor, fall back to the Red icon.
    /// </summary>
    private string SpritePath(GolryType golryType)
    {
        string spritePath = string.Empty;
        switch (golryType)
        {
            case GolryType.Red:
                spritePath = "matching_icon_10";
                break;
            case GolryType.White:
                spritePath = "matching_icon_01";
                break;
            case GolryType.Green:
                spritePath = "matching_icon_04";
                break;
            case GolryType.Blue:
                spritePath = "matching_icon_03";
                break;
            case GolryType.Black:
                spritePath = "matching_icon_09";
                break;
            case GolryType.MixtureColor:
                spritePath = "matching_icon_08";
                break;
            default:
                spritePath = "matching_icon_10";
                break;
        }
        return spritePath;

    }
    /// <summary>
    /// Opens the friend info view for this row's player with the Rank social state; does nothing
    /// for an empty row.
    /// </summary>
    public void Invoke_OnPointerClick()
    {
        if (_data != null)
        {
            FriendInfoUI.Instance.Show(int.Parse(_data.id), false, (int)SocialFriendsState.Rank);
        }
    }

}
