/*
 * Tutorial step that makes the player attack a given grid cell with the character of one
 * particular card. Init reads the card id and the target cell from the guide row.
 * HandleTriggerCondition passes once the local player's character with that card is on the field,
 * and records that character's cell. Update, OnUserOperate and OnTeXieStart call HandleTrigger.
 * DelayTrigger limits the map to the single source-to-target attack, grays the UI and hand cards,
 * darkens every character except the two on those cells, and tells ProxyBattle which card alone
 * may attack. Any ON_BATTLE_AFTER_ATTACK message finishes the step, End undoes the map limit and
 * the colours, and ShowFx plays a drag hint from the source to the target.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 指定卡牌 攻击召唤者
/// </summary>
public class GuideBehaviour_AttackHero : GuideBehaviourBase
{
    /// <summary>
    /// Card table id of the character that must attack, taken from Param1.
    /// </summary>
    private int _cardId = 0;
    private CharacterBase _character = null;
    private Vector2Int _index = Vector2Int.zero;
    /// <summary>
    /// Cell of the attacking character, captured by HandleTriggerCondition.
    /// </summary>
    private Vector2Int _srcIndex = Vector2Int.zero;
    /// <summary>
    /// Set once Update has seen the character, so later frames stop searching.
    /// </summary>
    private bool _battleCondition = false;

    /// <summary>
    /// The drag-hint effect currently shown; it goes back to its pool before a new one is created
    /// and in EndFx.
    /// </summary>
    private FxBase _fx;

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);

        GuideBehaviourType = GuideBehaviourType.AttackHero;

        _battleCondition = false;

        _cardId = 0;
        _cardId = (int)_guideData.GuideParam1;

        _index = Vector2Int.zero;
        _srcIndex = Vector2Int.zero;

        if (_guideData.GuideParam2 != 0 || _guideData.GuideParam3 != 0)
        {
            // Target cell. For example, Param2 3 and Param3 1 give (3, 1); when both are zero the
            // cell stays (0, 0).
            _index.x = (int)_guideData.GuideParam2;
            _index.y = (int)_guideData.GuideParam3;
        }

        _character = null;
    }

    public override bool AddListener()
    {
        if (!base.AddListener())
        {
            return false;
        }

        Messenger.AddListener<Vector2Int, int>(MSG_BATTLE.ON_BATTLE_AFTER_ATTACK.ToString(), OnAttack);

        return true;
    }

    public override bool ReleaseListener()
    {
        if (!base.ReleaseListener())
        {
            return false;
        }

        Messenger.RemoveListener<Vector2Int, int>(MSG_BATTLE.ON_BATTLE_AFTER_ATTACK.ToString(), OnAttack);

        return true;
    }

    public override bool HandleTriggerCondition()
    {
        // Uses the first character whose card id is _cardId and whose owner is the local player;
        // it supplies the source cell and the character that ShowFx uses. No match means the step
        // cannot start yet.
        for (int i = 0; i < BattleManager.Instance.SceneCharacterControl.AllCharacters.Count; ++i)
        {
            CharacterBase ccharacter = BattleManager.Instance.SceneCharacterControl.AllCharacters[i];
            if (ccharacter.CardData != null && ccharacter.CardData.id == _cardId
                 && ccharacter.CharacterUtilData.PlayerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
            {
                _srcIndex = ccharacter.CharacterMoveBase.CurIndex;
                _character = ccharacter;
                return true;
            }
        }

        return false;
    }

    public override bool HandleOverCondition()
    {
        // Always true; the actual completion comes from OnAttack.
        return true;
    }

    public override void OnUserOperate(uint playerId)
    {
        base.OnUserOperate(playerId);

        // Operations are ignored while Lock_TeXie1 is set; otherwise only the local player's
        // operations retry the trigger.
        if (BattleManager.Instance.Lock_TeXie1)
        {
            return;
        }

        if (playerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
        {
            HandleTrigger();
        }
    }

    public override void OnTeXieStart()
    {
        base.OnTeXieStart();

        // A TeXie start retries the trigger only when a battle mode exists and it is the local
        // player's own round.
        if (BattleManager.Instance.BattleMode == null)
        {
            return;
        }

        if (BattleManager.Instance.BattleMode.IsSelfRound)
        {
            HandleTrigger();
        }
    }

    private void OnAttack(Vector2Int index, int skillId)
    {
        // Both arguments are ignored, so an attack from any cell with any skill finishes the step.
        HandleFinish();
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();

        // Restricts the map so that the only allowed attack is from the source cell to the target
        // cell, then refreshes the local player's current selection.
        BattleManager.Instance.SceneControl.MapControl.ForceSetOnlyAttackPoint(_srcIndex, _index);
        BattleManager.Instance.BattleMode.RefreshCurSelect(ProxyRoom.Instance.GetMyPlayerData().player_id);


        BattleUI ui = UIManager.Instance.GetCurUI(UIType.BattleUI) as BattleUI;

        // Grays the other panel to half brightness.
        ToolUtils.SetColor(ui.OtherPanel.gameObject, new Color(0.5f, 0.5f, 0.5f));

        // Every hand card is grayed, and its GraphicRaycaster, where present, is disabled so the
        // card stops receiving UI pointer events.
        for (int i = 0; i < ui.BattleCardsPanel._allBattleCardItems.Count; ++i)
        {
            ui.BattleCardsPanel._allBattleCardItems[i].OneCardItem.SetItemGray(true);

            GraphicRaycaster graphicRaycaster = ui.BattleCardsPanel._allBattleCardItems[i].GetComponent<GraphicRaycaster>();
            if (graphicRaycaster != null)
            {
                graphicRaycaster.enabled = false;
            }
        }

        for (int i = 0; i < BattleManager.Instance.SceneCharacterControl.AllCharacters.Count; ++i)
        {
            CharacterBase ccharacter = BattleManager.Instance.SceneCharacterControl.AllCharacters[i];

            // Characters on the source or target cell fade from dark gray (0.35) to white; all
            // other characters fade from white to dark gray, so only the two involved characters
            // stand out.
            if (ccharacter.CharacterMoveBase.CurIndex == _srcIndex || ccharacter.CharacterMoveBase.CurIndex == _index)
            {
                ccharacter.CharacterShaderBase.ChangeSceneColor(
                    new Color(0.35f, 0.35f, 0.35f, 1), Color.white, 0, 999999, 2, false);
            }
            else
            {
                ccharacter.CharacterShaderBase.ChangeSceneColor(
                    Color.white, new Color(0.35f, 0.35f, 0.35f, 1), 0, 999999, 2, false);
            }
        }

        // The scene model gets the same darkening as the uninvolved characters.
        SceneModelMono.Instance.ChangeSceneColor(Color.white, new Color(0.35f, 0.35f, 0.35f, 1), 0, 999999, 2, false);

        // Lets attack requests through, but only for the character of _cardId.
        Singleton<ProxyBattle>.Instance.BanReqAttack = false;
        Singleton<ProxyBattle>.Instance.OnlyHeroAttackCardId = _cardId;
    }

    public override void End()
    {
        base.End();


        // Lifts the map restriction, fades every character and the scene from dark gray back to
        // white, and then clears the card restriction by setting it to 0.
        BattleManager.Instance.SceneControl.MapControl.CancleSetOnlyAttackPoint();

        for (int i = 0; i < BattleManager.Instance.SceneCharacterControl.AllCharacters.Count; ++i)
        {
            CharacterBase ccharacter = BattleManager.Instance.SceneCharacterControl.AllCharacters[i];

            ccharacter.CharacterShaderBase.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1), Color.white, 0, 0, 2, false);
        }
        SceneModelMono.Instance.ChangeSceneColor(new Color(0.35f, 0.35f, 0.35f, 1), Color.white, 0, 0, 2, false);

        Singleton<ProxyBattle>.Instance.OnlyHeroAttackCardId = 0;
    }

    public override void Update()
    {
        base.Update();

        // Searches every frame until the local player's character with _cardId appears, then
        // triggers; the flag stops the search after that. Update does not set _character or
        // _srcIndex itself.
        if (_battleCondition)
        {
            return;
        }

        for (int i = 0; i < BattleManager.Instance.SceneCharacterControl.AllCharacters.Count; ++i)
        {
            if (BattleManager.Instance.SceneCharacterControl.AllCharacters[i].CardData != null &&
                BattleManager.Instance.SceneCharacterControl.AllCharacters[i].CardData.id == _cardId
                && BattleManager.Instance.SceneCharacterControl.AllCharacters[i].CharacterUtilData.PlayerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
            {
                _battleCondition = true;
                HandleTrigger();
            }
        }
    }

    public override void ShowFx()
    {
        base.ShowFx();
        

        // The hint needs the character recorded by HandleTriggerCondition; without it nothing is
        // shown.
        if (_character == null)
        {
            return;
        }

        BattleUI ui = UIManager.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
        if (ui == null)
        {
            return;
        }

        // The source and target world positions are converted to the UI's local space because the
        // effect is placed under the UI root.
        Vector3 findPos = BattleUtil.GetUILocalPosFromScene(_character.transform.position);

        // The target is the cell's default character, or the cell's ancient when there is none;
        // with neither, no hint is shown.
        CharacterBase grandHeroCharacter = BattleManager.Instance.SceneControl.MapControl.GetSceneGrid(_index).GetDefaultCharacter(false);
        if (grandHeroCharacter == null)
        {
            grandHeroCharacter = BattleManager.Instance.SceneControl.MapControl.GetSceneGrid(_index).GetAncient();
        }

        if (grandHeroCharacter == null)
        {
            return;
        }

        Vector3 targetPos = BattleUtil.GetUILocalPosFromScene(grandHeroCharacter.transform.position);


        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.ParentTrans = ui.Root;
        fxUtilData.Pos = findPos;

        // A hint from an earlier call goes back to the pool first, so only one hint exists at a
        // time.
        if (_fx != null)
        {
            BattleManager.Instance.SceneFxControl.Pool.UnSpawn(_fx);
            _fx = null;
        }

        _fx = BattleManager.Instance.SceneFxControl.CreateFx(FxUtil.Guide_Mouse_OnOff_Fx.ToString(), fxUtilData) as FxBase;

        // The drag animation plays only if the effect carries an FxGuideDrag component.
        FxGuideDrag fxGuideDrag = _fx.GetComponent<FxGuideDrag>();
        if (fxGuideDrag != null)
        {
            fxGuideDrag.Play(findPos, targetPos);
        }


    }

    public override void EndFx()
    {
        base.EndFx();

        // Returns the hint to the pool it came from and clears the reference, so a second call
        // does nothing.
        if (_fx != null)
        {
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }


    }





}
