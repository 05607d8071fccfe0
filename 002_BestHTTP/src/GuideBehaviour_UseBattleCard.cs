/*
 * Guide step that has the local player play one hand card, given by GuideParam1, optionally onto a
 * cell from GuideParam2 and GuideParam3 and limited to a target card from GuideParam4.
 * HandleTriggerCondition looks for that card among the battle UI's card items and passes only when
 * its idle state reports IdleComplete, recording the item for ShowFx and the drag handlers.
 * Triggering comes from draw-to-hand and idle-complete messages, user operations and OnTeXieStart.
 * Show, run from DelayTrigger or a successful idle-complete trigger, leaves only the card usable,
 * tints the scene and restricts the spawn cell; End undoes the tint, spawn and target limits.
 * OnPlayUseCardAnimSelf marks the card as used, which HandleOverCondition reports.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 使用战斗卡牌
/// </summary>
public class GuideBehaviour_UseBattleCard : GuideBehaviourBase
{
    /// <summary>
    /// Set when the play animation of the configured card starts; HandleOverCondition returns it.
    /// </summary>
    private bool _used;
    private int _cardId;
    /// <summary>
    /// Cell the card is to be played on; (0,0) means no spawn restriction in Show and End.
    /// </summary>
    private Vector2Int _index;
    /// <summary>
    /// Last card item matched by HandleTriggerCondition; parent of the pointer and reference for
    /// drag messages.
    /// </summary>
    private BattleCardItem _battleCardItem;
    /// <summary>
    /// Card id that target selection is limited to; 0 means no limit.
    /// </summary>
    private int _targetCardId;
    private bool _onbattlecard;
    /// <summary>
    /// Guards Show so its UI changes apply once per trigger; cleared by DelayTrigger and End.
    /// </summary>
    private bool _show;
    /// <summary>
    /// Pooled pointer effect, recycled before a new one and in EndFx.
    /// </summary>
    private FxBase _fx;
    
    public GuideBehaviour_UseBattleCard()
    {
    }

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);
        GuideBehaviourType = GuideBehaviourType.UseBattleCard;
        _used = false;

        _cardId = 0;
        _cardId = (int)_guideData.GuideParam1;

        // The cell is assigned only when either parameter is non-zero, e.g. 2 and 0 give (2,0).
        if (_guideData.GuideParam2 !=0 || _guideData.GuideParam3 !=0 )
        {
            _index = new Vector2Int((int)_guideData.GuideParam2, (int)_guideData.GuideParam3);
        }
        _onbattlecard = false;
        _targetCardId = (int)_guideData.GuideParam4;
    }

    public override bool AddListener()
    {
        if (!base.AddListener())
        {
            return false;
        }
        // All five handlers must be removed in ReleaseListener with the same message names.
        Messenger.AddListener<BattleCard>(MSG_UI.MSG_UI_ON_DRAW_CARD_TO_HAND.ToString(), OnDrawCardToHand);
        Messenger.AddListener<BattleCard>(MSG_UI.BATTLE_CARD_IDLE_COMPLETE.ToString(), OnBattleCardIdleComplete);
        Messenger.AddListener<BattleCard>(MSG_UI.MSG_UI_ON_PLAY_USE_CARD_ANIM_SELF.ToString(), OnPlayUseCardAnimSelf);
        Messenger.AddListener<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_ENTER.ToString(), OnBattleCardDragEnter);
        Messenger.AddListener<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_EXIT.ToString(), OnBattleCardDragExit);
        return true;
    }

    public override bool ReleaseListener()
    {
        if (!base.ReleaseListener())
        {
            return false;
        }
        Messenger.RemoveListener<BattleCard>(MSG_UI.MSG_UI_ON_DRAW_CARD_TO_HAND.ToString(), OnDrawCardToHand);
        Messenger.RemoveListener<BattleCard>(MSG_UI.BATTLE_CARD_IDLE_COMPLETE.ToString(), OnBattleCardIdleComplete);
        Messenger.RemoveListener<BattleCard>(MSG_UI.MSG_UI_ON_PLAY_USE_CARD_ANIM_SELF.ToString(), OnPlayUseCardAnimSelf);
        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_ENTER.ToString(), OnBattleCardDragEnter);
        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_EXIT.ToString(), OnBattleCardDragExit);
        return true;
    }

    public override bool HandleTriggerCondition()
    {
        // With no battle UI open the step cannot trigger.
        BattleUI battleUi = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
        if (battleUi == null)
        {
            return false;
        }
        for (int i = 0; i < battleUi.BattleCardsPanel._allBattleCardItems.Count; i++)
        {
            BattleCardItem battleCardItem = battleUi.BattleCardsPanel._allBattleCardItems[i];
            // Each item with the card id is recorded, but the check passes only once one of them
            // is idle and finished with its idle state.
            if (battleCardItem.BattleCard.Card.card.id == _cardId)
            {
                _battleCardItem = battleCardItem;
                BattleCardIdleState battleCardState = battleCardItem.m_StateMachine.CurrentState as BattleCardIdleState;
                if (battleCardState != null && battleCardState.IdleComplete)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override bool HandleOverCondition()
    {
        if (_used)
        {
            return true;
        }
        return false;
    }

    public void OnDrawCardToHand(BattleCard battleCard)
    {
        if (battleCard == null)
        {
            return;
        }
        // Reads the local player's hand area; any card in it with the configured id triggers, and
        // HandleTrigger's result is not used here.
        List<BattleCard> battleCards = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].AllBattleCards[Define.BattleCardAreaType.HandArea];
        for (int i = 0; i < battleCards.Count; i++)
        {
            if (battleCards[i].Card.card.id == _cardId)
            {
                HandleTrigger();
                break;
            }
        }
    }

    public void OnBattleCardIdleComplete(BattleCard battleCard)
    {
        if (battleCard == null)
        {
            return;
        }
        // Skips the check while _onbattlecard is set; Init and End clear it.
        if (_onbattlecard)
        {
            return;
        }
        List<BattleCard> battleCards = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].AllBattleCards[Define.BattleCardAreaType.HandArea];
        for (int i = 0; i < battleCards.Count; i++)
        {
            if (battleCards[i].Card.card.id == _cardId)
            {
                // Show runs only when HandleTrigger reports success, so the UI is not locked
                // before the card is idle.
                if (HandleTrigger())
                {
                    Show();
                }
                break;
            }
        }
    }

    public void OnPlayUseCardAnimSelf(BattleCard battleCard)
    {
        if (battleCard == null)
        {
            return;
        }
        // Any non-null card play calls HandleFinish, but only the configured card sets _used, e.g.
        // playing card 5 while guiding card 7 leaves _used false.
        if (battleCard.Card.card.id == _cardId)
        {
            _used = true;
        }
        HandleFinish();
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();
        _show = false;
        Show();
        // Target selection is limited only when GuideParam4 is non-zero; End always cancels the
        // limit.
        if (_targetCardId != 0)
        {
            Singleton<BattleManager>.Instance.BattleMode.SkillOperateControl.SetOnlySelectCardId(_targetCardId);
        }
    }

    public void Show()
    {
        if (_show)
        {
            return;
        }
        BattleUI battleUi = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
        // Re-enables the card panel's raycaster so the guided card can receive input.
        battleUi.BattleCardsPanel.GetComponent<GraphicRaycaster>().enabled = true;
        for (int i = 0; i < battleUi.BattleCardsPanel._allBattleCardItems.Count; i++)
        {
            // The configured card is enabled, given a raycaster and forced back to Idle; every
            // other card is greyed, loses its raycaster and is disabled.
            if (battleUi.BattleCardsPanel._allBattleCardItems[i].BattleCard.Card.card.id == _cardId)
            {
                GraphicRaycaster graphicRaycaster = battleUi.BattleCardsPanel._allBattleCardItems[i].GetComponent<GraphicRaycaster>();
                if (graphicRaycaster != null)
                {
                    graphicRaycaster.enabled = true;
                }
                battleUi.BattleCardsPanel._allBattleCardItems[i].enabled = true;
                battleUi.BattleCardsPanel._allBattleCardItems[i].ChangeState(BattleCardStateType.Idle, true);
            }
            else
            {
                battleUi.BattleCardsPanel._allBattleCardItems[i].OneCardItem.SetItemGray(true, true, 0);
                GraphicRaycaster graphicRaycaster = battleUi.BattleCardsPanel._allBattleCardItems[i].GetComponent<GraphicRaycaster>();
                if (graphicRaycaster != null)
                {
                    graphicRaycaster.enabled = false;
                }
                battleUi.BattleCardsPanel._allBattleCardItems[i].enabled = false;
            }
        }
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            // Characters on the play cell keep their colour; all others fade to dark grey.
            if (character.CharacterMoveBase.CurIndex != _index)
            {
                character.CharacterShaderBase.ChangeSceneColor(UnityEngine.Color.white, new Color(0.35f, 0.35f, 0.35f, 1f), 0, 999999f);
            }
        }
        SceneModelMono.Instance.ChangeSceneColor(UnityEngine.Color.white, new Color(0.35f, 0.35f, 0.35f, 1f), 0, 999999f);
        battleUi.BattleCardsPanel.BanClickItemToCurlUp = true;
        // Keeps the panel open so the card stays reachable while item clicks cannot curl it up.
        battleUi.BattleCardsPanel.CurlUp = false;
        // The spawn point is restricted only when a non-zero cell was configured.
        if (_index.x != 0 || _index.y != 0)
        {
            Singleton<BattleManager>.Instance.SceneControl.MapControl.ForceSetOnlySpawnPoint(_index);
        }
        _show = true;
    }

    public override void End()
    {
        // Cleared first so a later DelayTrigger can run Show again.
        _show = false;
        base.End();
        
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            // Mirrors Show by resetting only characters off the play cell.
            if (character.CharacterMoveBase.CurIndex != _index)
            {
                character.CharacterShaderBase.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1f), UnityEngine.Color.white, 0, 0);
            }
        }
        SceneModelMono.Instance.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1f), UnityEngine.Color.white, 0, 0);
        // Cancels the spawn restriction only when Show could have set it.
        if (_index.x != 0 || _index.y != 0)
        {
            Singleton<BattleManager>.Instance.SceneControl.MapControl.CancleSetOnlySpawnPoint();
        }
        Singleton<BattleManager>.Instance.BattleMode.SkillOperateControl.CancleOnlySelectCardId();
        _onbattlecard = false;
    }

    public override void OnUserOperate(uint playerId)
    {
        base.OnUserOperate(playerId);
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }
      
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            HandleTrigger();
        }
    }

    public override void OnTeXieStart()
    {
        base.OnTeXieStart();
        if (Singleton<BattleManager>.Instance.BattleMode == null)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            HandleTrigger();
        }
    }

    public override void ShowFx()
    {
        base.ShowFx();
         FxUtilData data = new FxUtilData();
        // With a card item, the pointer sits at the item's origin; with none, no parent is set.
        data.Pos = new Vector3(0, 0, 0); 
        if (_battleCardItem != null)
        {
            data.ParentTrans = _battleCardItem.transform;
        }
        // Recycles an earlier pointer so drag exit and repeat calls leave only one.
        if (_fx != null)
        {
            Singleton<BattleManager>.Instance.SceneFxControl.Pool.UnSpawn(_fx);
            _fx = null;
        }
        _fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Guide_Mouse_OnOff_Fx.ToString(), data) as FxBase; 
        FxGuideDrag fxGuideDrag = _fx.GetComponent<FxGuideDrag>();
        if (fxGuideDrag != null)
        {
            // Animates from the parent's origin to a fixed offset in the parent's local space.
            fxGuideDrag.Play(Vector3.zero, new Vector3(-50, 240, 0));
        }
    }

    public override void EndFx()
    {
        base.EndFx();
        if (_fx != null) 
        {
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }
    }
    
    public void OnBattleCardDragEnter(int cardId)
    {
        // Hides the pointer while the recorded card is being dragged.
        if (_battleCardItem != null && _battleCardItem.BattleCard.Card.card.id == cardId)
        {
            EndFx();
        }
    }
    
    public void OnBattleCardDragExit(int cardId)
    {
        // Brings the pointer back when the recorded card's drag exits.
        if (_battleCardItem != null && _battleCardItem.BattleCard.Card.card.id == cardId)
        {
            ShowFx();
        }
    }
    
    public void OnSelectTarget()
    {
    }
}
