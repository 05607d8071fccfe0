/// <summary>
/// Marks a battle record entry as either the trigger or a target.
/// </summary>
public enum BattleRecordItemType
{
    Trigger,
    Target,
}
