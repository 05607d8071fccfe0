/*
 * Shows the reason a battle ended, but only when the local player wins. The label root is hidden
 * on Init, and a NOTIFY_BATTLE_END message drives the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleWinTypePanel : UISinglePanel
{

    public Transform Root;

    public Text WinTypeTxt;

    private MSG.NotifyBattleEndMsg _notifyBattleEndMsg;

    private MSG.msg_BattleEndRes msg_BattleEndRes;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<MSG.NotifyBattleEndMsg>(MSG_BATTLE_END.NOTIFY_BATTLE_END.ToString(), BattleEnd);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<MSG.NotifyBattleEndMsg>(MSG_BATTLE_END.NOTIFY_BATTLE_END.ToString(), BattleEnd);
    }

    public override void Init()
    {
        base.Init();
        Root.gameObject.SetActive(false);
    }

    public void SetData(MSG.NotifyBattleEndMsg _battleEndMsg)
    {
        // end_type 1 shows the surrender text and 2 the offline text; any other value hides the
        // root and leaves the text as it was.
        bool show = _battleEndMsg.end_type == 1 || _battleEndMsg.end_type == 2;
        Root.gameObject.SetActive(show);
        if (_battleEndMsg.end_type == 1)
        {
            WinTypeTxt.text = TextUtil.BattleTypeSurrender;
        }
        else if (_battleEndMsg.end_type == 2)
        {
            WinTypeTxt.text = TextUtil.BattleTypeOffLine;
        }
    }

    /// <summary>
    /// A win means a non-null message whose win_id equals the local player's camp_id; both a null
    /// message and a loss take the else branch and log the error.
    /// </summary>
    private void BattleEnd(MSG.NotifyBattleEndMsg battleEndMsg)
    {
        _notifyBattleEndMsg = battleEndMsg;       
        bool win = _notifyBattleEndMsg == null ? false : Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == _notifyBattleEndMsg.win_id;
        if (win)
        {
            SetData(_notifyBattleEndMsg);
        }
        else
        {
            Debug.LogError("_notifyBattleEndMsg 为空！");
        }
    }

}
