/*
 * Handles input that hit no pool object, which BattleInputBase's fallbacks send here with a null
 * object. Each entry point first checks round-begun, ban and Lock_TeXie1 and returns if any fails.
 * A touch clears the shared selection and broadcasts ON_TOUCH_IN_FIELD with a null object, a click
 * cancels certain operate states, and a long touch does nothing beyond the checks.
 */
using UnityEngine;

public class BattleInputToNothing : BattleInputToSomeThing
{
    #region multi inherit

    public BattleInputToNothing()
    {
    }

    public override void SetData(BattleInputBase battleInputBase)
    {
        base.SetData(battleInputBase);
        _poolObjType = POOLOBJ_TYPE.NOTHING;
    }

    public override void OnSetCurSelectObj(IPoolObject obj, bool monitor = false)
    {
        base.OnSetCurSelectObj(obj, monitor);
    }

    public override void OnTouch(IPoolObject obj, bool isVirtual = false)
    {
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

        // Assigning null notifies all handlers, so every character in the scene list is
        // unselected, but only if something was selected before.
        _manager.CurSelect = null;
        if (!isVirtual)
        {
        }
        Messenger.Broadcast<uint, IPoolObject, bool>(
            MSG_UI.ON_TOUCH_IN_FIELD.ToString(), _playerId, null, isVirtual);

    }

    public override void OnClick(IPoolObject obj)
    {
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

        // A click on empty ground in the UseAttack, UseTakeSkill or WatchBattleCard state resets
        // all operate state and broadcasts NOTIFY_CANCLE_CURL_UP; other states skip this, while
        // HandleTrigger runs for every click that passes the guards.
        if (Singleton<BattleManager>.Instance.SceneOperateControl.SceneOperateStateTypes[_playerId]
            == SceneOperateStateType.UseAttack ||
            Singleton<BattleManager>.Instance.SceneOperateControl.SceneOperateStateTypes[_playerId]
            == SceneOperateStateType.UseTakeSkill ||
            Singleton<BattleManager>.Instance.SceneOperateControl.SceneOperateStateTypes[_playerId]
            == SceneOperateStateType.WatchBattleCard)
        {
            Singleton<BattleManager>.Instance.SceneOperateControl.ResetAll();
            Messenger.Broadcast<uint>(MSG_UI.NOTIFY_CANCLE_CURL_UP.ToString(), _playerId);
        }
        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.HandleTrigger();
    }

    /// <summary>
    /// None of the three input overrides here calls its base method.
    /// </summary>
    public override void OnLongTouch(IPoolObject obj)
    {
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
    }
    #endregion
}
