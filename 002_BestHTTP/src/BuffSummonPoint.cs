/*
 * Ties a summon-point effect to a map grid for one player. OnCreate reads the player id and an
 * optional effect skill id from the message. OnAdd and OnRemove convert the target's column and
 * row to a local grid index, then start or end that grid's summoner buff with the effect value.
 * _updateFx re-shows effects for summon-point buffs on the same grid.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;

public class BuffSummonPoint : BuffBase
{

    public int playerId;
    int buffSkillId;

    public BuffSummonPoint()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, MSG.msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
        // ext_list index 1 is the owning player id. Index 2, when present, is also handed to the
        // base as _buffFxSkillId.
        playerId = _msg.ext_list[1];
        if (_msg.ext_list.Count >= 3)
        {
            buffSkillId = _msg.ext_list[2];
            base._buffFxSkillId = buffSkillId;
        }
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        // The message position is passed as column then row, and BattleUtil turns it into a local
        // grid index.
        Vector2Int gridIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_msg.target.pos.column, (int)_msg.target.pos.row));

        SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(gridIndex);

        grid.ExcuteGridSummmonerBuff(playerId, _msg.e_value);
    }

    /// <summary>
    /// Used by _updateFx to tell whether another summon-point buff sits on the same grid.
    /// </summary>
    public Vector2Int GetGridIndex()
    {
        Vector2Int gridIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_msg.target.pos.column, (int)_msg.target.pos.row));
        return gridIndex;
    }

    public override void OnRemove()
    {
        base.OnRemove();

        Vector2Int gridIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_msg.target.pos.column, (int)_msg.target.pos.row));

        SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(gridIndex);

        // The grid may be absent at removal, in which case nothing is ended.
        if (grid != null)
        {
            grid.EndGridSummonerBuff(playerId, _msg.e_value);
        }
    }

    void _updateFx()
    {
        Vector2Int gridIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_msg.target.pos.column, (int)_msg.target.pos.row));

        SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(gridIndex);

        if (grid == null || grid.GridSummonPointBuff == null || grid.GridSummonPointBuff.BuffIds == null)
            return;

        int key;
        foreach (var key2 in grid.GridSummonPointBuff.BuffIds)
        {
            key = key2.Key;

            // Created per key, so it holds at most the single buff stored under that key, and only
            // when that buff is a BET_TrunCallPoint on this grid.
            List<BuffSummonPoint> list = new List<BuffSummonPoint>();
            if (_buffCtrl.Buffs.ContainsKey(key) && _buffCtrl.Buffs[key].BuffType == BUFF_EFFECT_TYPE.BET_TrunCallPoint)
            {
                BuffSummonPoint item = _buffCtrl.Buffs[key] as BuffSummonPoint;
                if (item != null)
                {
                    if (item.GetGridIndex() == gridIndex)
                        list.Add(item);
                }
            }
            // A buff whose player has the current round is re-shown first; otherwise the first one
            // in the list is.
            bool show = false;
            for (int i = 0; i < list.Count; i++)
            {
                if (BattleUtil.IsPlayerRound(list[i].playerId))
                {
                    list[i].ReShowFx();
                    show = true;
                    break;
                }
            }
            if (!show)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].ReShowFx();
                    break;
                }
            }
        }
    }
}
