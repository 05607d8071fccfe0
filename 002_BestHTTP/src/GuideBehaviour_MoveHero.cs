/*
 * Guide step that has the local player move one card's hero onto a configured grid cell. Init
 * reads the card id from GuideParam1 and the target cell from GuideParam2 and GuideParam3.
 * HandleTriggerCondition finds the local player's character for that card and records its current
 * cell and reference, which DelayTrigger and ShowFx then use. DelayTrigger allows only the
 * source-to-target move, greys the hand cards, other panel, other characters and scene, and lets
 * move requests through. End lifts the move restriction and resets character and scene tint.
 * OnMove, registered in AddListener, finishes the step when a hero-move message reports the target
 * cell; triggering comes from Update, OnUserOperate and OnTeXieStart.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 移动英雄
/// </summary>
public class GuideBehaviour_MoveHero : GuideBehaviourBase
{
    /// <summary>
    /// Card id of the hero to move, taken from GuideParam1.
    /// </summary>
    private int _cardId;
    /// <summary>
    /// Target cell; stays (0,0) when GuideParam2 and GuideParam3 are both zero.
    /// </summary>
    private Vector2Int _index;
    /// <summary>
    /// Cell the hero stood on when HandleTriggerCondition matched it; it is the start point of the
    /// allowed move and the cell kept un-greyed.
    /// </summary>
    private Vector2Int _srcIndex;
    private CharacterBase _character;
    /// <summary>
    /// Set the first time Update sees the hero on the field, so Update stops scanning and
    /// triggering afterwards.
    /// </summary>
    private bool _battleCondition;
    /// <summary>
    /// Pooled guide-pointer effect; a live one is returned to the pool before a new one is created
    /// and in EndFx.
    /// </summary>
    private FxBase _fx;

    public GuideBehaviour_MoveHero()
    {
    }

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);
        GuideBehaviourType = GuideBehaviourType.MoveHero;
        _cardId = 0;
        _cardId = (int)_guideData.GuideParam1;
        _battleCondition = false;

        _index = Vector2Int.zero;
        _srcIndex = Vector2Int.zero;
        // A cell is taken only when either parameter is non-zero, e.g. GuideParam2=3 and
        // GuideParam3=0 give (3,0), while 0 and 0 leave (0,0).
        if (_guideData.GuideParam2 != 0 || _guideData.GuideParam3 != 0)
        {
            _index = new Vector2Int((int)_guideData.GuideParam2 , (int)_guideData.GuideParam3);
        }

        _character = null;
    }

    public override bool AddListener()
    {
        if (!base.AddListener())
        {
            return false;
        }
        // The message carries the cell a hero moved to; ReleaseListener must remove this same
        // handler.
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_MOVE.ToString(), OnMove);
        return true;
    }

    public override bool ReleaseListener()
    {
        if (!base.ReleaseListener())
        {
            return false;
        }
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_MOVE.ToString(), OnMove);
        return true;
    }

    public override bool HandleTriggerCondition()
    {
        // The first character that has card data, the configured card id and the local player's id
        // wins; characters without CardData are skipped.
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            if (character.CardData != null && character.CardData.id == _cardId && character.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
            {
                _srcIndex = character.CharacterMoveBase.CurIndex;
                _character = character;
                return true;
            }
        }
        return false;
    }

    public override bool HandleOverCondition()
    {
        // No extra end check; completion is driven by OnMove calling HandleFinish.
        return true;
    }

    public override void OnTeXieStart()
    {
        base.OnTeXieStart();
        // Without a battle mode nothing triggers here.
        if (Singleton<BattleManager>.Instance.BattleMode == null)
        {
            return;
        }
        // Triggers only during the local player's own round.
        if (Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            HandleTrigger();
        }
    }

    public override void OnUserOperate(uint playerId)
    {
        base.OnUserOperate(playerId);
        
        // While Lock_TeXie1 is set, user operations do not trigger this step.
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }
        // Only operations by the local player trigger the step.
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            HandleTrigger();
        }
    }

    private void OnMove(Vector2Int index)
    {
        // Both coordinates must match, e.g. with target (2,4) a move to (2,4) finishes the step
        // and one to (2,3) is ignored.
        if (index.x == _index.x && index.y == _index.y)
        {
            HandleFinish();
        }
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();
        
        // Restricts map movement to the single move from the hero's recorded cell to the target;
        // End removes this with CancleSetOnlyMovePoint.
        Singleton<BattleManager>.Instance.SceneControl.MapControl.ForceSetOnlyMovePoint(_srcIndex, _index);
        BattleUI battleUi = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
        ToolUtils.SetColor(battleUi.OtherPanel.gameObject, new Color(0.5f, 0.5f, 0.5f), true, true, 0);
        // Every hand card is greyed and loses its raycaster, so no card can be picked while the
        // move is guided.
        for (int i = 0; i < battleUi.BattleCardsPanel._allBattleCardItems.Count; i++)
        {
            battleUi.BattleCardsPanel._allBattleCardItems[i].OneCardItem.SetItemGray(true, true, 0);
            
            GraphicRaycaster graphicRaycaster = battleUi.BattleCardsPanel._allBattleCardItems[i].GetComponent<GraphicRaycaster>();
            if (graphicRaycaster != null)
            {
                graphicRaycaster.enabled = false;
            }
        }
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            // Characters away from the source cell fade from white to dark grey, while the hero on
            // the source cell goes from grey to white so it stands out.
            if (character.CharacterMoveBase.CurIndex != _srcIndex)
            {
                character.CharacterShaderBase.ChangeSceneColor(UnityEngine.Color.white, new Color(0.35f, 0.35f, 0.35f, 1f), 0, 999999f);
            }
            else
            {
                character.CharacterShaderBase.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1f), UnityEngine.Color.white, 0, 999999f);
            }
        }
        SceneModelMono.Instance.ChangeSceneColor(UnityEngine.Color.white, new Color(0.35f, 0.35f, 0.35f, 1f), 0, 999999f);
        // Sets the card panel's curl flags so the panel stays curled up during the step.
        battleUi.BattleCardsPanel.BanClickItemToCurlUp = true;
        battleUi.BattleCardsPanel.CurlUp = true;
        // Move requests are let through so the guided move can be sent.
        Singleton<ProxyBattle>.Instance.BanReqMove = false;

        // Refreshes the current selection for the local player.
        Singleton<BattleManager>.Instance.BattleMode.RefreshCurSelect(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
    }

    public override void End()
    {
        base.End();
        
        // Reverses ForceSetOnlyMovePoint from DelayTrigger.
        Singleton<BattleManager>.Instance.SceneControl.MapControl.CancleSetOnlyMovePoint();
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            // Every character is reset from grey to white, including the hero that was already
            // white.
            character.CharacterShaderBase.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1f), UnityEngine.Color.white, 0, 0);
        }
        SceneModelMono.Instance.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1f), UnityEngine.Color.white, 0, 0);
    }

    public override void Update()
    {
        base.Update();

        // Runs the scan only until the hero is first found; if several characters match in that
        // frame, HandleTrigger is called for each.
        if (!_battleCondition)
        {
            for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
            {
                if (Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CardData != null && Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CardData.id == _cardId && Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
                {
                    _battleCondition = true;
                    HandleTrigger();
                }
            }
        }
    }

    public override void ShowFx()
    {
        base.ShowFx();
        // _character is set only by a successful HandleTriggerCondition, so no pointer is shown
        // before that.
        if (_character == null)
        {
            return;
        }
        BattleUI battleUi = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
        if (battleUi == null)
        {
            return;
        }
        // Hero and target-cell world positions are turned into battle-UI local positions, and the
        // pointer plays from p1 to p2.
        UnityEngine.Vector3 p1 = BattleUtil.GetUILocalPosFromScene(_character.transform.position);
        SceneGrid sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(_index);
        UnityEngine.Vector3 p2 = BattleUtil.GetUILocalPosFromScene(sceneGrid.transform.position);
        FxUtilData data = new FxUtilData();
        data.ParentTrans = battleUi.Root;
        data.Pos = p1;
        // A pointer left from an earlier ShowFx is recycled first, so repeated calls leave only
        // one.
        if (_fx != null)
        {
            Singleton<BattleManager>.Instance.SceneFxControl.Pool.UnSpawn(_fx);
            _fx = null;
        }
        _fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Guide_Mouse_OnOff_Fx.ToString(), data) as FxBase; 
        // The drag animation plays only if the effect carries an FxGuideDrag component.
        FxGuideDrag fxGuideDrag = _fx.GetComponent<FxGuideDrag>();
        if (fxGuideDrag != null)
        {
            fxGuideDrag.Play(data.Pos, p2);
        }
    }

    public override void EndFx()
    {
        base.EndFx();
        // Clearing _fx makes a second call do nothing.
        if (_fx != null) 
        {
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }
    }
}
