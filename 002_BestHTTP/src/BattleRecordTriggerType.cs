/// <summary>
/// Kinds of action that can trigger a battle record entry, numbered from 0 in declaration order.
/// </summary>
public enum BattleRecordTriggerType
{
    SwapCard,
    UseHeroCard,
    UseMagicCard,
    Move,
    Skill,
    ZhanLing_Energe,
    ZhanLing_Card,
    JiaoZhan,
    First_Attack,
    First_CountAttack,
    Attack,
    CountAttack,
    PiLao
}
