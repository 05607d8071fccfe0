/*
 * Fills two labels with player names from ProxyBattle's BattleUIDatas: the local player on the
 * left and the opponent on the right.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleVsNamePanel : UISinglePanel
{

    public Text LeftNameTxt;

    public Text RightNameTxt;

    private uint _oppoPlayerId;

    public override void Init()
    {
        base.Init();
        // The opponent id is cached here, so UpdateUI uses the id read at the last Init.
        _oppoPlayerId = Singleton<ProxyRoom>.Instance.OppoPlayerId;
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        LeftNameTxt.text = Singleton<ProxyBattle>.Instance.BattleUIDatas[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].PlayerName.ToString();
        RightNameTxt.text = Singleton<ProxyBattle>.Instance.BattleUIDatas[_oppoPlayerId].PlayerName.ToString();
    }
}
