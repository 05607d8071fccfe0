/*
 * Buff that forces a character's attack to an absolute server value while attached, and on removal
 * replaces it with the attack that BattleUtil recomputes instead of subtracting anything.
 */
using MSG;

public class BuffAttackTo : BuffBase
{
    private int _addAttack;

    public int CurAttack
    {
        get { return _curAttack; }
    }

    public int _curAttack;

    public BuffAttackTo()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);

        // Only index 2, the target attack, and the optional GuangHuan flag at index 3 are read;
        // index 1 is skipped.
        _curAttack = _msg.ext_list[2];

        if (_msg.ext_list.Count >= 4)
        {
            GuangHuan = _msg.ext_list[3] == 1 ? true : false;
        }
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);
        // Captures the difference before overwriting, so an attack of 10 with a target of 15 gives
        // 5.
        _addAttack = _curAttack - _character.CharacterUtilData.CurAttack;
        _character.CharacterUtilData.CurAttack = _curAttack;
        BattleUtil.UpdatePropertyUpdateTypeByAttack(_character);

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

        if (_needPlayBuffFx)
        {
            _character.HandleStateBuff();
        }
    }
}
