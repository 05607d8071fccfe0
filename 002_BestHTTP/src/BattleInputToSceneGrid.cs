/*
 * Turns pointer input on battle map grids into grid callbacks, UI messages and grid highlighting
 * for one player. Touch, click and long-touch are dropped unless the round has begun, operation is
 * not banned and the Lock_TeXie1 flag is clear. Otherwise the base class records touch state, the
 * grid's own handlers run, and a UI message is broadcast. Selecting a character repaints every
 * grid as movable, swappable, attackable or normal, using BattleUtil.JudgeCanMove and the states
 * of the grid's occupants; any other selection clears the highlights. Entering a grid can turn the
 * battle curve green, and leaving one turns it red.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleInputToSceneGrid : BattleInputToSomeThing
{
    public override void SetData(BattleInputBase battleInputBase)
    {
        base.SetData(battleInputBase);
        _poolObjType = POOLOBJ_TYPE.SCENE_GRID;
    }

    public override void OnTouch(IPoolObject obj, bool isVirtual = false)
    {
        // The same three gates guard OnClick and OnLongTouch, so no base bookkeeping or grid
        // handler runs outside an active, unlocked round.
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

        // The broadcast comes after the base call, so listeners see the touch already delivered to
        // the grid and the long-touch state reset; isVirtual is passed through unchanged.
        Messenger.Broadcast<uint, IPoolObject, bool>(MSG_UI.ON_TOUCH_IN_FIELD.ToString(), _playerId, obj, isVirtual);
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
        Messenger.Broadcast(MSG_UI.CLICK_SCENE_GRID.ToString());
        // After a click the arrow curve is hidden, once listeners have been notified.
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
    }

    public override void OnSetCurSelectObj(IPoolObject obj, bool monitor = false)
    {
        base.OnSetCurSelectObj(obj, monitor);
        CharacterBase curSelectCharacter = obj as CharacterBase;
        if (curSelectCharacter != null)
        {
            List<SceneGrid> allGrids = Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids;
            SceneGrid selfSceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(curSelectCharacter.CharacterMoveBase.CurIndex);

            int flag = 0;
            // _temp starts at 0 on each call and is set to a distance only when the selection
            // changed, so re-selecting the same character passes distance 0 and false to every
            // ChangeGridState.
            _temp = 0;
            bool isNeedShow = false;

            _selectSame = false;

            CharacterBase charLast = null;
            charLast = Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[_playerId].LastSelect as CharacterBase;

            // The selection counts as the same only when the manager's last selection is a
            // character and is identical to its current one.
            if (charLast != null && Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[_playerId].CurSelect == charLast)
            {
                _selectSame = true;
            }

            for (int i = 0; i < allGrids.Count; i++)
            {
                if (!_selectSame)
                {
                    _temp = BattleUtil.DistanceByIndex(curSelectCharacter.CharacterMoveBase.CurIndex, allGrids[i].GridIndex);
                }
                // Code 1 is painted CanMove and code 2 CanSwap; any other value falls through to
                // the attack and normal checks.
                flag = BattleUtil.JudgeCanMove(curSelectCharacter, allGrids[i]);
                if (flag == 1)
                {
                    // In monitor mode a grid already in this state is left alone, so repeated
                    // refreshes do not call ChangeGridState again; the attack and normal branches
                    // have no such skip.
                    if (monitor && allGrids[i].GridStateType == GridStateType.CanMove)
                    {
                        continue;
                    }

                    // The third argument is true only when the selection changed, and _temp
                    // carries this grid's distance from the character.
                    allGrids[i].ChangeGridState(GridStateType.CanMove, _playerId, _selectSame ? false : true, _temp, false);
                    isNeedShow = true;
                }
                else if (flag == 2)
                {
                    if (monitor && allGrids[i].GridStateType == GridStateType.CanSwap)
                    {
                        continue;
                    }

                    allGrids[i].ChangeGridState(GridStateType.CanSwap, _playerId, _selectSame ? false : true, _temp, false);
                    isNeedShow = true;
                }
                else
                {
                    // The default character is checked before the ancient; the first one in an
                    // attackable or skill-targetable state marks the grid CanBeAttackChar, and the
                    // loop moves to the next grid.
                    if (allGrids[i].GetDefaultCharacter(false) != null)
                    {
                        if (allGrids[i].GetDefaultCharacter(false).CharacterOperateStateType == CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked ||
                            allGrids[i].GetDefaultCharacter(false).CharacterOperateStateType == CharacterOperateStateType.CanBeTakeSkilled)
                        {
                            allGrids[i].ChangeGridState(GridStateType.CanBeAttackChar, _playerId, _selectSame ? false : true, _temp, false);
                            continue;
                        }
                    }

                    if (allGrids[i].GetAncient() != null)
                    {
                        if (allGrids[i].GetAncient().CharacterOperateStateType == CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked ||
                            allGrids[i].GetAncient().CharacterOperateStateType == CharacterOperateStateType.CanBeTakeSkilled)
                        {
                            allGrids[i].ChangeGridState(GridStateType.CanBeAttackChar, _playerId, _selectSame ? false : true, _temp, false);
                            continue;
                        }
                    }

                    // The grid is empty or neither occupant can be targeted, so it returns to
                    // Normal.
                    allGrids[i].ChangeGridState(GridStateType.Normal, _playerId, _selectSame ? false : true, _temp, false);
                }
            }
        }
        else
        {
            // A non-character selection, including null, resets every grid except those in CanUse;
            // _selectSame and _temp keep whatever the last character selection left in them.
            List<SceneGrid> allGrids = Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids;
            for (int i = 0; i < allGrids.Count; i++)
            {
                if (allGrids[i].GridStateType != GridStateType.CanUse)
                {
                    allGrids[i].ChangeGridState(GridStateType.Normal, _playerId, _selectSame ? false : true, _temp, false);
                }
            }
        }
    }

    public override void OnEnter(IPoolObject obj)
    {
        base.OnEnter(obj);

        CharacterBase curSelectCharacter = _manager.CurSelect as CharacterBase;
        SceneGrid curSelectCharacterSceneGrid = obj as SceneGrid;
        // The curve turns green only while a character is selected and the entered grid gets a
        // nonzero JudgeCanMove code; otherwise its colour is left unchanged.
        if (curSelectCharacter != null && BattleUtil.JudgeCanMove(curSelectCharacter, curSelectCharacterSceneGrid) != 0)
        {
            _manager.OperateBehaviorArrow2.BattleCurve.ChangeColor(BattleCurve.LineColor.Green);
        }
    }

    public override void OnExit(IPoolObject obj)
    {
        base.OnExit(obj);

        // Leaving any grid turns the curve red, whether or not that grid was reachable.
        _manager.OperateBehaviorArrow2.BattleCurve.ChangeColor(BattleCurve.LineColor.Red);
    }

    private int _temp;
    private bool _selectSame;
}
