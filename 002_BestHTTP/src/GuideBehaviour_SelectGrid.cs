/*
 * Guide step that has the local player move a card's hero to a configured grid cell. Init reads
 * the card id from GuideParam1 and the target cell from GuideParam2 and GuideParam3.
 * HandleTriggerCondition finds the local player's character for that card and records its cell and
 * reference for DelayTrigger and ShowFx. DelayTrigger allows only the source-to-target move and
 * greys the other panel, other characters and the scene, leaving hand cards and panel flags alone.
 * End lifts the restriction and resets tint. OnMove finishes the step when a hero-move message
 * reports the target cell.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选中某个格子
/// </summary>
public class GuideBehaviour_SelectGrid : GuideBehaviourBase
{
    /// <summary>
    /// Card id of the hero, from GuideParam1.
    /// </summary>
    private int _cardId;
    /// <summary>
    /// Target cell; (0,0) when GuideParam2 and GuideParam3 are both zero.
    /// </summary>
    private Vector2Int _index;
    /// <summary>
    /// Cell of the matched hero, recorded by HandleTriggerCondition and used as the allowed move's
    /// start.
    /// </summary>
    private Vector2Int _srcIndex;
    private CharacterBase _character;
    /// <summary>
    /// Set once Update has found the hero, ending its per-frame scan.
    /// </summary>
    private bool _battleCondition;
    /// <summary>
    /// Pooled pointer effect, recycled before a new one and in EndFx.
    /// </summary>
    private FxBase _fx;

    public GuideBehaviour_SelectGrid()
    {
    }

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);
        GuideBehaviourType = GuideBehaviourType.SelectGrid;
        _cardId = 0;
        _cardId = (int)_guideData.GuideParam1;
        _battleCondition = false;

        _index = Vector2Int.zero;
        _srcIndex = Vector2Int.zero;
        // Either non-zero parameter sets the cell, e.g. 0 and 5 give (0,5).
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
        // The payload is the destination cell of a hero move; OnMove compares it with _index.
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
        // The first character with card data, the configured card id and the local player's id is
        // taken.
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
        // Completion comes from OnMove calling HandleFinish, not from this check.
        return true;
    }

    public override void OnUserOperate(uint playerId)
    {
        base.OnUserOperate(playerId);
        
        // A set Lock_TeXie1 blocks triggering from user operations.
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }
        // Only the local player's operations trigger the step.
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            HandleTrigger();
        }
    }

    public override void OnTeXieStart()
    {
        base.OnTeXieStart();
        // Without a battle mode nothing triggers.
        if (Singleton<BattleManager>.Instance.BattleMode == null)
        {
            return;
        }
        // Triggers only in the local player's own round.
        if (Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            HandleTrigger();
        }
    }

    private void OnMove(Vector2Int index)
    {
        // Finishes only on an exact cell match, e.g. target (1,2) and move to (1,2).
        if (index.x == _index.x && index.y == _index.y)
        {
            HandleFinish();
        }
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();
        
        // Only the move from the recorded source cell to the target is allowed until End calls
        // CancleSetOnlyMovePoint.
        Singleton<BattleManager>.Instance.SceneControl.MapControl.ForceSetOnlyMovePoint(_srcIndex, _index);
        BattleUI battleUi = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
        // Greys the other panel at half brightness.
        ToolUtils.SetColor(battleUi.OtherPanel.gameObject, new Color(0.5f, 0.5f, 0.5f), true, true, 0);

        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            // Characters off the source cell fade to dark grey; the hero on it fades from grey to
            // white.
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
    }

    public override void End()
    {
        base.End();
        
        // Undoes the move restriction set in DelayTrigger.
        Singleton<BattleManager>.Instance.SceneControl.MapControl.CancleSetOnlyMovePoint();
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            // All characters go back to white, matching the reset of the scene model below.
            character.CharacterShaderBase.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1f), UnityEngine.Color.white, 0, 0);
        }
        SceneModelMono.Instance.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1f), UnityEngine.Color.white, 0, 0);
    }

    public override void Update()
    {
        base.Update();

        // Scans only until the hero is found; each match in that frame calls HandleTrigger.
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
        // No pointer until HandleTriggerCondition has recorded the hero.
        if (_character == null)
        {
            return;
        }
        BattleUI battleUi = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
        if (battleUi == null)
        {
            return;
        }
        // Hero and target-cell positions are mapped into battle-UI local space so the pointer runs
        // from the hero to the cell.
        UnityEngine.Vector3 p1 = BattleUtil.GetUILocalPosFromScene(_character.transform.position);
        SceneGrid sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(_index);
        UnityEngine.Vector3 p2 = BattleUtil.GetUILocalPosFromScene(sceneGrid.transform.position);
        FxUtilData data = new FxUtilData();
        data.ParentTrans = battleUi.Root; 
        data.Pos = p1;
        // Recycles any earlier pointer so only one is active.
        if (_fx != null)
        {
            Singleton<BattleManager>.Instance.SceneFxControl.Pool.UnSpawn(_fx);
            _fx = null;
        }
        Debug.LogError("GuideBehaviour_SelectGrid");
        _fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Guide_Mouse_OnOff_Fx.ToString(), data) as FxBase; 
        FxGuideDrag fxGuideDrag = _fx.GetComponent<FxGuideDrag>();
        // The drag animation needs the effect's FxGuideDrag component.
        if (fxGuideDrag != null)
        {
            fxGuideDrag.Play(data.Pos, p2);
        }
    }

    public override void EndFx()
    {
        base.EndFx();
        // Clearing _fx makes repeat calls do nothing.
        if (_fx != null) 
        {
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }
    }
} 
