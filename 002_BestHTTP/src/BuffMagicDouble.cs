/*
 * While attached, sets MagicDouble on qualifying hand cards of the player named in the message,
 * and clears it on removal. Both directions then broadcast so card descriptions redraw. A card
 * qualifies when its type is 2 and any of its skills links, through relevance_value, to a skill
 * effect of type 1 or 2.
 */
using System.Collections.Generic;
using UnityEngine;
using MSG;

public class BuffMagicDouble : BuffBase
{
    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
    }
    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);
        RENMERIODebuger.LogError("策略卡加成");
        // Only cards in hand at add time are marked; this lookup uses the same guards as OnRemove.
        if (_msg.player_id == 0)
        {
            return;
        }
        if (!Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos.ContainsKey((uint)_msg.player_id))
        {
            return;
        }
        foreach (BattleCard battleCard in Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].AllBattleCards[Define.BattleCardAreaType.HandArea])
        {
            SetMagicDoubleEnable(battleCard, true);
        }
        Messenger.Broadcast<uint>(MSG_UI.UPDATE_CARD_DESC_DISPLAY.ToString(), (uint)_msg.player_id);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        if (_msg.player_id == 0)
        {
            return;
        }
        if (!Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos.ContainsKey((uint)_msg.player_id))
        {
            return;
        }
        foreach (BattleCard battleCard in Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].AllBattleCards[Define.BattleCardAreaType.HandArea])
        {
            SetMagicDoubleEnable(battleCard, false);
        }
        Messenger.Broadcast<uint>(MSG_UI.UPDATE_CARD_DESC_DISPLAY.ToString(), (uint)_msg.player_id);
    }

    /// <summary>
    /// Cards of other types, or with no skills at their level, are left untouched. The flag is
    /// written only for qualifying skills, so a card with none keeps its current value.
    /// </summary>
    public void SetMagicDoubleEnable(BattleCard battleCard, bool magicDoubleEnable)
    {
        if (battleCard.Card.card.type != 2)
        {
            return;
        }
        List<int> skillIds = CardUtil.GetSkillIds(battleCard.Card.card, battleCard.Card.Lv);
        if (skillIds == null || skillIds.Count == 0)
        {
            return;
        }
        for (int i = 0; i < skillIds.Count; i++)
        {
            int skillId = skillIds[i];
            if (canDoubleBySkill(skillId))
            {
                battleCard.Card.MagicDouble = magicDoubleEnable;
            }
        }
    }


    /// <summary>
    /// Looks up the skill, converts relevance_value to an effect id and reads that effect's type.
    /// Example: relevance_value 7 with effect 7 of type 2 returns true. Skill id 0, a missing skill
    /// or a missing effect returns false.
    /// </summary>
    private bool canDoubleBySkill(int skillId)
    {
        if (skillId == 0)
        {
            return false;
        }
        int buffType = 0;
        SkillConfig.skill skillCfg = SkillConfig.FindskillById(skillId, false);
        if (skillCfg == null)
        {
            return false;
        }
        int relevance = ToolUtils.ConvertToInt(skillCfg.relevance_value);
        SkillEffectConfig.skilleffect skillEffectCfg = SkillEffectConfig.FindskilleffectById(relevance, false);
        if (skillEffectCfg != null)
        {
            buffType = skillEffectCfg.type;
        }
        return (buffType == 1) || (buffType == 2);
    }
}
