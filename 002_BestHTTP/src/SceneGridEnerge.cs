/*
 * Grid tile that carries a BattleFeiItem spawned from its own item pool under a child holder.
 * SetData creates the holder once and places it on the edge facing the board. The extra object is
 * moved to that same spot, then the item is spawned again. Unspawning the tile returns the item to
 * the pool.
 */
using UnityEngine;

public class SceneGridEnerge : SceneGrid
{
    private GameObject _feiFxParent;
    private BattleFeiItem _feiItem;
    private ItemPool _pool = new ItemPool();
    public SceneGridEnerge()
    {

    }

    public override void Init(BattleGridConfig.battlegrid data, BattleSceneConfig.battlescene sceneData)
    {
        base.Init(data, sceneData);
    }

    public override void SetData()
    {
        base.SetData();
        CreateOtherObj();

        if (_feiFxParent == null)
        {
            _feiFxParent = new GameObject("FeiFxParent");
            _feiFxParent.transform.parent = this.transform;
            // The holder is created once per tile instance and rotated -90 degrees on X; later
            // SetData calls only move it.
            _feiFxParent.transform.localEulerAngles = new Vector3(-90, 0, 0);
        }


        // Home row is the last row when the map is mirrored, otherwise row 0. Example: height 8
        // and mirrored, y = 7 gives z = -1.444; y = 0 in the same map gives +1.444.
        if (Singleton<ProxyRoom>.Instance.MapMirror && GridIndex.y == Singleton<BattleManager>.Instance.SceneControl.MapControl.Height - 1 ||
            !Singleton<ProxyRoom>.Instance.MapMirror && GridIndex.y == 0)
        {
            _feiFxParent.transform.localPosition = new Vector3(0, -0.03f, -1.444f);
        }
        else
        {
            _feiFxParent.transform.localPosition = new Vector3(0, -0.03f, 1.444f);
        }

        _otherObj.transform.localPosition = _feiFxParent.transform.localPosition;

        InitFei();
    }

    private void InitFei()
    {
        if (_feiItem != null)
        {
            _pool.UnSpawn(_feiItem);
            _feiItem = null;
        }
        // Cast result is used unchecked, so the pool must return a BattleFeiItem for this name.
        _feiItem = _pool.Spawn("BattleFeiItem") as BattleFeiItem;
        _feiItem.Init(_feiFxParent.transform, GridIndex, _pool);
    }

    public override void OnUnSpawn1()
    {
        base.OnUnSpawn1();
        if (_feiItem != null)
        {
            _pool.UnSpawn(_feiItem);
            _feiItem = null;
        }
    }
}
