/*
 * Deals BattleUtil.KillFighterDamage to the default character on a hero-type target cell, or to
 * the cell's ancient when it has no default character, passing 0 as the health argument.
 */
using UnityEngine;

public class EFFECT_TYPE_KILLFIGHTER : EFFECT_BASE
{
    protected int _addHp;

    protected int _curHp;

    public EFFECT_TYPE_KILLFIGHTER() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        // Nothing is read beyond the base setup, because the damage amount is fixed.
        base.Init(data, skillId);
    }

    public override void Excute()
    {
        base.Excute();

        // 控制英雄数据
        // 控制水晶数据
        if (_data.target.t_type == (uint)TARGET_TYPE.TARGET_HERO)
        {
            // Any target type other than Hero calls End at once, so the effect chain is not left
            // waiting on it.
            var sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(BattleUtil.GetLocalGridIndex(new Vector2Int((int)_data.target.pos.column, (int)_data.target.pos.row)));
            if (sceneGrid != null && sceneGrid.GetDefaultCharacter() != null)
            {
                // End is passed as the OnHit callback, so this effect finishes only when the hit
                // reports completion and not at the end of Excute.
                sceneGrid.GetDefaultCharacter().OnHit(BattleUtil.KillFighterDamage, 0, End, false, true, false);
            }
            else if (sceneGrid != null && sceneGrid.GetAncient() != null)
            {
                sceneGrid.GetAncient().OnHit(BattleUtil.KillFighterDamage, 0, End, false, true, false);
            }
            else
            {
                RENMERIODebuger.LogError("没有找到TargetData的格子或者英雄或者水晶");
                End();
            }
        }
        else
        {
            End();
        }
    }
}
