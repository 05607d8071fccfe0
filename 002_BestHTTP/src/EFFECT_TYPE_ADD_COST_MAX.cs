/// <summary>
/// Raises a player's maximum cost by e_value. The player id is ext_list[0], and an id of 0 ends the
/// effect with no change. The effect finishes synchronously.
/// </summary>
public class EFFECT_TYPE_ADD_COST_MAX : EFFECT_BASE
{
    private int _playerId;

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
        _playerId = _data.ext_list[0];
    }

    public override void Excute()
    {
        base.Excute();
        if (_playerId == 0)
        {
            End();
            return;
        }
        BattleUIData playerInfo = Singleton<ProxyBattle>.Instance.BattleUIDatas[(uint)_playerId];
        playerInfo.MaxCost += (uint)_data.e_value;

        End();
    }
}
