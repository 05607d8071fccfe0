/*
 * Handles character pool objects for one player. A touch in the None operate state sets the shared
 * selection, whose setter calls OnSetCurSelectObj here to give every character its select and
 * operate states. A long touch tracks whether the pointer is resting on another player's
 * character. OnEnter and OnExit, driven by BattleInputBase as the held pointer moves between
 * objects, show or hide the attackable highlight, recolour the arrow curve, and place pooled
 * pre-dead effects on characters predicted to die. CalToPopDeadFx sets the two effect fields and
 * the _deadSrc/_deadDst pair, and OnExit and OnRemoveBattle release them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleInputToCharacter : BattleInputToSomeThing
{
    #region param
    /// <summary>
    /// Last touched object as a CharacterBase; null when the touched object is not one.
    /// </summary>
    private CharacterBase _touchCharacter;

    private CharacterBase _longClickCharacter;

    private bool success = false;

    /// <summary>
    /// _enter and _enterOtherCharacter are set together by EnterOtherCharacter and cleared together
    /// by PopOtherCharacter.
    /// </summary>
    private bool _enter;
    private CharacterBase _enterOtherCharacter;

    /// <summary>
    /// Pooled effects created lazily by the FxPreDeadSrc and FxPreDeadDst getters; null means none
    /// is spawned.
    /// </summary>
    private FxBase _fxPreDeadSrc;
    private FxBase _fxPreDeadDst;

    private CharacterBase _deadSrc;
    private CharacterBase _deadDst;

    /// <summary>
    /// Scratch attack total written by _calHitterToPopDeadFx.
    /// </summary>
    private int _temp;
    #endregion

    #region multi inherit

    public BattleInputToCharacter()
    {
    }

    public override void SetData(BattleInputBase battleInputBase)
    {
        base.SetData(battleInputBase);
        _poolObjType = POOLOBJ_TYPE.CHARACTER;
        _deadSrc = null;
        _deadDst = null;
    }

    public override void OnTouch(IPoolObject obj, bool isVirtual = false)
    {
        if (!Singleton<BattleManager>.Instance.BattleMode.RoundBegin)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }

        base.OnTouch(obj, isVirtual);

        // The selection changes only in the None operate state. In other states a touch just
        // records _touchCharacter.
        if (Singleton<BattleManager>.Instance.SceneOperateControl.SceneOperateStateTypes[_playerId] == SceneOperateStateType.None)
        {
            // Setting CurSelect notifies all handlers, this one's OnSetCurSelectObj included, only
            // when the object differs from the current selection.
            _manager.CurSelect = obj;
            
            Messenger.Broadcast<uint, IPoolObject, bool>(
                MSG_UI.ON_TOUCH_IN_FIELD.ToString(), _playerId, obj, isVirtual);
        }

        // Recorded in every operate state, after any selection update.
        _touchCharacter = obj as CharacterBase;

        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.HandleTrigger();
    }

    public override void OnClick(IPoolObject obj)
    {
        if (!Singleton<BattleManager>.Instance.BattleMode.RoundBegin)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }
        base.OnClick(obj);

        Messenger.Broadcast(MSG_UI.CLICK_SCENE_CHARACTER.ToString());

        // Releases the hovered character so that the next long touch can enter again; the player
        // test is made on _longClickCharacter.
        if (_enterOtherCharacter != null)
        {
            if (_longClickCharacter.CharacterUtilData.PlayerId != _playerId)
            {
                PopOtherCharacter();
            }
        }

        // Hides the arrow curve on every click that passes the guards; OperateBehaviorArrow2 must
        // exist, which holds between OnEnterBattle and OnRemoveBattle.
        _manager.OperateBehaviorArrow2.BattleCurve.Hide();
    }

    public override void OnLongTouch(IPoolObject obj)
    {
        if (!Singleton<BattleManager>.Instance.BattleMode.RoundBegin)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }
        base.OnLongTouch(obj);
        // Example: holding on enemy A enters A. Sliding onto enemy B keeps A, because _enter is
        // still true, until a click or a long touch on a non-character object pops it.
        _longClickCharacter = obj as CharacterBase;
        if (_longClickCharacter == _touchCharacter)
        {
        }

        if (_longClickCharacter != null)
        {
            if (!_enter && _longClickCharacter.CharacterUtilData.PlayerId != _playerId && _enterOtherCharacter != _longClickCharacter)
            {
                EnterOtherCharacter(_longClickCharacter);
            }
        }
        else
        {
            if (_enterOtherCharacter != null)
            {
                if (_enterOtherCharacter.CharacterUtilData.PlayerId != _playerId)
                {
                    PopOtherCharacter();
                }
            }
        }
    }

    public override void OnEnter(IPoolObject obj)
    {
        base.OnEnter(obj);
        // success is reset on every enter, so green is applied only when this enter qualifies;
        // OnExit sets the curve back to red.
        success = false;
        var enterCharacter = obj as CharacterBase;
        var thisCharacter = _manager.CurSelect as CharacterBase;

        if (thisCharacter != null)
        {
            // Needs a selected character other than the entered one; enterCharacter is
            // dereferenced, so obj is expected to be a CharacterBase here.
            if (_manager.CurSelect != enterCharacter)
            {
                if (thisCharacter.CharacterUtilData.PlayerId != enterCharacter.CharacterUtilData.PlayerId
                    && BattleUtil.JudgeCanAttack(thisCharacter, enterCharacter.GetGrid()))
                {
                    Messenger.Broadcast<CharacterBase>(
                        MSG_UI.MSG_UI_CAN_BE_ATTACKED.ToString(), enterCharacter);

                    success = true;
                }

                // Runs for any different character, allies included; the same-group test inside
                // _calHitterToPopDeadFx then returns false for allies.
                CalToPopDeadFx(thisCharacter, enterCharacter);
            }
        }

        if (success)
        {
            _manager.OperateBehaviorArrow2.BattleCurve.ChangeColor(BattleCurve.LineColor.Green);
        }
    }

    public override void OnExit(IPoolObject obj)
    {
        base.OnExit(obj);

        // Effects go back to their pools before the arrow guard below, so they are released even
        // when no arrow exists.
        if (_fxPreDeadSrc != null)
        {
            _fxPreDeadSrc.Pool.UnSpawn(_fxPreDeadSrc);
            _fxPreDeadSrc = null;
        }
        if (_fxPreDeadDst != null)
        {
            _fxPreDeadDst.Pool.UnSpawn(_fxPreDeadDst);
            _fxPreDeadDst = null;
        }

        _deadSrc = null;
        _deadDst = null;

        // Covers exits after OnRemoveBattle, when the arrow is null.
        if (_manager == null || _manager.OperateBehaviorArrow2 == null || _manager.OperateBehaviorArrow2.BattleCurve == null)
        {
            return;
        }
        _manager.OperateBehaviorArrow2.BattleCurve.ChangeColor(BattleCurve.LineColor.Red);
        Messenger.Broadcast<CharacterBase>(
            MSG_UI.MSG_UI_HIDE_CAN_BE_ATTACKED.ToString(), obj as CharacterBase);

        var thisCharacter = _manager.CurSelect as CharacterBase;
        if (thisCharacter != null)
        {
            // The selected character's own highlight is hidden too, unless it is the object being
            // exited.
            if (_manager.CurSelect != obj)
            {
                Messenger.Broadcast<CharacterBase>(
                    MSG_UI.MSG_UI_HIDE_CAN_BE_ATTACKED.ToString(), thisCharacter);
            }
        }
    }

    private void EnterOtherCharacter(CharacterBase character)
    {
        _enter = true;
        _enterOtherCharacter = character;
    }

    private void PopOtherCharacter()
    {
        _enter = false;
        _enterOtherCharacter = null;
    }

    public override void OnSetCurSelectObj(IPoolObject obj, bool monitor = false)
    {
        base.OnSetCurSelectObj(obj, monitor);
        var character = obj as CharacterBase;

        // Every character first gets a base operate state from CanNormalAttack, selected or not;
        // _refreshCanBeAttack then overrides targets, so it must run after this loop.
        foreach (var character1 in Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters)
        {
            if(character1 == character)
            {
                character1.OnSelect();
            }
            else
            {
                character1.OnUnSelect();
            }
            if (character1.CharacterUtilData.CharacterEffState.CanNormalAttack)
            {
                character1.ChangeOperateStateType(CharacterOperateStateType.CanAttack);
            }
            else
            {
                character1.ChangeOperateStateType(CharacterOperateStateType.Normal);
            }
        }

        // A null or non-character selection leaves only the base states.
        if (character != null)
        {
            _refreshCanBeAttack(character);
        }

    }

    public void _refreshCanBeAttack(CharacterBase character)
    {
        var isAttack = false;
        foreach (var character1 in Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters)
        {
            CharacterBase dstCharacter = character1;
            // Every scene character is tested, the selected one included; characters that fail
            // keep the state the caller's loop gave them.
            isAttack = BattleUtil.JudgeCanAttack(character, dstCharacter);
            if (isAttack)
            {
                dstCharacter.ChangeOperateStateType(CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked);
            }
        }
    }

    public FxBase FxPreDeadSrc
    {
        get
        {
            // Reading the property spawns an effect when none exists, so even a read creates one.
            if(_fxPreDeadSrc == null)
            {
                _fxPreDeadSrc = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Pre_Dead.ToString(), new FxUtilData()) as FxBase;
            }
            return _fxPreDeadSrc;
        }
        set
        {
            // Assigning null returns the effect to its pool and hides it; a non-null value just
            // replaces the reference without releasing the old one.
            if(value == null)
            {
                if(_fxPreDeadSrc != null)
                {
                    _fxPreDeadSrc.Pool.UnSpawn(_fxPreDeadSrc);
                    _fxPreDeadSrc.gameObject.SetActive(false);
                    _fxPreDeadSrc = null;
                }
            }
            _fxPreDeadSrc = value;
        }
    }

    public FxBase FxPreDeadDst
    {
        get
        {
            if (_fxPreDeadDst == null)
            {
                _fxPreDeadDst = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Pre_Dead.ToString(), new FxUtilData()) as FxBase;
            }
            return _fxPreDeadDst;
        }
        set
        {
            if (value == null)
            {
                if (_fxPreDeadDst != null)
                {
                    _fxPreDeadDst.Pool.UnSpawn(_fxPreDeadDst);
                    _fxPreDeadDst.gameObject.SetActive(false);
                    _fxPreDeadDst = null;
                }
            }
            _fxPreDeadDst = value;
        }
    }

    private void CalToPopDeadFx(CharacterBase src,CharacterBase dst)
    {
        _deadSrc = src;
        _deadDst = dst;

        // The pair is stored before this check, so OnExit and OnRemoveBattle clear it either way.
        if (_deadDst == null || _deadSrc == null)
            return;

        // Forward check: can the selected character kill the entered one with a normal attack. If
        // so, the destination effect is parented to the target at local zero; if not, it is
        // released.
        if (_calHitterToPopDeadFx(_deadSrc, _deadDst))
        {
            FxPreDeadDst.gameObject.SetActive(true);
            FxPreDeadDst.transform.parent = _deadDst.transform;
            FxPreDeadDst.transform.localPosition = Vector3.zero;
        }
        else
        {
            FxPreDeadDst = null;
        }

        // Counterattack check with the roles swapped. The test compares sums of grid indices, not
        // distance: a target at (2,3) with sum 5 and an attacker at (3,3) with sum 6 differ by 1
        // and take this branch, as do (0,1) and (1,0) with a difference of 0.
        if (_deadDst.CardData != null && _deadDst.CardData.kind == 3)
        {
            //魔法攻击
            if(Mathf.Abs(
                _deadDst.CharacterMoveBase.CurIndex.x + _deadDst.CharacterMoveBase.CurIndex.y -
                (_deadSrc.CharacterMoveBase.CurIndex.x + _deadSrc.CharacterMoveBase.CurIndex.y)) <= 1)
            {
                // In this branch a false result releases the source effect, and the method returns
                // without reaching the check below.
                if (_calHitterToPopDeadFx(_deadDst, _deadSrc, _deadDst.CharacterUtilData.CharacterEffState.CanBackSkill))
                {
                    FxPreDeadSrc.gameObject.SetActive(true);
                    FxPreDeadSrc.transform.parent = _deadSrc.transform;
                    FxPreDeadSrc.transform.localPosition = Vector3.zero;
                }
                else
                {
                    FxPreDeadSrc = null;
                }
                return;
            }
        }

        // Here a false result leaves any existing source effect in place; OnExit releases it
        // later.
        if (_calHitterToPopDeadFx(_deadDst, _deadSrc, _deadDst.CharacterUtilData.CharacterEffState.CanBackSkill))
        {
            FxPreDeadSrc.gameObject.SetActive(true);
            FxPreDeadSrc.transform.parent = _deadSrc.transform;
            FxPreDeadSrc.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Returns true only when every test passes. Example: CurAttack 5 against CurHealth 5 gives 5 -
    /// 5 = 0, which is not below zero, so the health test counts it as a kill.
    /// </summary>
    private bool _calHitterToPopDeadFx(CharacterBase attacker, CharacterBase hitter,bool attackerFanJi = false)
    {
        _temp = attacker.CharacterUtilData.CurAttack;

        //计算被攻击角色附加的攻击力，fanjo
        if (attacker.CardData != null && attackerFanJi)
        {
            // Applies only with attackerFanJi set and CardData present. The first skill id in
            // (10000, 20000] adds the bonus for the attacker's level from the config found at id ×
            // 10; for example, id 10005 looks up 100050. The loop stops at that first match even
            // if no config is found, and levels outside 1 to 10 add nothing.
            List<int> skillIds = CardUtil.GetSkillIds(attacker.CardData, (int)attacker.CharacterUtilData.LevelId);
            for (var i = 0; i < skillIds.Count; i++)
            {
                if (skillIds[i] > 10000 && skillIds[i] <= 20000)
                {
                    //是攻击力技能
                    SkillEffectConfig.skilleffect config = SkillEffectConfig.FindskilleffectById(skillIds[i] * 10, false);
                    if (config != null)
                    {
                        if (attacker.CharacterUtilData.LevelId == 1)
                            _temp += config.eff_lv1;
                        else if (attacker.CharacterUtilData.LevelId == 2)
                            _temp += config.eff_lv2;
                        else if (attacker.CharacterUtilData.LevelId == 3)
                            _temp += config.eff_lv3;
                        else if (attacker.CharacterUtilData.LevelId == 4)
                            _temp += config.eff_lv4;
                        else if (attacker.CharacterUtilData.LevelId == 5)
                            _temp += config.eff_lv5;
                        else if (attacker.CharacterUtilData.LevelId == 6)
                            _temp += config.eff_lv6;
                        else if (attacker.CharacterUtilData.LevelId == 7)
                            _temp += config.eff_lv7;
                        else if (attacker.CharacterUtilData.LevelId == 8)
                            _temp += config.eff_lv8;
                        else if (attacker.CharacterUtilData.LevelId == 9)
                            _temp += config.eff_lv9;
                        else if (attacker.CharacterUtilData.LevelId == 10)
                            _temp += config.eff_lv10;
                    }
                    break;
                }
            }
        }

        if (_temp - hitter.CharacterUtilData.CurHealth < 0) return false;

        if (hitter.CharacterUtilData.CharacterEffState.DivineShield)
            return false;

        if (attacker.CharacterUtilData.CharacterEffState.Stun)
            return false;

        // The flag chooses which readiness test applies: BackSkilled blocks a counter, and
        // CanNormalAttack is required for a normal attack.
        if (attackerFanJi)
        {
            if (attacker.CharacterUtilData.CharacterEffState.BackSkilled)
            {
                return false;
            }
        }
        else
        {
            if (!attacker.CharacterUtilData.CharacterEffState.CanNormalAttack)
            {
                return false;
            }
        }

        // Only Hero attackers can yield a kill prediction.
        if (attacker.CharacterUtilData.CharacterType != CharacterType.Hero)
        {
            return false;
        }

        //为敌方单位
        if (attacker.CharacterUtilData.GroupId == hitter.CharacterUtilData.GroupId)
        {
            return false;
        }

        //不可阻挡情况下，不在攻击范围内
        if (attacker.HeroAttributeData.attack_scope + attacker.CharacterUtilData.AddAtkDis
            < BattleUtil.DistanceByIndex(attacker.CharacterMoveBase.CurIndex, hitter.CharacterMoveBase.CurIndex))
        {
            // Example: attack_scope 2 plus AddAtkDis 1 gives a reach of 3; a target at
            // DistanceByIndex 4 fails here, and one at 3 passes.
            return false;
        }

        // Checked on the attacker's card kind: a kind 3 attacker at distance exactly 1 gives no
        // prediction.
        if (attacker.CardData != null && attacker.CardData.kind == 3)
        {
            //魔法攻击
            if (BattleUtil.DistanceByIndex(attacker.CharacterMoveBase.CurIndex, hitter.CharacterMoveBase.CurIndex) == 1)
            {
                return false;
            }
        }

        return true;
    }

    public override void OnRemoveBattle()
    {
        // Releases both pooled effects and the pair, as OnExit does, so spawned effects are
        // returned when the battle is removed.
        base.OnRemoveBattle();

        if (_fxPreDeadSrc != null)
        {
            _fxPreDeadSrc.Pool.UnSpawn(_fxPreDeadSrc);
            _fxPreDeadSrc = null;
        }
        if (_fxPreDeadDst != null)
        {
            _fxPreDeadDst.Pool.UnSpawn(_fxPreDeadDst);
            _fxPreDeadDst = null;
        }

        _deadSrc = null;
        _deadDst = null;
    }
    #endregion
}
