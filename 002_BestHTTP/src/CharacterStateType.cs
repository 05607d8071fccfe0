/*
 * Character animation states; None is -1, so Appear is 0.
 */
using UnityEngine;

public enum CharacterStateType
{
    None = -1,
    Appear,
    Idle,
    Skill,
    Moving,
    Dead,
    Hit
}
