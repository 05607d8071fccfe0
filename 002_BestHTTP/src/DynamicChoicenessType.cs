/// <summary>
/// Content filters for dynamic posts, with DT_ALL first at 0.
/// </summary>
public enum DynamicChoicenessType
{
    DT_ALL,
    DT_CardGroup,
    DT_TradeData,
    DT_BattleRecord,
    DT_Achievement,
    DT_PureText,
}
