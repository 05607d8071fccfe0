/*
 * Subscribes and unsubscribes handlers for the AfterUse and UseHeroSkill trigger-condition
 * messages, keyed by their enum names; neither handler takes any action.
 */
using static Define;

public class SkillTriggerConditionListener
{
	public SkillTriggerConditionListener()
	{

	}

	public void AddListener()
	{
		Messenger.AddListener(Define.SkillTriggerConditionType.AfterUse.ToString(), OnAfterUse);
		Messenger.AddListener(Define.SkillTriggerConditionType.UseHeroSkill.ToString(), OnUseSkill);
	}

	public void ReleaseListener()
	{
		Messenger.RemoveListener(Define.SkillTriggerConditionType.AfterUse.ToString(), OnAfterUse);
		Messenger.RemoveListener(Define.SkillTriggerConditionType.UseHeroSkill.ToString(), OnUseSkill);
	}

	void OnAfterUse()
	{

	}

	void OnUseSkill()
	{

	}
}
