/// <summary>
/// Calls OnResetTakeSkillCD on the hero named by the target index, resolving the character at Init
/// and ending in Excute whether or not it was found.
/// </summary>
public class EFFECT_TYPE_RESET_SKILL_CD : EFFECT_BASE
{
    private uint _heroIdx;

    private CharacterBase _character;

    public EFFECT_TYPE_RESET_SKILL_CD()
    {

    }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        _heroIdx = data.target.t_idx;
        // Index 0, or a hero that is not found, leaves _character null and skips the reset.
        if (_heroIdx == 0)
        {
            RENMERIODebuger.LogError("没有找到英雄idx");
            return;
        }

        _character = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId((int)_heroIdx);
    }

    public override void Excute()
    {
        base.Excute();

        if (_character != null)
        {
            _character.CharacterSkillBase.OnResetTakeSkillCD();
        }

        End();
    }
}
