/*
 * Handles battle-card pool objects for one player: a click that passes the round-begun, ban and
 * Lock_TeXie1 checks runs the base click and then broadcasts CLICK_SCENE_BATTLECARD, while enter
 * and exit only log after their base calls.
 */
using UnityEngine;

public class BattleInputToBattleCard : BattleInputToSomeThing
{
    public BattleInputToBattleCard()
    {
    }

    public override void SetData(BattleInputBase battleInputBase)
    {
        base.SetData(battleInputBase);
        _poolObjType = POOLOBJ_TYPE.BATTLE_CARD;
    }

    public override void OnClick(IPoolObject obj)
    {
        // A failing check returns before base.OnClick, so the base handler never sees the click.
        if (!Singleton<BattleManager>.Instance.BattleMode.RoundBegin)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }

        base.OnClick(obj);

        Messenger.Broadcast(MSG_UI.CLICK_SCENE_BATTLECARD.ToString());
    }

    public override void OnEnter(IPoolObject obj)
    {
        base.OnEnter(obj);
        Debug.LogError("OnEnter Card");
    }

    public override void OnExit(IPoolObject obj)
    {
        base.OnExit(obj);
        Debug.LogError("OnExit Card");
    }
}
