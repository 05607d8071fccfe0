/// <summary>
/// Rank board kinds; None is 0, while GameType and WorldType jump to 10 and 11.
/// </summary>
public enum GameRankType
{
    None,
    GameType = 10,
    WorldType = 11,

}
