/// <summary>
/// 战斗模式 (implemented by BattleModeBase).
/// </summary>
public interface IBattleMode
{
}
