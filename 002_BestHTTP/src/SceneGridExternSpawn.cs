/*
 * A scene grid cell that acts as an extra spawn point, whose state depends on trigger cells named
 * by id in the grid config. SetData rebuilds the SpawnPointData from three things: the cell's own
 * index, the trigger cells' indices looked up through the map, and the effect objects taken from
 * the spawned display object. The display refreshes whenever units finish moving, a hero is about
 * to die or a round starts. Each refresh marks each trigger occupied or not, records occupants'
 * group ids, sets CanSpawn and tints the trigger effects by camp. A separate pooled effect, chosen
 * by group, shows whether the cell can spawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneGridExternSpawn : SceneGrid
{
    private SpawnPointData _spawnPointData;
    public SpawnPointData SpawnPointData
    {
        get { return _spawnPointData; }
    }

    private List<int> _pointId = new List<int>();
    public List<int> PointId
    {
        get { return _pointId; }
    }

    private FxBase _canExternSpawnFx;

    private uint _externSpawnGroupId;

    private string _willExternSpawnFx;


    public override void Init(BattleGridConfig.battlegrid data, BattleSceneConfig.battlescene sceneData)
    {
        base.Init(data, sceneData);
    }

    public override void SetData()
    {
        base.SetData();
        // SetData can run again on the same cell, so effect objects from the previous data are
        // destroyed before the data is replaced.
        if (_spawnPointData != null &&
            _spawnPointData.Fxs != null &&
            _spawnPointData.Fxs.Count > 0)
        {
            for (int i = 0; i < _spawnPointData.Fxs.Count; i++)
            {
                Destroy(_spawnPointData.Fxs[i].gameObject);
            }
        }
        _spawnPointData = new SpawnPointData();
        // Config rows and columns start at 1 and grid indices start at 0, so column 3, row 5
        // becomes (2, 4).
        _spawnPointData.Index = new Vector2Int(_data.column - 1, _data.row - 1);
        _pointId.Clear();
        // Only the first list from the parsed parameter string is used, as the trigger cell ids.
        List<List<int>> temp = ToolUtils.GetSplitStringToInt(_data.pram_list);
        if (temp != null && temp.Count > 0 && temp[0] != null)
        {
            for (int i = 0; i < temp[0].Count; i++)
            {
                _pointId.Add(temp[0][i]);
            }
        }
        _spawnPointData.TriggerIndex = new List<Vector2Int>();
        for (int i = 0; i < _pointId.Count; i++)
        {
            SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGridById(_pointId[i]);
            _spawnPointData.TriggerIndex.Add(grid.GridIndex);
        }
        CreateOtherObj();
        _spawnPointData.Fxs = new List<GameObject>();
        // Effects are copied in the display's order. Refreshes pair Fxs[i] with trigger i, so the
        // display must hold one effect per trigger.
        if (_otherObj != null)
        {
            ExternSpawnDisplay spawn = _otherObj.GetComponent<ExternSpawnDisplay>();
            for (int i = 0; i < spawn.Fxs.Count; i++)
            {
                _spawnPointData.Fxs.Add(spawn.Fxs[i]);
            }
        }
        _spawnPointData.Init(this);
        UpdateSpawnPointDataDisplay();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), UpdateSpawnPointDataDisplay);
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), UpdateSpawnPointDataDisplay);
        Messenger.AddListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_START.ToString(), OnBattleRoundStart);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        // Removes the same three handlers that AddListener added, under the same message keys.
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), UpdateSpawnPointDataDisplay);
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), UpdateSpawnPointDataDisplay);
        Messenger.RemoveListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_START.ToString(), OnBattleRoundStart);
    }

    //触发点士兵检测
    public void OnBattleRoundStart(uint playerId)
    {
        UpdateSpawnPointDataDisplay();
    }

    //触发点士兵检测
    public void UpdateSpawnPointDataDisplay()
    {
        List<CharacterBase> result = new List<CharacterBase>();
        // Push[i] becomes true only when trigger cell i exists and has a default character on it.
        for (int i = 0; i < _spawnPointData.TriggerIndex.Count; i++)
        {

            SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(_spawnPointData.TriggerIndex[i]);
            if (grid != null)
            {
                CharacterBase chaHero = grid.GetDefaultCharacter();
                if (chaHero != null)
                {
                    _spawnPointData.Push[i] = true;
                }
                else
                {
                    _spawnPointData.Push[i] = false;
                }
                result.Add(chaHero);
            }
            else
            {
                _spawnPointData.Push[i] = false;
            }
        }
        // GroupIds is written only for occupied entries, so an entry keeps its earlier value when
        // its trigger empties.
        for (int i = 0; i < result.Count; i++)
        {
            if (result[i] != null)
            {
                _spawnPointData.GroupIds[i] = result[i].CharacterUtilData.GroupId;
            }
        }

        //是否存在空触发点
        bool isExistEmptyTriggerPoint = false;
        for (int i = 0; i < result.Count; i++)
        {
            if (result[i] == null)
            {
                isExistEmptyTriggerPoint = true;
                break;
            }
        }
        //是否存在不同势力的触发点
        bool isExistDifferentForceTriggerPoint = false;
        // Group mismatch is checked only when every entry is occupied. The nested loop compares
        // every pair and stops at the first pair with differing groups.
        if (!isExistEmptyTriggerPoint)
        {
            for (int i = 0; i < result.Count; i++)
            {
                for (int j = 0; j < result.Count; j++)
                {
                    if (result[i].CharacterUtilData.GroupId != result[j].CharacterUtilData.GroupId)
                    {
                        isExistDifferentForceTriggerPoint = true;
                        break;
                    }
                }
                if (isExistDifferentForceTriggerPoint)
                {
                    break;
                }
            }
        }
        //是否可以执行召唤
        bool isCanExecuteSpawn = true;
        // Spawning needs every trigger occupied and all occupants in one group: triggers held by
        // groups 1 and 1 allow it, but 1 and 2 do not. With no triggers, the loops do nothing and
        // CanSpawn is true.
        for (int i = 0; i < _spawnPointData.Push.Count; i++)
        {
            if (!_spawnPointData.Push[i])
            {
                isCanExecuteSpawn = false;
                break;
            }
        }
        if (isExistDifferentForceTriggerPoint)
        {
            isCanExecuteSpawn = false;
        }
        _spawnPointData.CanSpawn = isCanExecuteSpawn;

        for (int i = 0; i < _spawnPointData.Push.Count; i++)
        {
            SetMaterialValueLogic fx = _spawnPointData.Fxs[i].GetComponent<SetMaterialValueLogic>();
            // An occupied trigger's effect is tinted by whether its group equals the local
            // player's camp_id, with one color for the own camp and another otherwise. Empty
            // triggers get the _N_mask call with its first two arguments swapped.
            if (_spawnPointData.Push[i])
            {
                fx.SetMaterialColorValue("_TintColor", _spawnPointData.GroupIds[i] == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id ?
                    new Color(0.43529412f, 0.9490196f, 0.8784314f, 1f) : new Color(0.98039216f, 0.12156863f, 0.4627451f, 1f));
                fx.SetMaterialFloatValue("_N_mask", 0, 1, 1, null, false);
            }
            else
            {
                fx.SetMaterialFloatValue("_N_mask", 1, 0, 1, null, false);
            }
        }
    }


    public void OnUpdateMaybeSpawnPointDisplay(uint groupId, bool canSpawn, Transform parent)
    {
        _externSpawnGroupId = groupId;
        if (!canSpawn)
        {
            //关闭
            if (_canExternSpawnFx != null)
            {
                _canExternSpawnFx.Pool.UnSpawn(_canExternSpawnFx);
                _canExternSpawnFx = null;
            }
        }
        else
        {
            RENMERIODebuger.LogError("开始更新可召唤特效");
            // The local player's camp gets the self effect, and any other group gets the opponent
            // effect.
            if (_externSpawnGroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
            {
                _willExternSpawnFx = FxUtil.FxCanExternSpawnSelf;
            }
            else
            {
                _willExternSpawnFx = FxUtil.FxCanExternSpawnOppo;
            }
            ShowCanExternSpawnFx(parent);
        }
    }

    public void ShowCanExternSpawnFx(Transform parent)
    {
        // An effect whose object name differs from the wanted effect name goes back to its pool.
        // One with the same name is kept, so repeated calls do not respawn it.
        if (_canExternSpawnFx != null)
        {
            if (_canExternSpawnFx.name != _willExternSpawnFx)
            {
                _canExternSpawnFx.Pool.UnSpawn(_canExternSpawnFx);
                _canExternSpawnFx = null;
            }
        }
        if (_canExternSpawnFx != null && _canExternSpawnFx.name == _willExternSpawnFx)
        {
            return;
        }
        FxUtilData data = new FxUtilData();
        data.FxType = FxType.Normal;
        data.ParentTrans = parent;
        // The effect is created under the given parent at local height Height, with zero local
        // rotation.
        data.Pos = new Vector3(0, Height, 0);
        data.space = Space.Self;
        _canExternSpawnFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(_willExternSpawnFx, data) as FxBase;
        _canExternSpawnFx.transform.localEulerAngles = Vector3.zero;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (_spawnPointData != null &&
            _spawnPointData.Fxs != null &&
            _spawnPointData.Fxs.Count > 0)
        {
            for (int i = 0; i < _spawnPointData.Fxs.Count; i++)
            {
                // Each entry is checked because an effect object may already be destroyed by the
                // time this runs.
                if (_spawnPointData.Fxs[i] != null) Destroy(_spawnPointData.Fxs[i].gameObject);
            }
        }
    }

}
