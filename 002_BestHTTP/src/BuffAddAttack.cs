/*
 * Buff that sets a character's attack to a server-computed value while attached, and on removal
 * replaces it with the attack that BattleUtil recomputes rather than undoing a delta; buff fx
 * replay only when _needPlayBuffFx is set.
 */
using MSG;
using UnityEngine;

public class BuffAddAttack : BuffBase
{
    private int _addAttack;

    public int AddAttack
    {
        get { return _addAttack; }
    }

    public int _curAttack;

    public BuffAddAttack()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);

        // Extras layout: index 1 is the delta exposed as AddAttack, index 2 is the absolute attack
        // after the buff, and an optional index 3 equal to 1 flags GuangHuan.
        _addAttack = _msg.ext_list[1];
        _curAttack = _msg.ext_list[2];

        if (_msg.ext_list.Count >= 4)
        {
            GuangHuan = _msg.ext_list[3] == 1 ? true : false;
        }
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);
        _character.CharacterUtilData.CurAttack = _curAttack;
        Debug.LogError("BuffAddAttack : 最后值" + _character.CharacterUtilData.CurAttack);

        BattleUtil.UpdatePropertyUpdateTypeByAttack(_character);
        /*属性的改变都是立即生效的*/
        if (_needPlayBuffFx)
        {
            _character.HandleStateBuff();
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();

        int attack = BattleUtil.GetCurAttack(_character);
        _character.CharacterUtilData.CurAttack = attack;

        BattleUtil.UpdatePropertyUpdateTypeByAttack(_character);
        /*属性的改变都是立即生效的*/
        if (_needPlayBuffFx)
        {
            _character.HandleStateBuff();
        }
    }
}
