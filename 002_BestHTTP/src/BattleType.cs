/// <summary>
/// Battle modes, with All first at 0 and then the specific modes in declaration order.
/// </summary>
public enum BattleType
{
    All,
    Rank,
    Exercise,
    Stage,
    Normal,
    RealTime,
    Tournament,
}
