/*
 * Adds a buff from an effect result. The buff id comes from e_value, and Excute checks the target
 * before it calls BuffFactory.CreateBuff with the whole message and the skill id. The effect
 * always ends synchronously inside Excute, whether or not a buff was made.
 */
using UnityEngine;

public class EFFECT_TYPE_ADDBUFF : EFFECT_BASE
{
    private int _buffId;

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
        _buffId = _data.e_value;
    }

    public override void Excute()
    {
        base.Excute();

        SceneGrid sceneGrid = null;

        // sceneGrid stays null when there is no target position. With no target at all there is
        // nothing to attach the buff to, and the effect just ends.
        if (_data.target != null && _data.target.pos != null)
        {
            // The server's column and row are turned into the local grid index before the grid
            // lookup.
            sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(BattleUtil.GetLocalGridIndex(new Vector2Int((int)_data.target.pos.column, (int)_data.target.pos.row)));
        }

        if (_data.target == null)
        {
            End();
            return;
        }

        if (_data.target.t_type == ((uint)TARGET_TYPE.TARGET_HERO))
        {
            // A hero target needs both its grid and a character standing on it; if either is
            // missing, an error is logged and the effect ends without a buff.
            if (sceneGrid == null || sceneGrid.GetDefaultCharacter() == null)
            {
                RENMERIODebuger.LogError("没有找到TargetData的英雄");
                End();
                return;
            }

            BuffFactory.CreateBuff(_data, _skillId); 
        }
        else if (_data.target.t_type == ((uint)TARGET_TYPE.TARGET_GRID))
        {
            if (sceneGrid == null)
            {
                RENMERIODebuger.LogError("没有找到TargetData的格子");
                End();
                return;
            }
            BuffFactory.CreateBuff(_data, _skillId);
        }
        else if (_data.target.t_type == ((uint)TARGET_TYPE.TARGET_CARD))
        {
            // Card targets need no grid, so they reach the factory even when the target has no
            // position.
            BuffFactory.CreateBuff(_data, _skillId);
        }

        // Unknown target types also reach this line, and they add nothing.
        End();
    }
}
