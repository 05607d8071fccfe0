/*
 * A command that moves its character to the MoveTo grid cell.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterMoveCommand : CharacterCommand
{
    public Vector2Int MoveTo;

    public void Excute()
    {
        // Passes the target cell and ExcuteCallback to the character's move component.
        Character.CharacterMoveBase.TriggerMove(MoveTo, ExcuteCallback, false);
    }
}
