/*
 * Draw, Drop or YueQian handling of a battle card, numbered 0 to 2.
 */
using UnityEngine;


public enum DrawBattleCardType
{
    Draw,
    Drop,
    YueQian
}
