/*
 * Checks the target of a buff-removal result against the local grid cell mapped from the server
 * column and row. It then hands the whole result data to BuffFactory.RemoveBuff and ends the
 * effect on every path.
 */
using UnityEngine;

public class EFFECT_TYPE_REMOVE_BUFF : EFFECT_BASE
{
    public EFFECT_TYPE_REMOVE_BUFF() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
    }

    public override void Excute()
    {
        base.Excute();

        // 控制英雄数据
        // 控制格子数据
       var sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(BattleUtil.GetLocalGridIndex(new Vector2Int((int)_data.target.pos.column, (int)_data.target.pos.row)));

        // Hero targets need a character on the cell; grid targets only need the cell to exist.
        if (_data.target.t_type == (uint)TARGET_TYPE.TARGET_HERO)
        {
            if (sceneGrid == null || sceneGrid.GetDefaultCharacter() == null)
            {
                RENMERIODebuger.LogError("没有找到TargetData英雄" + "\t列:" + _data.target.pos.column + "\t 行:" + _data.target.pos.row);
                End();
                return;
            }

            // RemoveBuff receives the full result data rather than the looked-up cell or
            // character.
            BuffFactory.RemoveBuff(_data);
        }
        else if (_data.target.t_type == (uint)TARGET_TYPE.TARGET_GRID)
        {
            if (sceneGrid == null)
            {
                RENMERIODebuger.LogError("没有找到TargetData格子" + "\t列:" + _data.target.pos.column + "\t 行:" + _data.target.pos.row);
                End();
                return;
            }

            BuffFactory.RemoveBuff(_data);
        }

        // Target types other than hero and grid reach this point with no removal attempted.
        End();
    }
}
