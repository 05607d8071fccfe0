/// <summary>
/// Sets a player's cost display data. ext_list[0] is the player id and ext_list[1] is the new
/// current cost, which is stored outright, while e_value is stored as SkillAddCost. The effect ends
/// synchronously.
/// </summary>
public class EFFECT_TYPE_GIVECOST : EFFECT_BASE
{
    private int _playerId;
    private int _curCost;
    private int _addCost;

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        _playerId = _data.ext_list[0];
        _curCost = _data.ext_list[1];
        _addCost = _data.e_value;
    }

    public override void Excute()
    {
        base.Excute();
        //增加点数
        Singleton<ProxyBattle>.Instance.BattleUIDatas[(uint)_playerId].CurCost = (uint)_curCost;
        Singleton<ProxyBattle>.Instance.BattleUIDatas[(uint)_playerId].SkillAddCost = (uint)_addCost;

        End();
    }
}
