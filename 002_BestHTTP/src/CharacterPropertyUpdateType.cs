/// <summary>
/// How a character property changes: add to, reduce or set attack or health.
/// </summary>
public enum CharacterPropertyUpdateType
{
    None,
    AddAttack,
    ReduceAttack,
    ToAttack,
    AddHealth,
    ReduceHealth,
    ToHealth
}
