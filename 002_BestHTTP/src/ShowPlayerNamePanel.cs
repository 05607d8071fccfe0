/*
 * Shows one player's name tag while the born-UI messages play. Init hides both tags and caches the
 * player sides from the start-battle notice. The MSG_UI_PLAY_BORN_UI listener shows either the
 * local player's tag or the opponent's, depending on the id received, and MSG_UI_PLAY_BORN_UI_OVER
 * hides both. AddListener and ReleaseListener add and remove the two listeners in pairs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NorlaLix;
using MSG;
using static Define;

public class ShowPlayerNamePanel : UISinglePanel
{
    public PlayerNameItem _myTrans;
    public PlayerNameItem _otherTrans;
    private List<PlayerVSData> _playerList;
    public override void Init()
    {
        base.Init();
        Show(false);
        // Cached once at Init; later name lookups search this list.
        _playerList = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides;
    }
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<uint>(MSG_UI.MSG_UI_PLAY_BORN_UI.ToString(), OnPlayBornUI);
        Messenger.AddListener(MSG_UI.MSG_UI_PLAY_BORN_UI_OVER.ToString(), OnPlayBornUIOver);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_PLAY_BORN_UI.ToString(), OnPlayBornUI);
        Messenger.RemoveListener(MSG_UI.MSG_UI_PLAY_BORN_UI_OVER.ToString(), OnPlayBornUIOver);
    }

    /// <summary>
    /// 显示我自己信息
    /// </summary>
    public void ShowMySelfData()
    {
        _myTrans.gameObject.SetActive(true);
        _otherTrans.gameObject.SetActive(false);
        // Finds the side whose id matches the local player; Find yields the default value if none
        // does.
        _myTrans.SetData(_playerList.Find(player => player.player_id ==
            Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id));
    }
    /// <summary>
    /// 显示对方名字
    /// </summary>
    public void ShowOtherPlayerData()
    {
        _myTrans.gameObject.SetActive(false);
        _otherTrans.gameObject.SetActive(true);
        // The first side whose id differs from the local player's is taken as the opponent.
        _otherTrans.SetData(_playerList.Find(player => player.player_id !=
            Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id));
    }
    public void Show(bool isShow)
    {
        _myTrans.gameObject.SetActive(isShow);
        _otherTrans.gameObject.SetActive(isShow);
    }
    #region 消息处理
    /// <summary>
    /// Any id other than the local player's shows the opponent's tag.
    /// </summary>
    public void OnPlayBornUI(uint playerId)
    {
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            ShowMySelfData();
        }
        else
        {
            ShowOtherPlayerData();
        }
    }
    public void OnPlayBornUIOver()
    {
        _myTrans.gameObject.SetActive(false);
        _otherTrans.gameObject.SetActive(false);
    }
    #endregion
}
