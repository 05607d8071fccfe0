/*
 * Queues actions and runs them one at a time, oldest first, and only while the battle is idle.
 */
using System;
using System.Collections.Generic;

public class BattleMsgStack : Singleton<BattleMsgStack>
{
    /// <summary>
    /// Static, so every user shares one queue; battle start and battle end both empty it.
    /// </summary>
    public static List<Action> Actions = new List<Action>();

    public void AddTo(Action action)
    {
        Actions.Add(action);
    }

    public void OnEnterBattle()
    {
        Actions.Clear();
    }

    public void OnRemoveBattle()
    {
        Actions.Clear();
    }

    public void FixedUpdate()
    {
        if (Actions.Count > 0 && CanReqToServer())
        {
            // At most one action runs per FixedUpdate, and it runs before it is removed.
            Actions[0]();
            Actions.RemoveAt(0);
        }
    }

    public static bool CanReqToServer()
    {
        // Holds back until battle init is done and no character is using a skill, being hit or
        // held by another lock.
        if (!Singleton<BattleManager>.Instance.BattleMode.InitBattleFinish)
        {
            return false;
        }

        if (Singleton<BattleManager>.Instance.HaveCharacterSkilling())
        {
            return false;
        }

        if (Singleton<BattleManager>.Instance.HaveCharacterHitting())
        {
            return false;
        }

        if (Singleton<BattleManager>.Instance.HaveOtherLock())
        {
            return false;
        }

        return true;
    }
}
