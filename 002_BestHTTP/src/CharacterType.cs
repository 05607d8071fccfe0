/*
 * Kinds of characters and board units, numbered from 0 in declaration order.
 */
using UnityEngine;


public enum CharacterType
{
    Summoner,
    Hero,
    Ancient,
    Normal,
    Monster1,
    Animal,
    Tower,
    GRAVE,
    StoneMonster,
}
