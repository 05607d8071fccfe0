/*
 * Buff that widens a character's attack distance by a server-supplied amount while attached,
 * adding it on attach and subtracting the same stored amount on removal.
 */
using MSG;

public class BuffAddAtkDistance : BuffBase
{
    private int _add;

    public BuffAddAtkDistance()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);

        _add = _msg.ext_list[1];
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        _character.CharacterUtilData.AddAtkDis += _add;
        // Refreshes the local player's current selection right after the distance changes.
        BattleManager.Instance.BattleMode.RefreshCurSelect(ProxyRoom.Instance.GetMyPlayerData().player_id);
    }

    public override void OnRemove()
    {
        base.OnRemove();

        _character.CharacterUtilData.AddAtkDis -= _add;
    }
}
