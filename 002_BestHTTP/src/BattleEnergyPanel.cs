/*
 * Draws the local player's energy as one pooled item per point of maximum cost, arranged in rows
 * of CountPerGroup. SetData reads current and maximum cost from the battle data and resizes the
 * item list through the pool. UpdateDisplay then switches each item between filled and empty, and
 * SetWillUse highlights the filled items a pending card would spend. Round starts and the local
 * player's cost updates rebuild the display, while a card leaving the drag area clears the
 * highlight. The panel opens only during the local player's round, and _openPanel keeps open and
 * close from repeating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class BattleEnergyPanel : UISinglePanel
{
    /// <summary>
    /// Row parents; item i goes into row i / CountPerGroup.
    /// </summary>
    public List<GameObject> GroupRoots;
    #region Context
    public int ItemWidth = 41;
    public int EdgeWidth = 8;
    public int GroupJianJu = 4;
    public int CountPerGroup = 20;

    public List<EnergyItem> _energyItems = new List<EnergyItem>();

    ItemPool _itemPool = new ItemPool();
    private Int32 _groupCount;
    private Int32 _usedCount;
    private Int32 _totalCount;

    private bool _openPanel = false;

    #endregion Context

    #region Event Override

    public override void OnLoad()
    {
        base.OnLoad();

        for (int i = 0; i < GroupRoots.Count; ++i)
        {
            // Rows are stacked downward by item width plus gap: with 41 and 4, row 2 sits at y =
            // -90.
            GroupRoots[i].transform.localPosition = new Vector3(0, -(ItemWidth + GroupJianJu) * i, 0);
        }

        for (int i=0; i<_energyItems.Count; ++i)
        {
            // Items from an earlier load go back to the pool, so SetData starts from an empty
            // list.
            _itemPool.UnSpawn(_energyItems[i]);
        }

        _energyItems.Clear();
    }

    public override void Init()
    {
        base.Init();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<Int32>(MSG_UI.NOTIF_NEED_COST_ENERGE_COUNT.ToString(), SetWillUse);
        Messenger.AddListener<Boolean>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.AddListener<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_EXIT.ToString(), OnBattleCardDragExit);
        Messenger.AddListener<UInt32>(MSG_UI.MSG_UI_BATTLE_UPDATE_COST_INFO.ToString(), OnUpdateCostInfo);
        Messenger.AddListener<BattleInfoType, uint>(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), OnUpdateAllEInfo);

    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<Int32>(MSG_UI.NOTIF_NEED_COST_ENERGE_COUNT.ToString(), SetWillUse);
        Messenger.RemoveListener<Boolean>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_EXIT.ToString(), OnBattleCardDragExit);
        Messenger.RemoveListener<UInt32>(MSG_UI.MSG_UI_BATTLE_UPDATE_COST_INFO.ToString(), OnUpdateCostInfo);
        Messenger.RemoveListener<BattleInfoType, uint>(MSG_UI.MSG_UI_BATTLE_UPDATE_ALL_E_INFO.ToString(), OnUpdateAllEInfo);
    }
    #endregion Event Override
    public void SetData()
    {
        Int32 CurCost = (int)Singleton<ProxyBattle>.Instance.BattleUIDatas[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].CurCost;
        Int32 MaxCost = (int)Singleton<ProxyBattle>.Instance.BattleUIDatas[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].MaxCost;
        // The maximum is raised to the current value, so filled points never outnumber the items.
        if (MaxCost < CurCost)
        {
            MaxCost = CurCost;
        }
        if (MaxCost == 0)
        {
            _groupCount = 0;
        }
        else
        {
            // Ceiling division: MaxCost 45 with 20 per group gives 44 / 20 + 1 = 3 groups, and
            // exactly 40 gives 2.
            _groupCount = (MaxCost - 1) / CountPerGroup + 1;
        }

        _totalCount = MaxCost;
        // Spent points: MaxCost 10 with CurCost 7 gives 3 used and 7 filled.
        _usedCount = _totalCount - CurCost;
        UpdateItemLst();
        UpdateDisplay();
    }

    private void UpdateItemLst()
    {
        // Adds items to the end or removes them from the end until the count equals _totalCount.
        // New items start empty so UpdateDisplay can fill them in.
        if (_energyItems.Count < _totalCount)
        {
            Int32 LackCount = _totalCount - _energyItems.Count;
            for (int i = 0; i < LackCount; ++i)
            {
                EnergyItem item = _itemPool.Spawn("EnergeItem") as EnergyItem;
                item.transform.SetParent(this.transform);
                item.transform.localPosition = new Vector3(0, 0, 0);
                item.transform.SetAsFirstSibling();
                item.SetExistEnergyDisplay(false, 0);
                _energyItems.Add(item);
            }
        }
        else if (_energyItems.Count > _totalCount)
        {
            Int32 OverCount = _energyItems.Count - _totalCount;
            for (int i = 0; i < OverCount; ++i)
            {
                EnergyItem item = _energyItems[_energyItems.Count - 1];
                _itemPool.UnSpawn(item);
                _energyItems.RemoveAt(_energyItems.Count - 1);
            }
        }
    }

    /// <summary>
    /// 更新水晶的显示
    /// </summary>
    public void UpdateDisplay()
    {
        Int32 energeIndex = 0;
        Int32 hiddenEnergeCount = 0;
        for (int i = 0; i < _energyItems.Count; ++i)
        {
            _energyItems[i].transform.SetParent(GroupRoots[i / CountPerGroup].transform);
            // Items below the available count (_totalCount - _usedCount, equal to CurCost) are
            // filled and the rest are empty; only items whose state changes are touched.
            if (i >= _totalCount - _usedCount)
            {
                if (_energyItems[i].Energy.activeSelf)
                {
                    _energyItems[i].SetExistEnergyDisplay(false, 0);
                    hiddenEnergeCount++;
                }
            }
            else
            {
                if (!_energyItems[i].Energy.activeSelf)
                {
                    // Each newly filled item gets a delay one EnergyDuration longer than the one
                    // before, so three new points fill at 0, 1 and 2 durations.
                    _energyItems[i].SetExistEnergyDisplay(true, energeIndex * GameConfig.Instance.BattleEnergyPanelValue.EnergyDuration);
                    energeIndex++;
                }

            }
        }
    }

    /// <summary>
    /// 设置水晶将要被使用(显示水晶将要被使用的效果)
    /// </summary>
    /// <param name="count"></param>
    public void SetWillUse(int count)
    {
        // When the cost is larger than the available energy, every highlight is cleared.
        if (_totalCount - _usedCount < count)
        {
            for (int i = 0; i < _energyItems.Count; i++)
            {
                _energyItems[i].SetWillUse(false);
            }
            return;
        }
        // Highlights the top count filled items: with 7 available and a cost of 2, items 5 and 6
        // are marked, and a count of 0 marks none.
        for (Int32 i = 0; i < _energyItems.Count; ++i)
        {
            if (i >= _totalCount - _usedCount)
            {
                _energyItems[i].SetWillUse(false);
            }
            else if (i >= _totalCount - _usedCount - count)
            {
                _energyItems[i].SetWillUse(true);
            }
            else
            {
                _energyItems[i].SetWillUse(false);
            }
        }
    }
    /// <summary>
    /// 回合开始事件
    /// </summary>
    /// <param name="self"></param>
    public void OnRoundBegin(Boolean self)
    {
        SetData();
    }

    private int GetBackgroundWidth(int groupCount)
    {
        // Width example: 3 groups give 3*41 + 2*8 + 2*4 = 147, and zero or one group gives 41 + 16
        // = 57.
        if (groupCount <= 1)
        {
            return ItemWidth + EdgeWidth * 2;
        }
        else
        {
            return groupCount * ItemWidth + EdgeWidth * 2 + (groupCount - 1) * GroupJianJu;
        }
    }

    private void OnDestroy()
    {
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OpenPanel(bool forceInit = true)
    {
        // A second open is ignored while the panel is already open.
        if (_openPanel)
        {
            return;
        }
        if (!Singleton<BattleManager>.Instance.BattleMode.IsSelfRound) //不是自己回合 不显示出来
        {
            return;
        }
        _openPanel = true;
        base.OpenPanel(forceInit);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        if (!_openPanel)
        {
            return;
        }
        _openPanel = false;

        base.ClosePanel(forceInit);
        // Closing clears any cost highlight so it does not carry over into the next opening.
        for (int i = 0; i < _energyItems.Count; i++)
        {
            _energyItems[i].SetWillUse(false);
        }
    }

    public void OnBattleCardDragExit(int cardId)
    {
        // A count of 0 passes the availability check and marks no item, which clears the
        // highlight.
        SetWillUse(0);
    }

    private void OnUpdateCostInfo(uint playerId)
    {
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            SetData();
        }
    }

    private void OnUpdateAllEInfo(BattleInfoType type, uint playerId)
    {
        if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            // Other info types arriving on the same message do not affect energy.
            if (type == BattleInfoType.CurCost || type == BattleInfoType.MaxCost)
            {
                SetData();
            }
        }
    }
}
