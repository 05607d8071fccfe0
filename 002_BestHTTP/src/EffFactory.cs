/*
 * Turns an effect result message into its EFFECT_BASE subclass by comparing e_type with each
 * MSG.EFFECT_TYPE value in turn. It then calls Init on the new object so the object is ready for
 * Start. Work done in Init, such as reading ext_list or looking up characters, therefore happens
 * here, at creation. Unknown e_type values yield null, so callers must check the result before
 * starting it.
 */
using UnityEngine;

public class EffFactory
{
    public static EFFECT_BASE CreateEff(MSG.msg_EffectResultData data,uint skillId)
    {
        EFFECT_BASE result = null;
        if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_HP))
        {
            result = new EFFECT_TYPE_HP();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_ADDBUFF))
        {
            result = new EFFECT_TYPE_ADDBUFF();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_CALLFIGHTER))
        {
            result = new EFFECT_TYPE_CALLFIGHTER();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_PICKCARD))
        {
            result = new EFFECT_TYPE_PICKCARD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_GIVECARD))
        {
            result = new EFFECT_TYPE_GIVECARD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_REMOVE_BUFF))
        {
            result = new EFFECT_TYPE_REMOVE_BUFF();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_KILLFIGHTER))
        {
            result = new EFFECT_TYPE_KILLFIGHTER();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_TRANSFORMATION))
        {
            result = new EFFECT_TYPE_TRANSFORMATION();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_GIVECOST))
        {
            result = new EFFECT_TYPE_GIVECOST();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_ADD_COST_MAX))
        {
            result = new EFFECT_TYPE_ADD_COST_MAX();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_BACK2HAND))
        {
            // Some class names differ from their type names: EFFECT_TYPE_BACK2HAND creates
            // EFFECT_TYPE_BACK_TO_HAND.
            result = new EFFECT_TYPE_BACK_TO_HAND();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_RECOVER_ABILITY))
        {
            result = new EFFECT_TYPE_RECOVER_ABILITY();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_REPEL))
        {
            result = new EFFECT_TYPE_REPEL();
        }
        else if(data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_FLY_TO))
        {
            result = new EFFECT_TYPE_FLY_TO();
        }
        else if(data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_RESET_SKILL_CD))
        {
            result = new EFFECT_TYPE_RESET_SKILL_CD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_TRANSITION_LEFT_CARD))
        {
            result = new EFFECT_TYPE_TRANSITION_LEFT_CARD();
        }
        else if (data.e_type == ((uint)MSG.EFFECT_TYPE.EFFECT_TYPE_DIALOG))
        {
            result = new EFFECT_TYPE_DIALOG(); 
        }

        // Init runs only when a type matched. Subclasses read ext_list positions and the target
        // inside Init, so their requirements on the message apply at this call, before Start.
        if (result != null)
        {
            result.Init(data, skillId);
        }

        // The result is null for any e_type not listed above.
        return result;
    }
}
