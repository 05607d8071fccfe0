/*
 * Buff that raises a character's maximum health to a server-computed value while attached and
 * announces the change through an AddHealth property update; on removal the maximum is reset to
 * the value BattleUtil recomputes for the character.
 */
using MSG;

public class BuffAddHealth : BuffBase
{
    private int _add;

    private int _cur;

    public int AddHealth
    {
        get { return _add; }
    }

    private int _max;

    public int MaxHealth
    {
        get { return _max; }
    }

    private int _oldMax;

    public BuffAddHealth()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);

        // Extras layout: index 1 is the health delta exposed as AddHealth, index 2 is stored in
        // _cur, index 3 is the absolute maximum exposed as MaxHealth, and an optional index 4
        // equal to 1 flags GuangHuan.
        _add = _msg.ext_list[1];
        _cur = _msg.ext_list[2];
        _max = _msg.ext_list[3];
        if (_msg.ext_list.Count >= 5)
        {
            GuangHuan = _msg.ext_list[4] == 1 ? true : false;
        }
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);
        _character.CharacterUtilData.MaxHelth = _max;
        CharacterPropertyUpdateType characterPropertyUpdateType = CharacterPropertyUpdateType.AddHealth;

        _character.OnCharacterPropertyUpdate(characterPropertyUpdateType);

        if (_needPlayBuffFx)
        {
            _character.HandleStateBuff();
        }

        BattleUtil.UpdatePropertyUpdateTypeByHealth(_character);
    }

    public override void OnRemove()
    {
        base.OnRemove();

        int max = BattleUtil.GetMaxHealth(_character);
        _character.CharacterUtilData.MaxHelth = max;

        BattleUtil.UpdatePropertyUpdateTypeByHealth(_character);

        if (_needPlayBuffFx)
        {
            _character.HandleStateBuff();
        }
    }
}
