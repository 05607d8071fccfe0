using UnityEngine;

public class EffFactory
{
    /// <summary>
    /// Returns null for an effect type that is not listed, so callers must handle null.
    /// </summary>
    public static EFFECT_BASE CreateEff(MSG.msg_EffectResultData data,uint skillId)
    {
        EFFECT_BASE result = null;
        if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_HP))
        {
            result = new EFFECT_TYPE_HP();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_ADD_BUFF))
        {
            result = new EFFECT_TYPE_ADDBUFF();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_CALL_FIGHTER))
        {
            result = new EFFECT_TYPE_CALLFIGHTER();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_PICK_CARD))
        {
            result = new EFFECT_TYPE_PICKCARD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_GIVE_CARD))
        {
            result = new EFFECT_TYPE_GIVECARD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_REMOVE_BUFF))
        {
            result = new EFFECT_TYPE_REMOVE_BUFF();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_ABADON_FIGHTER))
        {
            result = new EFFECT_TYPE_KILLFIGHTER();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_TRANSFORMATION))
        {
            result = new EFFECT_TYPE_TRANSFORMATION();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_ADD_COST))
        {
            result = new EFFECT_TYPE_GIVECOST();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_ADD_MAX_COST))
        {
            result = new EFFECT_TYPE_ADD_COST_MAX();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_BACKCARD))
        {
            result = new EFFECT_TYPE_BACK_TO_HAND();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_HERO_RESET))
        {
            result = new EFFECT_TYPE_RECOVER_ABILITY();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_REPEL))
        {
            result = new EFFECT_TYPE_REPEL();
        }
        else if(data.e_type == ((uint)MSG.EFFECT_TYPE.E_FLY_TO))
        {
            result = new EFFECT_TYPE_FLY_TO();
        }
        else if(data.e_type == ((uint)MSG.EFFECT_TYPE.E_RECOVER_SKILL_CD))
        {
            result = new EFFECT_TYPE_RESET_SKILL_CD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_TRANSITION_CARD))
        {
            result = new EFFECT_TYPE_TRANSITION_LEFT_CARD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.E_POLT))
        {
            result = new EFFECT_TYPE_DIALOG(); 
        }

        if (result != null)
        {
            result.Init(data, skillId);
        }

        return result;
    }
}
