/*
 * Hooks for entering a battle and for removing it.
 */
using UnityEngine;

public interface IBattleControl
{
    void OnEnterBattle();
    void OnRemoveBattle();
}
