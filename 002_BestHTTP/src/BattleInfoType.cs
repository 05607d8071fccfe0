/// <summary>
/// Which BattleUIData value changed (MSG_UI_BATTLE_UPDATE_ALL_E_INFO).
/// </summary>
public enum BattleInfoType
{
    CurCost,
    MaxCost,
    BattleFieldAddCost,
    SkillAddCost,
    RemindCardCount,
    MuChangCount,
    HandCardCound,
}
