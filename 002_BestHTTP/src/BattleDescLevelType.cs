/*
 * Two size levels for a battle description: Big is 0 and Small is 1.
 */
using UnityEngine;

public enum BattleDescLevelType
{
    Big,
    Small,
}
