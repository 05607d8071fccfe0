/// <summary>
/// msg_EffectResultData.e_type of a result that triggers a skill; the number follows the last
/// EFFECT_TYPE so it never matches a plain effect.
/// </summary>
public enum EffectResultType
{
    EFFECT_RESULT_TRIGGER_SKILL = 27,
}
