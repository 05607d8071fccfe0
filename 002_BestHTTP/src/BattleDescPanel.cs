/*
 * Turns battle messages into description prompts and queues them on a single side panel. Each
 * listener either builds a BattleDescInfo or forwards one, then hands it to the panel that
 * _getPanel returns for a Small or Big level type. The index returned for the local player's card
 * or skill target-selection prompt is kept in _desc_onBattleCardToPrepare. Later failure, reset or
 * card-use messages use it to remove that prompt or shorten its life. Listeners are added and
 * removed as matching pairs, and the side panel gets each lifecycle call after the base class
 * does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class BattleDescPanel : UISinglePanel
{
    /// <summary>
    /// The only side panel; prompts for both players go into it.
    /// </summary>
    public BattleDescSidePanel_New BattleDescSidePanel_All;
    #region Context

    /// <summary>
    /// Index that Insert returned for the open target-selection prompt; 0 means none, because
    /// Insert numbers entries from 1.
    /// </summary>
    private int _desc_onBattleCardToPrepare;

    #endregion Context

    #region Private Method

    /// <summary>
    /// The self flag is not read: the shared panel is returned whenever its BattleDescLevelTypes
    /// list holds the requested type, otherwise null.
    /// </summary>
    BattleDescSidePanel _getPanel(bool self, BattleDescLevelType type)
    {
        if (BattleDescSidePanel_All.BattleDescLevelTypes.Contains(type))
        {
            return BattleDescSidePanel_All;
        }
        return null;
    }

    #endregion Private Method

    #region Event Override

    public override void Init()
    {
        base.Init();
        BattleDescSidePanel_All.Init();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Registers the local player's id and the opponent's id with the side panel before the
        // side panel builds its item pool.
        BattleDescSidePanel_All.AddData(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
        BattleDescSidePanel_All.AddData(Singleton<ProxyRoom>.Instance.OppoPlayerId);

        BattleDescSidePanel_All.OnLoad();
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        BattleDescSidePanel_All.OpenPanel(forceInit);
    }

    public override void AddListener()
    {
        base.AddListener();
        BattleDescSidePanel_All.AddListener();
        // Each subscription here has a RemoveListener in ReleaseListener with the same key and
        // handler; a mismatch would leave a handler attached after release.
        Messenger.AddListener<uint>(MSG_UI.ON_ZHANGLING_CARD_BY_MOVE.ToString(), OnZhanLingCard);
        Messenger.AddListener<uint>(MSG_UI.ON_ZHANGLING_FEI_BY_MOVE.ToString(), OnZhanLingFei);

        Messenger.AddListener<uint, int,int>(MSG_UI.SHOW_BATTLE_CARD_TO_PREBATTLE.ToString(), OnBattleCardDragEnd);
        // Two messages are bound to two overloads of OnBattleCardDragEnd; the generic type
        // arguments choose which overload is used.
        Messenger.AddListener<BattleDescInfo>(MSG_UI.SHOW_BATTLE_CARD_TO_SKILL.ToString(), OnBattleCardDragEnd);
        Messenger.AddListener<BattleDescInfo>(MSG_UI.MSG_UI_SKILLSHOW.ToString(), OnShowSkillDesc);
        Messenger.AddListener<int, int,int>(MSG_UI.MSG_TAKE_SKILL_SELECT_TARGET.ToString(), OnTakeSkillSelectTarget);
        Messenger.AddListener<int>(MSG_UI.BATTLE_CARD_BATTLE_FAILED.ToString(), OnBattleCardBattleFailed);
        Messenger.AddListener<bool>(MSG_UI.SKILL_OPERATE_RESET.ToString(), OnResetSkillOperate);
        Messenger.AddListener<uint,int,int>(MSG_UI.MSG_UI_ON_USE_CARD.ToString(), ShowCardInFiledItem);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        BattleDescSidePanel_All.ReleaseListener();

        Messenger.RemoveListener<uint>(MSG_UI.ON_ZHANGLING_CARD_BY_MOVE.ToString(), OnZhanLingCard);
        Messenger.RemoveListener<uint>(MSG_UI.ON_ZHANGLING_FEI_BY_MOVE.ToString(), OnZhanLingFei);

        Messenger.RemoveListener<uint, int, int>(MSG_UI.SHOW_BATTLE_CARD_TO_PREBATTLE.ToString(), OnBattleCardDragEnd);
        Messenger.RemoveListener<BattleDescInfo>(MSG_UI.SHOW_BATTLE_CARD_TO_SKILL.ToString(), OnBattleCardDragEnd);
        Messenger.RemoveListener<BattleDescInfo>(MSG_UI.MSG_UI_SKILLSHOW.ToString(), OnShowSkillDesc);
        Messenger.RemoveListener<int, int, int>(MSG_UI.MSG_TAKE_SKILL_SELECT_TARGET.ToString(), OnTakeSkillSelectTarget);
        Messenger.RemoveListener<int>(MSG_UI.BATTLE_CARD_BATTLE_FAILED.ToString(), OnBattleCardBattleFailed);
        Messenger.RemoveListener<bool>(MSG_UI.SKILL_OPERATE_RESET.ToString(), OnResetSkillOperate);
        Messenger.RemoveListener<uint,int,int>(MSG_UI.MSG_UI_ON_USE_CARD.ToString(), ShowCardInFiledItem);
    }

    public override void Update()
    {
        base.Update();
    }
    #endregion Event Override

    public void Insert(BattleDescType battleDescType, Int32 cardId = 0, Int32 cardLv = 0, Int32 skillId = 0)
    {
    }

    #region c_sharp

    void OnZhanLingFei(uint playerId)
    {
        BattleDescInfo info = new BattleDescInfo();
        info.PlayerId = playerId;
        info.BattleDescType = BattleDescType.ZiYuanZhanLing;
        // Occupation notices map to Small items and last 1.3 instead of the default 3.
        info.LiveTime = 1.3F;

        _getPanel(playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id, BattleDescLevelType.Small).Insert(info);
    }

    void OnZhanLingCard(uint playerId)
    {
        BattleDescInfo info = new BattleDescInfo();
        info.PlayerId = playerId;
        info.BattleDescType = BattleDescType.KaDianZhanLing;
        info.LiveTime = 1.3F;

        _getPanel(playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id, BattleDescLevelType.Small).Insert(info);
    }

    void OnShowSkillDesc(BattleDescInfo info)
    {
        // Skill descriptions arrive fully built and keep their own LiveTime, which defaults to 3.
        _getPanel(false, BattleDescLevelType.Big).Insert(info);
    }

    void OnTakeSkillSelectTarget(int cardId, int skillId,int cardLv)
    {
        BattleDescInfo info = new BattleDescInfo();
        info.PlayerId = Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id;
        info.BattleDescType = BattleDescType.TakeSkillSelectTarget;
        info.CardId = cardId;
        info.CardLv = cardLv;
        info.SkillId = skillId;
        // The -1 stays until ShowCardInFiledItem sets a finite value or the prompt is removed by
        // its index.
        info.LiveTime = -1;

        _desc_onBattleCardToPrepare =  _getPanel(true, BattleDescLevelType.Big).Insert(info);
    }

    void OnBattleCardDragEnd(uint playerid, int cardId, int level)
    {
        // Only the local player's drag produces a prompt.
        if (playerid == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            BattleDescInfo info = new BattleDescInfo();
            info.PlayerId = playerid;
            info.BattleDescType = BattleDescType.UseCardSelectTarget;
            info.CardId = cardId;
            info.CardLv = level;
            info.LiveTime = -1;

            _desc_onBattleCardToPrepare = _getPanel(true, BattleDescLevelType.Big).Insert(info);
        }
    }

    void OnBattleCardDragEnd(BattleDescInfo info)
    {
        if (info.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            _desc_onBattleCardToPrepare = _getPanel(true, BattleDescLevelType.Big).Insert(info);
        }
    }

    void OnBattleCardBattleFailed(int playerId)
    {
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id && _desc_onBattleCardToPrepare != 0)
        {
            // Remove only queues the index; the side panel drops or hides the entry on a later
            // Update. Setting the field to 0 prevents a second removal.
            _getPanel(true, BattleDescLevelType.Big).Remove(_desc_onBattleCardToPrepare);
            _desc_onBattleCardToPrepare = 0;
        }
    }

    void OnResetSkillOperate(bool butWatch)
    {
        // Unlike the failure handler, this checks no player and does not read butWatch.
        if (_desc_onBattleCardToPrepare != 0)
        {
            _getPanel(true, BattleDescLevelType.Big).Remove(_desc_onBattleCardToPrepare);
            _desc_onBattleCardToPrepare = 0;
        }
    }

    public void ShowCardInFiledItem(uint playerid, int cardId, int level)
    {
        if (playerid == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            if (_desc_onBattleCardToPrepare != 0)
            {
                BattleDescItem item = _getPanel(true, BattleDescLevelType.Big).Get(_desc_onBattleCardToPrepare);

                if (item != null && item.Using)
                {
                    // When the card is used, the waiting prompt's LiveTime becomes one past the
                    // item's current Timing, replacing -1. Prompts that are still queued or whose
                    // item is free are left alone.
                    item.LiveTime = item.Timing + 1f;
                }
            }
            // Runs for every card use by the local player, even when no prompt is stored.
            BattleUtil.ChangeSceneColorOver();
        }
    }
    #endregion c_sharp
}
