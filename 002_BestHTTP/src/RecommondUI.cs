/*
 * Reads another player's numeric id and sends it to the game server as a MSG_PROMOTION_REQ,
 * closing only after a send.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RecommondUI : BaseUI
{
    public InputField InputName;


    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        InputName.text = TextUtil.RecommondInputText;

    }

    public void Invoke_ReqName()
    {
        MSG.msg_IntValue _data = new MSG.msg_IntValue();
        int id;
        // Accepted input is 1 to 8 characters long, is not the player's own id string, and parses
        // as Int32. For example "12345678" passes and "123456789" fails on length. The parse runs
        // last, so id is always set when every check passes.
        if (InputName.text.Length > 8 || InputName.text.Length == 0 || InputName.text == Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id || !Int32.TryParse(InputName.text, out id))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.RecommondErrorId);    
            return;
        }
        _data._value = id;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_PROMOTION_REQ, _data, GameSocketType.GameServer);
        Invoke_Close();
    }


}
