/// <summary>
/// Base for one effect from a battle message. Init stores the message, the skill id and the effect
/// type; Start runs Excute once, and End finishes the effect. Start raises BattleManager's
/// Lock_EFFECT_TYPE_Count and End lowers it. Both steps are guarded by _start, so each started
/// effect must reach End exactly once to keep the count balanced. End calls the completion callback
/// once and then clears it. If Excute throws, the effect ends at once.
/// </summary>
public class EFFECT_BASE
{
    protected MSG.msg_EffectResultData _data;
    protected MSG.EFFECT_TYPE _effectType;
    protected uint _skillId;
    private System.Action _overCallback;

    private bool _start;

    public uint SkillId
    {
        get
        {
            return _skillId;
        }
    }

    public virtual void Init(MSG.msg_EffectResultData data,uint skillId)
    {
        _data = data;
        _skillId = skillId;
        _effectType = (MSG.EFFECT_TYPE)data.e_type;
    }

    public virtual void Excute() {}

    public virtual void Start(System.Action overCallback)
    {
        _overCallback = overCallback;
        if (!_start)
        {
            Singleton<BattleManager>.Instance.Lock_EFFECT_TYPE_Count++;
            _start = true;
            RENMERIODebuger.LogALNOZO(GetType() + "/Start()/count == " + Singleton<BattleManager>.Instance.Lock_EFFECT_TYPE_Count);
            try
            {
                Excute();
            }
            catch
            {
                End();
            }
            
        }
    }

    public virtual void End()
    {
        if(_start)
        {
            Singleton<BattleManager>.Instance.Lock_EFFECT_TYPE_Count--;
            _start = false;
            RENMERIODebuger.LogALNOZO(GetType() + "/End()/count == " + Singleton<BattleManager>.Instance.Lock_EFFECT_TYPE_Count);
            if(_overCallback != null)
            {
                _overCallback();
                _overCallback = null;
            }
        }
    }
}
