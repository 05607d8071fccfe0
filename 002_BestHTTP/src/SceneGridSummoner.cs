/*
 * Grid tile that reads its group number from the config parameter string and builds its extra
 * object on SetData.
 */
using UnityEngine;

public class SceneGridSummoner : SceneGrid
{
    public SceneGridSummoner()
    {

    }

    public override void Init(BattleGridConfig.battlegrid data, BattleSceneConfig.battlescene sceneData)
    {
        base.Init(data, sceneData);
        // When pram_list is not a whole number, TryParse fails and sets _group to 0.
        int.TryParse(_data.pram_list, out _group);
    }

    public override void SetData()
    {
        base.SetData();
        CreateOtherObj();
    }
}
