/// <summary>
/// TargetData.t_type: 1 a hand card, 2 a grid cell, 3 the hero on a cell (BuffFactory reads the
/// same numbers).
/// </summary>
public enum TARGET_TYPE
{
    TARGET_CARD = 1,
    TARGET_GRID = 2,
    TARGET_HERO = 3,
}
