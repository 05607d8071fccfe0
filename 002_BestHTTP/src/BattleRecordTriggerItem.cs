/*
 * Record row for a triggering action such as a card use, move, attack or skill. SetData runs the
 * base child setup, fills a zero CardId from the skill result's target, then calls UpdateUI.
 * UpdateUI sets the action icon, the card title and portrait or the summoner frame, and the
 * description. The description is the trigger type's formatted name, unless an extra effect result
 * is attached, in which case that result's effect text replaces it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;
using ProtoBuf;
using MSG;
using TMPro;
using static Define;
/// <summary>
/// 触发器
/// </summary>
public class BattleRecordTriggerItem : BattleRecordItem
{
    /// <summary>
    /// 图标
    /// </summary>
    public Image RecordIconImg;

    public BattleRecordTriggerInfo _battleRecordTriggerInfo;

    public string name = "BattleRecordTriggerItem";

    public override void Init(uint playerId, BattleRecordPanel managerPanel)
    {
        base.Init(playerId, managerPanel);
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="battleRecordInfo"></param>
    public override void SetData(BattleRecordInfo battleRecordInfo, List<BattleRecordInfo> childBattleRecordInfos)
    {
        base.SetData(battleRecordInfo, childBattleRecordInfos);

        // CreateItem routes only Trigger-type records to this row, and the BattleRecordTriggerInfo
        // constructor sets that type.
        _battleRecordTriggerInfo = battleRecordInfo as BattleRecordTriggerInfo;
        if(_battleRecordTriggerInfo.SkillResult != null && _battleRecordTriggerInfo.SkillResult.target != null
            && battleRecordInfo.CardId == 0)
        {
            battleRecordInfo.CardId = _battleRecordTriggerInfo.SkillResult.target.t_id;
        }

        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        //图标处理
        RecordIconImg.sprite = BattleRecordUtil.GetRecordIcon(_battleRecordTriggerInfo.TriggerType);

        //卡牌处理
        bool foundCard = false;
        CardConfig.card card = CardConfig.FindcardById(_battleRecordTriggerInfo.CardId, false);
        if (card != null)
        {
            TitleTxt.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, card.id));
            Img.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/Card/" + card.pic + "_1");
            Img.SetNativeSize();
            // Trigger portraits sit at -35, where target rows use +35. The fallback below resets
            // the position to 0.
            Img.transform.localPosition = new Vector3(-35, 0, 0);
            Img.transform.localScale = Vector3.one;
            foundCard = true;
        }
        if (!foundCard)
        {
            TitleTxt.text = " ";
            Img.sprite = BattleUtil.GetSummonerLongFrameSprite(_playerId);
            Img.SetNativeSize();
            Img.transform.localPosition = new Vector3(-35, 0, 0);
            Img.transform.localScale = Vector3.one;
            Img.color = new Color(1, 1, 1, 1);
        }
 
        if (Img.sprite == null)
        {
            Img.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/Card/110004_1");
            Img.SetNativeSize();
            Img.transform.localPosition = new Vector3(0, 0, 0);
            Img.transform.localScale = Vector3.one;
            Img.color = new Color(1, 1, 1, 1);
        }

        //文字处理
        DescTxt.text = BattleRecordUtil.GetBatleRecordTriggerTypeName(_battleRecordTriggerInfo);
        // ExternResult, when present, overrides the trigger-type name set just above.
        if (_battleRecordTriggerInfo.ExternResult != null)
        {
            DescTxt.text = BattleRecordUtil.GetEffectTypeRecordDesc(_battleRecordTriggerInfo.ExternResult);
        }
    }
}
