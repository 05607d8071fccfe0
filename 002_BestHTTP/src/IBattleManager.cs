/*
 * Starts and removes a battle; EnterBattle reports success as a bool.
 */
using UnityEngine;

public interface IBattleManager
{
    bool EnterBattle();
    void RemoveBattle();
}
