/*
 * Record row for the target of an effect. SetData first runs the base child setup, then updates
 * the record from its effect result: a zero CardId is taken from the result's target, the owning
 * player comes from the result, and Die is set true only for HP and add-buff effects when cur_hp
 * is 0. UpdateUI then picks the title and portrait in order: a configured card, then a grid-cell
 * label, then an empty title with the player's summoner frame. A fixed card sprite is the last
 * fallback. An opponent's pick-card effect has its title and card hidden through the _esp flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NorlaLix;
using static Define;
/// <summary>
/// 目标
/// </summary>
public class BattleRecordTargetItem : BattleRecordItem
{
    public BattleRecordTargetInfo _battleRecordTargetInfo;
    /// <summary>
    /// Recomputed by HandleEsp on every UpdateUI. When true, the title is blanked and the fixed
    /// fallback sprite is used.
    /// </summary>
    private bool _esp = false;
    public string name = "BattleRecordTargetItem";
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

        // BattleRecordUtil.CreateItem routes records whose type is Target to this row, and the
        // BattleRecordTargetInfo constructor sets that type.
        _battleRecordTargetInfo = battleRecordInfo as BattleRecordTargetInfo;

        //比如【轻碰】卡牌id给的0，这里兼容一下
        if(_battleRecordTargetInfo.ResultData != null && _battleRecordTargetInfo.ResultData.target != null)
        {
            // Some effects send CardId 0, so the target's t_id is used instead. The change is
            // written into the shared record object, so it persists beyond this row.
            if (battleRecordInfo.CardId == 0)
            {
                battleRecordInfo.CardId = _battleRecordTargetInfo.ResultData.target.t_id;
            }

            // The row's player becomes the effect's player, which decides the self or opponent
            // background and the summoner frame.
            _battleRecordTargetInfo.PlayerId = (uint)_battleRecordTargetInfo.ResultData.player_id;
            _playerId = _battleRecordTargetInfo.PlayerId;
        }
        if (_battleRecordTargetInfo.ResultData.e_type == (uint)MSG.EFFECT_TYPE.EFFECT_TYPE_HP
                || _battleRecordTargetInfo.ResultData.e_type == (uint)MSG.EFFECT_TYPE.EFFECT_TYPE_ADDBUFF)
        {
            // Only HP and add-buff results can mark death; every other type forces Die false.
            _battleRecordTargetInfo.Die = _battleRecordTargetInfo.ResultData.cur_hp == 0 ? true : false;
        }
        else
        {
            _battleRecordTargetInfo.Die = false;
        }
        _battleRecordTargetInfo.Show_E_Type = _battleRecordTargetInfo.ResultData.e_type;
        _battleRecordTargetInfo.ExtParams = _battleRecordTargetInfo.ResultData.ext_list;

        // Called here because every field UpdateUI reads has just been set.
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        HandleEsp();
        //卡牌处理
        Vector2Int grid = new Vector2Int(0, 0);
        if (_battleRecordTargetInfo.ResultData != null && _battleRecordTargetInfo.ResultData.target != null
            && _battleRecordTargetInfo.ResultData.target.pos != null)
        {
            // The column/row from the message is converted to a local grid index before display.
            grid = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_battleRecordTargetInfo.ResultData.target.pos.column, (int)_battleRecordTargetInfo.ResultData.target.pos.row));
        }
        bool foundCard = false;
        if (_battleRecordTargetInfo.CardId != 0)
        {
            CardConfig.card card = CardConfig.FindcardById(_battleRecordTargetInfo.CardId, false);
            if (card != null)
            {
                if(_esp)
                {
                    TitleTxt.text = string.Empty;
                }
                else
                {                    
                    TitleTxt.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, card.id));
                }
                Img.sprite = UIPathDefines.GetSpriteByPath("Picture/Card/" + card.pic + "_1");                
                Img.SetNativeSize();
                Img.transform.localPosition = new Vector3(35, 0, 0);
                Img.transform.localScale = Vector3.one;
                // Cards of type 2 are drawn semi-transparent.
                if (card.type == 2)
                {
                    Img.color = new Color(1, 1, 1, 0.39607844f);
                }
                foundCard = true;
            }
        }
        else if (_battleRecordTargetInfo.ResultData != null && _battleRecordTargetInfo.ResultData.target != null
            && _battleRecordTargetInfo.ResultData.target.t_type == (uint)TARGET_TYPE.TARGET_GRID)
        {
            // The local index is zero-based, so one is added to each axis for display: local (2,0)
            // prints as (3,1).
            Vector2Int globalIndx = grid + new Vector2Int(1, 1);
            TitleTxt.text = string.Format(TextUtil.InGrid.ToString(), globalIndx.x, globalIndx.y);
        }
        else if (Singleton<ProxyBattle>.Instance.BattleUIDatas.ContainsKey((uint)_battleRecordTargetInfo.ResultData.player_id))
        {
            TitleTxt.text = string.Empty;
        }
        else
        {
            TitleTxt.text = string.Empty;
        }
        DescTxt.text = BattleRecordUtil.GetEffectTypeRecordDesc(_battleRecordTargetInfo.ResultData);

        // Without a card, the portrait is the summoner frame of _playerId, which SetData may have
        // replaced with the effect's player.
        if (!foundCard)
        {
            Img.sprite = BattleUtil.GetSummonerLongFrameSprite(_playerId);
            Img.SetNativeSize();
            Img.transform.localPosition = new Vector3(35, 0, 0);
            Img.transform.localScale = Vector3.one;
            Img.color = new Color(1, 1, 1, 1);
        }
 
        // Final fallback: a missing sprite or a hidden (_esp) row shows the fixed card sprite at
        // offset 0 with full opacity.
        if (Img.sprite == null || _esp)
        {
            Img.sprite = UIPathDefines.GetSpriteByPath("Picture/Card/110004_1");
            Img.SetNativeSize();
            Img.transform.localPosition = new Vector3(0, 0, 0);
            Img.transform.localScale = Vector3.one;
            Img.color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// Hides detail only when the row belongs to another player and the effect is pick-card. It
    /// runs before the title and sprite are chosen, so they see the current flag.
    /// </summary>
    public void HandleEsp()
    {
        _esp = false;
        if (_playerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            if(_battleRecordTargetInfo.ResultData.e_type == (uint)MSG.EFFECT_TYPE.EFFECT_TYPE_PICKCARD)
            {
                _esp = true;
            }
        }
    }
}
