/*
 * Colour categories from None through AllColor, numbered 0 to 8.
 */
using UnityEngine;

public enum GolryType
{
    None,
    Red,
    White,
    Green,
    Blue,
    Black,
    MixtureColor,
    RankColor,
    AllColor
}
