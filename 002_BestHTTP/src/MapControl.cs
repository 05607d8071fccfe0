/*
 * Builds and queries the battle board. BuildMap turns a list of grid config rows into pooled
 * SceneGrid objects and parents them under the scene's grid container. It also sizes a MapBuilder
 * from the last row's column and row, and that builder later answers path queries. RebuildMap
 * feeds the MapBuilder the cells blocked for one character, so it should run before GetPathIndex
 * or GetPathPosition. Lookups by index or id scan _allGrids in order. Three forced-point overrides
 * (spawn, move, attack) each pair a point with a flag; they are cleared on entering and leaving a
 * battle, and GetAllSpawnSceneGrid honours the spawn override before anything else.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapControl : IBattleControl
{
    /// <summary>
    /// Created in BuildMap and null until then, which is why GetMapWidth and GetMapHeight return 0
    /// before a map exists.
    /// </summary>
    private MapBuilder _mapBuilder;

    private GameObject _grideResource;
    /// <summary>
    /// A new pool is made on every BuildMap, and CreateGrid draws every grid from it;
    /// OnRemoveBattle clears it if one was made.
    /// </summary>
    private SceneGridPool _gridPool;

    private string _gridPath = "Prefabs/" + ResourceType.Scene + "/Grid";
    /// <summary>
    /// BuildMap appends to this list in config order and does not clear it first.
    /// </summary>
    private List<SceneGrid> _allGrids = new List<SceneGrid>();
    public List<SceneGrid> AllGrids
    {
        get { return _allGrids; }
        set{ _allGrids=value;}
    }
    /// <summary>
    /// Set from the last config row in BuildMap, so the rows are expected to end with the largest
    /// column and row.
    /// </summary>
    public int Width;
    public int Height;
    public MapControl()
    {

    }

    public void OnEnterBattle()
    {
        // Resets all three forced-point overrides so none carries over from an earlier battle.
        InitSetOnlySpawnPoint();
        InitSetOnlyMovePoint();
        InitSetOnlyAttackPoint();
    }

    public void OnRemoveBattle()
    {
        // The pool is null if BuildMap never ran in this battle.
        if (_gridPool != null)
        {
            _gridPool.Clear();
        }
        InitSetOnlySpawnPoint();
        InitSetOnlyMovePoint();
        InitSetOnlyAttackPoint();
    }

    public void Map()
    {

    }

    /// <summary>
    /// Chooses a pool key by grid_type: 0 normal, 1 summoner, 2 ancient, 3 card, 4 energy, 5 extra
    /// spawn. Any other value matches no branch and returns null. OnInit gives the grid its pool
    /// before Init applies the grid row and the scene row.
    /// </summary>
    public SceneGrid CreateGrid(BattleGridConfig.battlegrid data,BattleSceneConfig.battlescene sceneData)
    {

        SceneGrid retObj = null;
        if (data.grid_type == 0) //普通
        {
           retObj= _gridPool.Spawn("GridNormal") as SceneGrid;
        }
        else if (data.grid_type == 1) //召唤师
        {
            retObj = _gridPool.Spawn("GridSummoner") as SceneGrid;
        }
        else if (data.grid_type == 2) //远古神兵
        {
            retObj =_gridPool.Spawn("GridAncient") as SceneGrid;
        }
        else if (data.grid_type == 4) //能量点
        {
            retObj = _gridPool.Spawn("GridEnerge") as SceneGrid;
        }
        else if (data.grid_type == 3) //卡片
        {
            retObj = _gridPool.Spawn("GridCard") as SceneGrid;
        }
        else if (data.grid_type == 5) //额外创建地块
        {
            retObj = _gridPool.Spawn("GridExternSpawn") as SceneGrid;
        }

        if (retObj != null)
        {
            retObj.OnInit(_gridPool);
            retObj.Init(data,sceneData);
        }
        return retObj;
    }

    public void BuildMap(List<BattleGridConfig.battlegrid> datas,BattleSceneConfig.battlescene sceneData)
    {
        // An empty or null row list stops the build before any state changes.
        if (datas == null || datas.Count <= 0)
        {
            RENMERIODebuger.LogError("数据出错，创建地图失败");
            return;
        }
        // Example: if the last row has column 8 and row 6, then Width is 8, Height is 6, and the
        // MapBuilder is sized 8 by 6.
        Width= datas[datas.Count - 1].column;
        Height= datas[datas.Count - 1].row;
        _mapBuilder = new MapBuilder(Width, Height);
        _gridPool = new SceneGridPool();
        for (int i = 0; i < datas.Count; i++)
        {
            // The next line uses the result directly, so every row must carry a grid_type from 0
            // to 5.
            SceneGrid grid = CreateGrid(datas[i],sceneData);
            grid.transform.parent = BattleMono.Instance.SceneMono.GridMono.transform;
            grid.transform.localScale = Vector3.one;
            _allGrids.Add(grid); 
        }

        // This second pass starts only after every grid has been created and added to _allGrids;
        // each grid's SetDataLate runs right after its own SetData.
        for (int i = 0; i < _allGrids.Count;i++)
        {
            _allGrids[i].SetData();

            _allGrids[i].SetDataLate();
        }

    }

    public Vector3 GetGridPosition(Vector2Int gridIndex)
    {
       // GetSceneGrid returns null for an index that is not on the board; unlike GetCharPosition,
       // this method has no fallback.
       return GetSceneGrid(gridIndex).GridPos;
    }

    public Vector3 GetCharPosition(Vector2Int gridIndex)
    {
       var grid= GetSceneGrid(gridIndex);
        if (grid == null)
            return Vector3.zero;
        return GetSceneGrid(gridIndex).CharPos;
    }

    /// <summary>
    /// The path reflects whichever blocked cells the most recent RebuildMap passed to the
    /// MapBuilder.
    /// </summary>
    public List<Vector2Int> GetPathIndex(Vector2Int startIndex, Vector2Int endIndex)
    {
        return _mapBuilder.GetPath(startIndex, endIndex);
    }

    public List<Vector3> GetPathPosition(Vector2Int startIndex, Vector2Int endIndex)
    {
        // Each path cell becomes its character position, and a cell with no grid becomes
        // Vector3.zero.
        List<Vector3> retValue = new List<Vector3>();
        var end = _mapBuilder.GetPath(startIndex, endIndex);
        for (int i = 0; i < end.Count; i++) {
            retValue.Add(GetCharPosition(end[i]));
        }
        return retValue;
    }


    /// <summary>
    /// Linear scan that returns the first grid whose index matches, or null.
    /// </summary>
    public SceneGrid GetSceneGrid(Vector2Int gridIndex)
    {
        for (int i = 0; i < _allGrids.Count; i++)
        {
            if (_allGrids[i].GridIndex == gridIndex)
            {
                return _allGrids[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Shared buffer of blocked indices, cleared at the start of each RebuildMap; _tempCharacter is
    /// only the loop variable.
    /// </summary>
    private List<Vector2Int> _temp = new List<Vector2Int>();
    private CharacterBase _tempCharacter;
    /// <summary>
    /// Collects the cells that the given character may not path through and passes them to
    /// MapBuilder.ReBuildMap. With ignoreObstacle set, an empty list is passed, so no cell is
    /// blocked.
    /// </summary>
    public void RebuildMap(CharacterBase character, bool ignoreObstacle = false)
    {
        _temp.Clear();
        if (ignoreObstacle)
        {
            _mapBuilder.ReBuildMap(_temp);
            return;
        }
        //加入地图上所有的站位角色
        for (int i = 0; i < BattleManager.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            _tempCharacter = BattleManager.Instance.SceneCharacterControl.AllCharacters[i];

            // Only living characters are added, and only those of Normal type or opposing the
            // given character. Allied characters of other types leave their cell open. The
            // Contains check keeps each index once.
            if (_tempCharacter.CharacterUtilData.CharacterType == CharacterType.Normal || BattleUtil.IsOpponent(character, _tempCharacter))
            {
                if (!_temp.Contains(_tempCharacter.CharacterMoveBase.CurIndex)) {

                    if (!_tempCharacter.CharacterUtilData.IsDie())
                    {
                        _temp.Add(_tempCharacter.CharacterMoveBase.CurIndex);
                    }
                }
            }
        }
        //英雄不能攻击对方召唤师和数量大于1的地块
        for (int i = 0; i < _allGrids.Count;i++){

            // Blocks every summoner grid and every untyped grid whose static data forbids
            // movement; ancient grids are blocked only when their group differs from the
            // character's group.
            if (_allGrids[i].GridType == GridType.SummonerGrid
                || (_allGrids[i].GridType==GridType.None
                &&!_allGrids[i].CanMoveByStaticData())) {
                if (!_temp.Contains(_allGrids[i].GridIndex))
                {
                    _temp.Add(_allGrids[i].GridIndex);
                }
            }

            else if (character.CharacterUtilData.GroupId != _allGrids[i].Group
                && _allGrids[i].GridType == GridType.AncientGrid) {
                if (!_temp.Contains(_allGrids[i].GridIndex))
                {
                    _temp.Add(_allGrids[i].GridIndex);
                }
            }
        }
        // Before BuildMap the MapBuilder is null, and the collected list is then discarded.
        if (_mapBuilder != null)
        {
            _mapBuilder.ReBuildMap(_temp);
        }
    }

    public int GetMapWidth()
    {
        if (_mapBuilder == null) return 0;
        return _mapBuilder.Width;
    }

    public int GetMapHeight()
    {
        if (_mapBuilder == null) return 0;
        return _mapBuilder.Height;
    }

    /// <summary>
    /// Every grid receives the same state and player id, with false as the third argument.
    /// </summary>
    public void ChangeAllGridStateType(GridStateType gridStateType,uint playerId)
    {
        for (int i = 0; i < _allGrids.Count; i++)
        {
            _allGrids[i].ChangeGridState(gridStateType, playerId,false);
        }
    }

    /// <summary>
    /// Turns the colliders of the grid's occupant on or off: the default character if there is one,
    /// otherwise the ancient character. They are enabled for the Normal, CanSwap and
    /// CanBeAttackChar states and disabled for CanUse, CanMove and CanAssign. Any state not listed
    /// leaves legal at false.
    /// </summary>
    public void UpdateCharacterBoxStates(SceneGrid sceneGrid)
    {
        // Each list holds at most one character, so only one occupant is ever changed.
        List<CharacterBase> normalChars=new List<CharacterBase>();
        if (sceneGrid.GetDefaultCharacter(false) != null) {
            normalChars.Add(sceneGrid.GetDefaultCharacter(false));
        }

        List<CharacterBase> ancientChars = new List<CharacterBase>();
        if (sceneGrid.GetAncient() != null && sceneGrid.GetDefaultCharacter(false) == null)
        {
            ancientChars.Add(sceneGrid.GetAncient());
        }

        bool legal=false;
        if (sceneGrid.GridStateType == GridStateType.Normal)
        {
            legal = true;
        }
        else if(sceneGrid.GridStateType==GridStateType.CanUse)
        {
            legal = false;
        }
        else if (sceneGrid.GridStateType ==GridStateType.CanMove)
        {
            legal = false;
        }
        else if (sceneGrid.GridStateType ==GridStateType.CanSwap)
        {
            legal = true;
        }
        else if (sceneGrid.GridStateType ==GridStateType.CanBeAttackChar)
        {
            legal = true;
        }
        else if (sceneGrid.GridStateType ==GridStateType.CanAssign)
        {
            legal = false;
        }

        for (int i = 0; i < normalChars.Count; i++)
        {
            normalChars[i].SetBoxColliderEnable(legal, 10);
        }



        for (int i = 0; i < ancientChars.Count; i++)
        {
            ancientChars[i].SetBoxColliderEnable(legal, 10);
        }
    }

    /// <summary>
    /// Matches on the config row id; returns the first match or null.
    /// </summary>
    public SceneGrid GetSceneGridById(int id) {
        for (int i = 0; i < AllGrids.Count; i++) {
            if (AllGrids[i].Data.id == id) {
                return AllGrids[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取能出兵的格子
    /// </summary>
    /// <returns></returns>
    public List<SceneGrid> GetSpawnSceneGrid(uint playerId, bool onlyCanSpawn)
    {
        List<SceneGrid> sceneGrids = new List<SceneGrid>();
        for (int i = 0; i < _allGrids.Count; i++)
        {
            if (_allGrids[i].GridType == GridType.AncientGrid&&

                _allGrids[i].Group == ProxyRoom.Instance.GetPlayerData(playerId).camp_id) {

                if (onlyCanSpawn) {
                    if (_allGrids[i].GetDefaultCharacter(false) != null) {
                        continue;
                    }
                }
                sceneGrids.Add(_allGrids[i]);
            }
        }
        return sceneGrids;
    }

    /// <summary>
    /// While the flag is off, the point is reset to (0,0) and ignored.
    /// </summary>
    private bool _setOnlySpawnPoint = false;
    private Vector2Int _onlySpawnPoint =new Vector2Int();

    /// <summary>
    /// 关闭强制说定点出兵
    /// </summary>
    public void InitSetOnlySpawnPoint()
    {
        _setOnlySpawnPoint = false;
        _onlySpawnPoint=new Vector2Int();
    }
    /// <summary>
    ///强制指定一个点为出兵点(出兵鼓舞)
    /// </summary>
    public void ForceSetOnlySpawnPoint(Vector2Int point)
    {
        _onlySpawnPoint = point;
        _setOnlySpawnPoint = true;
    }
    /// <summary>
    /// 取消点出兵鼓舞
    /// </summary>
    public void CancleSetOnlySpawnPoint()
    {
        InitSetOnlySpawnPoint();
    }


    //仅移动
    private bool _setOnlyMovePoint = false;
    private Vector2Int _onlyMovePoint = new Vector2Int();
    private Vector2Int _onlySrcMovePoint = new Vector2Int();
    public Vector2Int OnlyMovePoint {
        get { return _onlyMovePoint; }
    }
    public Vector2Int OnlySrcMovePoint {get { return _onlySrcMovePoint; } }
    public bool IsSetOnlyMovePoint
    {
        get { return _setOnlyMovePoint; }
    }

    /// <summary>
    /// 关闭强制说定点移动
    /// </summary>
    public void InitSetOnlyMovePoint()
    {
        _setOnlyMovePoint = false;
        _onlyMovePoint = new Vector2Int();
        _onlySrcMovePoint = new Vector2Int();
    }
    /// <summary>
    ///强制指定一个点为移动点(禁止诅咒)
    /// </summary>
    public void ForceSetOnlyMovePoint(Vector2Int srcPoint,Vector2Int point)
    {
        _onlySrcMovePoint = srcPoint;
        _onlyMovePoint = point;
        _setOnlyMovePoint = true;
    }
    /// <summary>
    /// 取消指定地点移动
    /// </summary>
    public void CancleSetOnlyMovePoint()
    {
        InitSetOnlyMovePoint();
    }


    //仅攻击
    private bool _setOnlyAttackPoint = false;
    private Vector2Int _onlySrcAttackPoint = new Vector2Int();
    private Vector2Int _onlyAttackPoint = new Vector2Int();
    public Vector2Int OnlySrcAttackPoint { get { return _onlySrcAttackPoint; } }
    public Vector2Int OnlyAttackPoint {
        get { return _onlyAttackPoint; }
    }
    public bool IsSetOnlyAttackPoint
    {
        get { return _setOnlyAttackPoint; }
    }

    /// <summary>
    /// 关闭强制说定点攻击
    /// </summary>
    public void InitSetOnlyAttackPoint()
    {
        _setOnlyAttackPoint = false;
        _onlyAttackPoint = new Vector2Int();
        _onlySrcAttackPoint = new Vector2Int();
    }
    /// <summary>
    ///强制指定一个点为攻击点(禁止诅咒)
    /// </summary>
    public void ForceSetOnlyAttackPoint(Vector2Int srcPoint, Vector2Int point)
    {
        _onlySrcAttackPoint= srcPoint;
        _onlyAttackPoint = point;
        _setOnlyAttackPoint = true;
    }
    /// <summary>
    /// 取消指定地点攻击
    /// </summary>
    public void CancleSetOnlyAttackPoint()
    {
        InitSetOnlyAttackPoint();
    }




    /// <summary>
    /// If a spawn point is forced, the result holds just that grid, which is null when no grid has
    /// that index. Otherwise the list starts with the free ancient grids of the camp. It then adds
    /// free grids whose ExternSpawnGroupIds contain the camp id, and free grids using a
    /// summon-point buff that recognise playerId. Contains checks stop duplicates; for example, a
    /// free ancient grid that also lists the camp appears only once.
    /// </summary>
    public List<SceneGrid> GetAllSpawnSceneGrid(uint playerId)
    {
        List<SceneGrid> sceneGrids = new List<SceneGrid>();
        if (_setOnlySpawnPoint)
        {
            sceneGrids.Add(GetSceneGrid(_onlySpawnPoint));
            return sceneGrids;
        }
        sceneGrids.AddRange(GetSpawnSceneGrid(playerId, true));
        for (int i = 0; i < AllGrids.Count; i++) {

            // The camp id is cast to int to match the element type of ExternSpawnGroupIds.
            if (AllGrids[i].ExternSpawnGroupIds.Contains((int)ProxyRoom.Instance.GetPlayerData(playerId).camp_id)&&!sceneGrids.Contains(AllGrids[i])) {

                if (AllGrids[i].GetDefaultCharacter(false) == null)
                {
                    sceneGrids.Add(AllGrids[i]);
                }
            }

            if (AllGrids[i].UsingGridSummonPointBuff()&&AllGrids[i].CanFindPlayerId((int)playerId)) {
                if (AllGrids[i].GetDefaultCharacter(false) == null&&!sceneGrids.Contains(AllGrids[i]))
                {
                    sceneGrids.Add(AllGrids[i]);
                }
            }
        }
        return sceneGrids;
    }
    /// <summary>
    /// 默认部署点(所有的远古神位置)
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public List<Vector2Int> GetDefaultSpawnIndexs(uint playerId) {

        List<Vector2Int> result = new List<Vector2Int>();
        for (int i = 0; i < AllGrids.Count; i++)
        {
            if (AllGrids[i].GridType == GridType.AncientGrid &&
                AllGrids[i].Group == ProxyRoom.Instance.GetPlayerData(playerId).camp_id)
            {
                result.Add(AllGrids[i].GridIndex);
            }
        }
        return result;
    }
    /// <summary>
    /// 获取玩家的能出兵的召唤师
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public List<Vector2Int> GetSummonerIndexs(uint playerId)
    {

        // Returns the indices of the camp's summoner grids, including ones with no character on
        // them.
        List<Vector2Int> result = new List<Vector2Int>();
        for (int i = 0; i < AllGrids.Count; i++)
        {
            if (AllGrids[i].GridType == GridType.SummonerGrid &&
                AllGrids[i].Group == ProxyRoom.Instance.GetPlayerData(playerId).camp_id)
            {
                result.Add(AllGrids[i].GridIndex);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the default characters standing on the camp's summoner grids; empty summoner grids
    /// add nothing.
    /// </summary>
    public List<CharacterBase> GetSummoner(uint playerId)
    {

        List<CharacterBase> result = new List<CharacterBase>();
        for (int i = 0; i < AllGrids.Count; i++)
        {

            if (AllGrids[i].GridType == GridType.SummonerGrid &&
                AllGrids[i].Group == ProxyRoom.Instance.GetPlayerData(playerId).camp_id)
            {

                if (AllGrids[i].GetDefaultCharacter(false) != null)
                {
                    result.Add(AllGrids[i].GetDefaultCharacter(false));
                }
                
            }
        }
        return result;
    }

    /// <summary>
    /// Removes the grid from the list only; the MapBuilder and the pool are left as they are.
    /// </summary>
    public void RemoveSceneGrid(SceneGrid sceneGrid)
    {
        _allGrids.Remove(sceneGrid);
    }

    /// <summary>
    /// This same list instance is returned by every call to GetSceneGridByChooseType, and its
    /// contents are replaced on the next call.
    /// </summary>
    List<SceneGrid> _tempSceneGrids = new List<SceneGrid>();
    /// <summary>
    /// 获取相关选择类型的格子
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<SceneGrid> GetSceneGridByChooseType(Define.OperateChooseType type, ref bool noNeedSelect)
    {
        _tempSceneGrids.Clear();

        if (type == Define.OperateChooseType.None)
        {
            noNeedSelect = true;
            return _tempSceneGrids;
        }
        else if (type == Define.OperateChooseType.OneOppoHero
        || type == Define.OperateChooseType.OneSelfHero
        || type == Define.OperateChooseType.AnyHero
        || type == Define.OperateChooseType.OneOppoHeroOrSummoner
        || type == Define.OperateChooseType.OneSelfHeroOrSummoner
        || type == Define.OperateChooseType.AnyHeroOrSummoner
        || type == Define.OperateChooseType.OneOppoHeroOrAncient
        || type == Define.OperateChooseType.OneDirHero)
        {
            return _tempSceneGrids;
        }
        else if (type == Define.OperateChooseType.OneGrid)
        {
            for (int i = 0; i < _allGrids.Count; i++)
            {
                if (_allGrids[i].CanMoveByStaticData() || _allGrids[i].CanAttackByStaticData())
                {
                    if (_allGrids[i].GridType != GridType.SummonerGrid)
                    {
                        _tempSceneGrids.Add(_allGrids[i]);
                    }
                }
            }
            return _tempSceneGrids; 
        }

        return _tempSceneGrids;
    }
}
