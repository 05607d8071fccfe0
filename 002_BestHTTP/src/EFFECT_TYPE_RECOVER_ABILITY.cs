/// <summary>
/// Sets a hero's moved and normal-attacked flags for this round from the server result, finding the
/// hero by the target index and ending even when no hero is found.
/// </summary>
public class EFFECT_TYPE_RECOVER_ABILITY : EFFECT_BASE
{
    private uint _heroIdx;
    private int _attacked;
    private int _moved;

    public EFFECT_TYPE_RECOVER_ABILITY() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        _heroIdx = data.target.t_idx;

        // ext_list needs two entries, and each one counts as true only when it equals 1, so 0 and
        // 2 both mean false.
        _attacked = data.ext_list[0];

        _moved = data.ext_list[1];
    }

    public override void Excute()
    {
        base.Excute();

        CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId((int)_heroIdx);
        if (character == null)
        {
            RENMERIODebuger.LogError("没有找到英雄");
            End();
            return;
        }

        character.CharacterUtilData.CharacterEffState.MovedInThisRound = _moved == 1 ? true : false;

        character.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound = _attacked == 1 ? true : false;

        End();
    }
}
