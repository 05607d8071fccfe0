/*
 * Which side a character belongs to, relative to self, with None at 0.
 */
using UnityEngine;


public enum CharacterTargetType
{
    None,
    Self,
    Opponent,
}
