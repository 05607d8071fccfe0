/*
 * Static helpers shared by the battle-record rows: an icon lookup per trigger type,
 * effect-description text, trigger-name text and row creation. CreateItem picks the pooled prefab
 * name by record type. _createItem runs Init and then SetData before parenting, so a row's
 * children and UI are built before it is attached. GetEffectTypeRecordDesc turns one or more
 * effect results of the same type into display text, summing and coloring HP and attack changes.
 * GetBatleRecordTriggerTypeName formats the localized trigger name with the record's parameters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;
using ProtoBuf;
using static Define;
using NorlaLix;

public class BattleRecordUtil
{
    /// <summary>
    /// Several trigger types share an icon: both ZhanLing types, both attack types and both
    /// counterattack types. Any unmapped type returns null without a sprite lookup.
    /// </summary>
    public static Sprite GetRecordIcon(BattleRecordTriggerType type)
    {
        string iconName = string.Empty;
        if (type == BattleRecordTriggerType.SwapCard)
        {
            iconName = "JiaoHuan";
        }
        else if(type == BattleRecordTriggerType.UseHeroCard || type == BattleRecordTriggerType.UseMagicCard)
        {
            iconName = "ShiYong";
        }
        else if (type == BattleRecordTriggerType.Move)
        {
            iconName = "YiDong";
        }
        else if (type == BattleRecordTriggerType.Skill)
        {
            iconName = "YiNeng";
        }
        else if (type == BattleRecordTriggerType.ZhanLing_Card)
        {
            iconName = "ZhanLing";
        }
        else if (type == BattleRecordTriggerType.ZhanLing_Energe)
        {
            iconName = "ZhanLing";
        }
        else if (type == BattleRecordTriggerType.JiaoZhan)
        {
            iconName = "JiaoZhan";
        }
        else if (type == BattleRecordTriggerType.First_Attack)
        {
            iconName = "GongJi";
        }
        else if (type == BattleRecordTriggerType.First_CountAttack)
        {
            iconName = "FanJi";
        }
        else if (type == BattleRecordTriggerType.Attack)
        {
            iconName = "GongJi";
        }
        else if (type == BattleRecordTriggerType.CountAttack)
        {
            iconName = "FanJi";
        }
        else if (type == BattleRecordTriggerType.PiLao)
        {
            iconName = "PiLao";
        }
        if (string.IsNullOrEmpty(iconName))
        {
            return null;
        }
        return UIPathDefines.GetSpriteByPath(string.Format("Picture/RecordIcon/{0}",iconName));
    }
    /// <summary>
    /// 得到战斗记录效果类型显示描述
    /// </summary>
    /// <param name="resultData"></param>
    /// <returns></returns>
    public static string GetEffectTypeRecordDesc(msg_EffectResultData resultData)
    {
        // Wraps the single result in a list so that both overloads share one formatting path.
        return GetEffectTypeRecordDesc(new List<msg_EffectResultData>() { resultData });
    }

    /// <summary>
    /// 得到战斗记录效果类型显示描述
    /// </summary>
    /// <param name="resultDatas"></param>
    /// <returns></returns>
    public static string GetEffectTypeRecordDesc(List<msg_EffectResultData> resultDatas)
    {
        // Null or empty input gives an empty string.
        if (resultDatas == null || resultDatas.Count <= 0)
        {
            return string.Empty;
        }
        // Every result must share the first result's e_type. A mismatch logs an error and returns
        // an empty string, so mixed effects are never summed.
        uint showEType = resultDatas[0].e_type;
        if (resultDatas.Count > 1)
        {
            for (int i = 1; i < resultDatas.Count; i++)
            {
                if (resultDatas[i].e_type != showEType)
                {
                    RENMERIODebuger.LogError("特性类型不同");
                    return string.Empty;
                }
            }
        }
        // HP and attack deltas are summed over all results, so +3 and -1 HP give 2.
        int add_hp = 0;
        int add_atk = 0;
        for (int i = 0; i < resultDatas.Count; i++)
        {
            add_hp += resultDatas[i].add_hp;
            add_atk += resultDatas[i].add_atk;
        }
        // Localized template for the type. Several cases use it as a format string, and it is the
        // same text the final fallback returns.
        string effectTxt = TextUtil.GetEffectTypeRecordDesc((MSG.EFFECT_TYPE)(int)showEType);
        switch (showEType)
        {
            case 1:
                {
                    // A positive sum is shown green with a '+'; zero or a negative sum is shown
                    // red with no sign. For example, 2 gives <color=#00ff00>+2</color> and -4
                    // gives <color=#ff0000>-4</color>.
                    string numTxt = string.Format("<color=#{0}>{1}</color>", add_hp > 0 ? "00ff00" : "ff0000", (add_hp > 0 ? "+" : string.Empty) + add_hp.ToString());
                    return numTxt;
                }
            case 3:
                {
                    string numTxt = string.Format("<color=#{0}>{1}</color>", add_atk > 0 ? "00ff00" : "ff0000", (add_atk > 0 ? "+" : string.Empty) + add_atk.ToString());
                    return numTxt;
                }
            case 10:
                {
                    // The first extension parameter is read as a card id. The card's name fills
                    // the template, or the bare template is returned when no card matches.
                    CardConfig.card card = CardConfig.FindcardById(resultDatas[0].ext_list[0], false);
                    if(card != null)
                    {
                        return string.Format(effectTxt, card.name);
                    }
                    return effectTxt;
                }
            case 16:
                {
                    // Cases 16 and 14 both place e_value into the template.
                    return string.Format(effectTxt, resultDatas[0].e_value.ToString());
                }
            case 14:
                {
                    return string.Format(effectTxt, resultDatas[0].e_value.ToString());
                }
            case 5:
                {
                    // The buff display id comes from ext_list[0]. For 1001 and 1002, the summed
                    // attack or HP delta, colored as above, fills its show template. For 1011 and
                    // 1012, the current attack or HP fills it instead. Any other id shows the
                    // plain template, or an empty string when no display entry is found.
                    BuffDisplayConfig.buffdisplay BuffDisplay = BuffDisplayConfig.FindbuffdisplayById(resultDatas[0].ext_list[0], false);
                    if (resultDatas[0].ext_list[0] == 1001)
                    {
                        //攻击力
                        string numTxt = string.Format("<color=#{0}>{1}</color>", add_atk > 0 ? "00ff00" : "ff0000", (add_atk > 0 ? "+" : string.Empty) + add_atk.ToString());
                        return string.Format(BuffDisplay.show, numTxt);
                    }
                    else if (resultDatas[0].ext_list[0] == 1002)
                    {
                        //生命值
                        string numTxt = string.Format("<color=#{0}>{1}</color>", add_hp > 0 ? "00ff00" : "ff0000", (add_hp > 0 ? "+" : string.Empty) + add_hp.ToString());
                        return string.Format(BuffDisplay.show, numTxt);
                    }
                    else if (resultDatas[0].ext_list[0] == 1011)
                    {
                        //刷新攻击力
                        return string.Format(BuffDisplay.show, resultDatas[0].cur_atk);
                    }
                    else if (resultDatas[0].ext_list[0] == 1012)
                    {
                        //刷新生命值
                        return string.Format(BuffDisplay.show, resultDatas[0].cur_hp);
                    }
                    else if (BuffDisplay != null)
                    {
                        return BuffDisplay.show;
                    }
                    return string.Empty;
                }
            case 6:
                {
                    string showTxt = string.Empty;
                    // ext_list is read in pairs, and only odd indexes are looked up as buff
                    // display ids. For [a, 7, b, 9], ids 7 and 9 are looked up, and each removal
                    // text is followed by two spaces.
                    for (int i = 0; i < resultDatas[0].ext_list.Count; i++)
                    {
                        if (i % 2 != 0)
                        {
                            BuffDisplayConfig.buffdisplay BuffDisplay = BuffDisplayConfig.FindbuffdisplayById(resultDatas[0].ext_list[i], false);
                            if (BuffDisplay != null)
                            {
                                showTxt += BuffDisplay.buff_remove_show + "  ";
                            }
                        }
                    }
                    return showTxt;
                }
        }
        // Any other type returns the plain localized text.
        return TextUtil.GetEffectTypeRecordDesc((MSG.EFFECT_TYPE)(int)resultDatas[0].e_type);
    }
    /// <summary>
    /// 得到触发技能类型名称
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public static string GetBatleRecordTriggerTypeName(BattleRecordTriggerInfo info)
    {
        // Localized template per trigger type. SwapCard takes Param0, UseHeroCard takes Pos0, Move
        // takes Pos0 and Pos1, and Skill takes the skill's trigger condition name.
        string typeName = TextUtil.GetBatleRecordTriggerTypeName(info.TriggerType);
        if (info.TriggerType == BattleRecordTriggerType.SwapCard)
        {
            typeName = string.Format(typeName, info.Param0);
        }
        else if (info.TriggerType == BattleRecordTriggerType.UseHeroCard)
        {
            typeName = string.Format(typeName, info.Pos0);
        }
        else if (info.TriggerType == BattleRecordTriggerType.Move)
        {
            typeName = string.Format(typeName, info.Pos0, info.Pos1);
        }
        else if (info.TriggerType == BattleRecordTriggerType.Skill)
        {
            // The skill id comes from SkillResult, so Skill records read their SkillResult here.
            SkillConfig.skill skill = SkillConfig.FindskillById((int)info.SkillResult.skill_id, false);
            if(skill != null)
            {
                typeName = string.Format(typeName, (Define.SkillTriggerConditionType_Chinese)skill.trigger);
                // Triggers 3, 4 and 26 keep the bare name, and every other trigger gets
                // TextUtil.TriggerTxt appended. An unknown skill id gives an empty name.
                if (skill.trigger == 3 || skill.trigger == 4 || skill.trigger == 26)
                {

                }
                else
                {
                    typeName += TextUtil.TriggerTxt;
                }
            }
            else
            {
                typeName = string.Empty;
            }
        }
        return typeName;
    }
    /// <summary>
    /// Only Trigger and Target types produce a row; any other type returns null.
    /// </summary>
    public static BattleRecordItem CreateItem(UISinglePanel managerPanel, ItemPool pool, BattleRecordInfo info, List<BattleRecordInfo> childInfos, Transform parent)
    {
        BattleRecordItem battleRecordItem = null;
        if (info.BattleRecordItemType == BattleRecordItemType.Trigger)
        {
            battleRecordItem = _createItem(managerPanel, pool, info, childInfos, parent, "BattleRecordTriggerItem");
        }
        else if (info.BattleRecordItemType == BattleRecordItemType.Target)
        {
            battleRecordItem = _createItem(managerPanel, pool, info, childInfos, parent, "BattleRecordTargetItem");
        }
        return battleRecordItem;
    }
    private static BattleRecordItem _createItem(UISinglePanel managerPanel, ItemPool pool, BattleRecordInfo info, 
        List<BattleRecordInfo> childInfos, Transform parent, string itemname)
    {
        // Init must come before SetData, because SetData spawns child rows through the panel that
        // Init stores.
        BattleRecordItem battleRecordItem = pool.Spawn(itemname) as BattleRecordItem;
        battleRecordItem.Init(info.PlayerId, managerPanel as BattleRecordPanel);
        battleRecordItem.SetData(info, childInfos);
        battleRecordItem.transform.SetParent(parent);
        // Scale and position are reset after parenting. BattleRecordItem.SetData then overwrites
        // the position of each child with its stacking offset.
        battleRecordItem.transform.localScale = Vector3.one;
        (battleRecordItem.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        return battleRecordItem;
    }
}
