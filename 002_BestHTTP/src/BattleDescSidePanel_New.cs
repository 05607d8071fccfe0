/*
 * Keeps the side panel's queue and pool behaviour, passing every call to the base class. The one
 * exception is Condition1, which limits the panel to a single shown description at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// BattleDescSidePanel会提供节点存放弹窗元素
/// </summary>
public class BattleDescSidePanel_New : BattleDescSidePanel
{
    #region Private Method
    public override void AddData(uint playerId)
    {
        base.AddData(playerId);
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OnShow(BattleDescItem item)
    {
        base.OnShow(item);
       
    }

    public override void OnHide(BattleDescItem item)
    {
        base.OnHide(item);
        
    }

    public override int Insert(BattleDescInfo info)
    {
        return base.Insert(info);
    }

    public override void Remove(int index)
    {
        base.Remove(index);
    }

    public override void _removeLogic()
    {
        base._removeLogic();
    }

    public override void InsertLogic()
    {
        base.InsertLogic();
    }

    public override bool _existGetFreeItem(BattleDescType battleDescType)
    {
        return base._existGetFreeItem(battleDescType);
    }

    public override BattleDescItem _provideFreeItemByPool(BattleDescType battleDescType)
    {
       return base._provideFreeItemByPool(battleDescType);
    }

    public override bool Condition1()
    {
        // While any item is shown, InsertLogic waits. The next queued info appears only after
        // OnHide has taken the shown item out of _items.
        if (_items.Count > 0)
        {
            return false;
        }
        return true;
    }
    #endregion Private Method
}
