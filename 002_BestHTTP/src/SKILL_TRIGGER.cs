/// <summary>
/// SkillConfig.trigger values: ALIVE is the actively used hero skill, which shows its use and
/// restarts its cooldown.
/// </summary>
public enum SKILL_TRIGGER
{
    ALIVE = (int)Define.SkillTriggerConditionType.UseHeroSkill,
}
