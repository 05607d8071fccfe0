/// <summary>
/// BattleUtil.JudgeCanMove results: 0 no move, 1 move, 2 swap.
/// </summary>
public static class BattleMoveState
{
    public const int Prohibit = 0;
}
