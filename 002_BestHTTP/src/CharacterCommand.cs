/*
 * A command aimed at one character, with a callback that takes that character.
 */
using System;
using UnityEngine;

public class CharacterCommand : CommandBase
{
    public CharacterBase Character;

    public Action<CharacterBase> ExcuteCallback;
}
