/*
 * Sets a character's maximum health to a value from the message while attached. On removal it
 * recomputes the maximum from the character. Both steps update the health display type afterwards.
 */
using UnityEngine;
using MSG;

public class BuffHpTo : BuffBase
{
    private int _add;

    private int _cur;
    private int _max;
    private int _oldMax;

    public int CurHealth
    {
        get { return _cur; }
    }
    public int MaxHealth
    {
        get { return _max; }
    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);

        // ext_list positions 2 and 3 hold current and maximum health. A fifth entry equal to 1
        // sets GuangHuan.
        _cur = _msg.ext_list[2];
        _max = _msg.ext_list[3];

        if (_msg.ext_list.Count >= 5)
        {
            GuangHuan = _msg.ext_list[4] == 1 ? true : false;  //远古遗迹外框
        }
    }
    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        // Requires a character target, because _character is used directly here and in OnRemove.
        _add = _cur - _character.CharacterUtilData.CurHealth;
        _character.CharacterUtilData.MaxHelth = _max;
        BattleUtil.UpdatePropertyUpdateTypeByHealth(_character);
        // The state refresh is skipped when the source skill turned buff visuals off.
        if (_needPlayBuffFx)
        {
            _character.HandleStateBuff();
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
        _character.CharacterUtilData.MaxHelth = BattleUtil.GetMaxHealth(_character);
        BattleUtil.UpdatePropertyUpdateTypeByHealth(_character);
        if (_needPlayBuffFx)
        {
            _character.HandleStateBuff();
        }
    }
}
