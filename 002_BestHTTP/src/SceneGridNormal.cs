/*
 * Plain grid tile that switches off its collider after rendering when its static data forbids
 * moving onto it.
 */
using UnityEngine;

public class SceneGridNormal : SceneGrid
{
    public SceneGridNormal()
    {

    }

    public override void Init(BattleGridConfig.battlegrid data, BattleSceneConfig.battlescene sceneData)
    {
        base.Init(data, sceneData);
    }

    public override void Render(uint playerId,int param1 = 0)
    {
        base.Render(playerId,param1);
        if (!CanMoveByStaticData())
        {
            // This override only ever disables the collider; it never turns it back on.
            _collider.enabled = false;
        }
    }
}
