/*
 * Interaction states for a battle character, starting with Normal at 0.
 */
using UnityEngine;

public enum CharacterOperateStateType
{
    Normal,
    CanAttack,
    CanBeNormalAttackedOrMagicAttacked,
    CanBeTakeSkilled,
    CanBeAttacked_ButShow,
}
