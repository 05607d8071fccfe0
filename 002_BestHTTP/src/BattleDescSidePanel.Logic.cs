/*
 * Queues description infos and shows them with pooled prefab items under RootTrans, making at most
 * one show and one removal per Update. Insert numbers each info, appends it to _prepareInfos, and
 * adds a pool item if none of the right size is free. Update then runs InsertLogic, which moves
 * the head info onto a free item, and after that _removeLogic, which handles the head of the
 * removal list. Items leave _itemsPool while they are shown in _items and come back through
 * OnHide. Subclasses can hold back showing by overriding Condition1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// BattleDescSidePanel会提供节点存放弹窗元素
/// </summary>
public class BattleDescSidePanel : UISinglePanel
{
    public Transform RootTrans;

    /// <summary>
    /// Level types this panel hosts; the pool is pre-built only for these types.
    /// </summary>
    public List<BattleDescLevelType> BattleDescLevelTypes;

    #region Context
    /// <summary>
    /// Last index handed out; it is incremented before use, so the first info gets 1.
    /// </summary>
    Int32 _indexAdd = 0;

    public List<BattleDescItem> _items = new List<BattleDescItem>();
    public List<BattleDescItem> _itemsPool = new List<BattleDescItem>();
    bool inPre = false;
    private BattleDescInfo _info0;
    /// <summary>
    /// Info shown most recently; InsertLogic compares against it to drop repeated skill notices.
    /// </summary>
    private BattleDescInfo _lastShowInfo;
    public float MoveSpeed = 500;
    public float EdigHeight = 15;

    #endregion Context

    #region Private Method

    private List<BattleDescInfo> _prepareInfos = new List<BattleDescInfo>();

    private List<UInt32> _playerIds = new List<uint>();

    private List<Int32> _removeLst = new List<Int32>();

    public List<Int32> RemoveLst = new List<Int32>();

    /// <summary>
    /// Big infos load the big-item prefab and every other type loads the small one. The new item is
    /// parented and reset under RootTrans, given this panel through Init, and parked inactive in
    /// the pool.
    /// </summary>
    protected void _createToPool(BattleDescLevelType descLevelType)
    {
        String path = String.Empty;
        if (descLevelType == BattleDescLevelType.Big)
        {
            path = "BattleBigDescItem";
        }
        else
        {
            path = "BattleSmallDescItem";
        }

        BattleDescItem item = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + path, true, false)).GetComponent<BattleDescItem>();
        item.transform.SetParent(this.RootTrans);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.Init(this);
        item.gameObject.SetActive(false);
        _itemsPool.Add(item);
    }

    #endregion Private Method

    #region Public Method

    public virtual void AddData(UInt32 playerId)
    {
        _playerIds.Add(playerId);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _playerIds.Clear();
        // Pre-builds three items for each hosted level type, so two types give six pooled items.
        for (int i = 0; i < 3; ++i)
        {
            for (int j = 0; j < BattleDescLevelTypes.Count; ++j)
            {
                _createToPool(BattleDescLevelTypes[j]);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        _prepareInfos.Clear();
        _removeLst.Clear();
    }

    public virtual void OnShow(BattleDescItem item)
    {

    }

    public virtual void OnHide(BattleDescItem item)
    {
        // Moves a hidden item from the shown list back to the pool; the Contains checks keep it
        // from being listed twice if this runs again.
        if (_items.Contains(item))
        {
            _items.Remove(item);
        }
        if (!_itemsPool.Contains(item))
        {
            _itemsPool.Add(item);
        }
    }

    public virtual Int32 Insert(BattleDescInfo info)
    {
        // Example: after two inserts _indexAdd is 2, so the third info gets index 3, and 3 is
        // returned for later Remove or Get calls.
        _indexAdd++;
        info.Index = _indexAdd;
        _prepareInfos.Add(info);

        // Grows the pool by one item only when no free item of the needed size exists; the info
        // itself waits in the queue for InsertLogic.
        if (!_existGetFreeItem(info.BattleDescType))
        {
            _createToPool(GetBattleDescLevelType(info.BattleDescType));
        }

        return _indexAdd;
    }

    public virtual void Remove(Int32 index)
    {
        inPre = false;
        // An index is queued for removal only if it is still waiting in _prepareInfos or already
        // shown; any other index is ignored. Each index enters _removeLst once.
        for (int i = 0; i < _prepareInfos.Count; ++i)
        {
            if (_prepareInfos[i].Index == index)
            {
                inPre = true;
            }
        }
        if (Get(index) == null)
        {
            if (inPre)
            {
                inPre = true;
            }
            else
            {
                inPre = false;
            }
        }
        else
        {
            inPre = true;
        }

        if (!_removeLst.Contains(index) && inPre)
        {
            _removeLst.Add(index);
        }
    }

    #endregion Public Method

    public virtual void _removeLogic()
    {
        // Handles only the head of _removeLst per call. A still-queued info is dropped from the
        // queue; otherwise the shown item with that index is hidden.
        if (_removeLst.Count > 0)
        {
            for (int i = 0; i < _prepareInfos.Count; ++i)
            {
                if (_prepareInfos[i].Index == _removeLst[0])
                {
                    _removeLst.RemoveAt(0);
                    _prepareInfos.RemoveAt(i);
                    return;
                }
            }
            for (int i = 0; i < _items.Count; ++i)
            {
                if (_items[i].Index == _removeLst[0])
                {
                    _items[i].Hide();
                    _removeLst.RemoveAt(0);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Searches shown items only; an entry that is queued or pooled gives null.
    /// </summary>
    public BattleDescItem Get(Int32 index)
    {
        for (int i = 0; i < _items.Count; ++i)
        {
            if (_items[i].Index == index)
            {
                return _items[i];
            }
        }
        return null;
    }

    public virtual void InsertLogic()
    {
        if (_prepareInfos.Count > 0)
        {
            _info0 = _prepareInfos[0];
            // At most one info is shown per call, and only when a free item of its size is pooled
            // and Condition1 allows it. Otherwise the head waits, and every info behind it waits
            // too.
            if (_existGetFreeItem(_info0.BattleDescType) && Condition1())
            {
                // A Skill info whose player, skill and card level match the last shown one is
                // discarded without being displayed, and any pending removal of it is cleared.
                if (_lastShowInfo != null && _info0.PlayerId == _lastShowInfo.PlayerId && _info0.BattleDescType == BattleDescType.Skill && _info0.BattleDescType == _lastShowInfo.BattleDescType && _info0.SkillId == _lastShowInfo.SkillId && _info0.CardLv == _lastShowInfo.CardLv)
                {
                    _prepareInfos.Remove(_info0);
                    _removeLst.Remove(_info0.Index);
                    return;
                }
                BattleDescItem item = _provideFreeItemByPool(_info0.BattleDescType);
                _items.Add(item);
                _prepareInfos.Remove(_info0);

                item.Show(_info0.PlayerId, _info0.Index, _info0.BattleDescType, _info0.CardId, _info0.CardLv, _info0.SkillId, _info0.LiveTime);
                // The new item starts at the panel origin, and then every shown item is moved
                // toward its own CalPos target.
                item.transform.localPosition = Vector3.zero;

                for (int i = 0; i < _items.Count; ++i)
                {
                    _items[i].OnInsertItem(_items[i].CalPos());
                }
                _lastShowInfo = _info0;
            }
        }
    }

    public virtual Boolean Condition1()
    {
        return true;
    }

    public virtual Boolean _existGetFreeItem(BattleDescType battleDescType)
    {
        BattleDescLevelType battleDescLevelType = GetBattleDescLevelType(battleDescType);
        for (int i = 0; i < _itemsPool.Count; ++i)
        {
            // A free item must match the size, must not be Using, and must be inactive.
            if (_itemsPool[i].BattleDescLevelType == battleDescLevelType && !_itemsPool[i].Using && !_itemsPool[i].gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    public virtual BattleDescItem _provideFreeItemByPool(BattleDescType battleDescType)
    {
        BattleDescLevelType battleDescLevelType = GetBattleDescLevelType(battleDescType);

        for (int i = 0; i < _itemsPool.Count; ++i)
        {
            if (_itemsPool[i].BattleDescLevelType == battleDescLevelType && !_itemsPool[i].Using && !_itemsPool[i].gameObject.activeSelf)
            {
                BattleDescItem item = _itemsPool[i];
                // The handed-out item leaves the pool; OnHide puts it back.
                _itemsPool.Remove(item);
                return item;
            }
        }
        return null;
    }

    public override void Update()
    {
        base.Update();
        InsertLogic();
        // Within a frame, the insert step runs before the removal step.
        _removeLogic();
    }

    public virtual BattleDescLevelType GetBattleDescLevelType(BattleDescType battleDescType)
    {
        // Resource-occupation and card-point-occupation notices are Small; every other type is
        // Big.
        if (battleDescType == BattleDescType.ZiYuanZhanLing || battleDescType == BattleDescType.KaDianZhanLing)
        {
            return BattleDescLevelType.Small;
        }
        return BattleDescLevelType.Big;
    }
}
