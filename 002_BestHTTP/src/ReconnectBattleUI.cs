/*
 * Opening the window starts reconnecting to the battle server at once. Init resets the timing and
 * request state and calls Invoke_ReconnectBattle, which connects to the address from ProxyRoom's
 * last start-battle notification. While the window is open, an end-of-battle reward message shows
 * a tooltip.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
public class ReconnectBattleUI : BaseUI
{
    private float _timing;
    private bool _reqing;

    #region PublicFunc
    public ReconnectBattleUI()
    { }
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.ON_END_BATTLE_REWARD.ToString(), OnEndBattleReward);
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_UI.ON_END_BATTLE_REWARD.ToString(), OnEndBattleReward);
    }
    public override void Init()
    {
        base.Init();
        _timing = 0;
        _reqing = false;
        Invoke_ReconnectBattle();
    }

    /// <summary>
    /// 界面加载时调用
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();

    }
    /// <summary>
    /// 更新界面
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();

    }
    #endregion

    public void Invoke_ReconnectBattle()
    {
        _reqing = true;
        // Uses the ip and port from NotifyStartBattleMsg, and ProxyRoom.ConnectBattleServerSuccess
        // runs when the connection succeeds.
        Singleton<GameSocketManager>.Instance.StartSocketConnect(GameSocketType.BattleServer, 
            Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.ip, Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.port, Singleton<ProxyRoom>.Instance.ConnectBattleServerSuccess);
 		// The reconnect flag is cleared as soon as the connection starts, not when it succeeds.
 		Singleton<ProxyUser>.Instance.NeedReconnectBattle = false;   
    }

    void OnEndBattleReward()
    {
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.OnBattleEndReward);
    }
}
