/// <summary>
/// Which server a socket targets, pinned to 1 and 2.
/// </summary>
public enum GameSocketType
{
    GameServer = 1,
    BattleServer = 2,
}
