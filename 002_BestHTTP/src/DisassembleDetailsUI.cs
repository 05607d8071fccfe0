/*
 * Lists the breakable silver-grade cards and follows the player's toggles of the current break
 * selection. Each toggle arrives as a card-count message, which UpdateCard logs in _addList or
 * _delList before refreshing the count text. Invoke_Return asks for confirmation when the selected
 * count differs from the one captured in SetData. Invoke_Sure keeps the changes, while
 * Invoke_Cancel replays the logs in reverse through ProxyCard.
 */
using System.Collections.Generic;
using static Define;
using UnityEngine;
using NorlaLix;
using UnityEngine.UI;
using System;
using MSG;

public class DisassembleDetailsUI : BaseUI{
    public DynamicInfinityScrollView DisaDy;
    public Text CardNum;
    private int removeCardNum;
    private int breakNum;

    [TextArea]
    public string SortStr = "grade_rev,cost_rev,upgrade_rev,color,cpoint,type,kind,group,id";
    private List<Card> silverList = new List<Card>();
    private List<Card> _datas = new List<Card>();
    private List<Card> _addList = new List<Card>();
    private List<Card> _delList = new List<Card>();

    public override void AddListener()
    {
        base.AddListener();
       Messenger.AddListener<Card,bool>(MSG_DiSASSEMBLEDETAILS.MSG_CARD_NUM_CHANGE.ToString(), UpdateCard);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<Card, bool>(MSG_DiSASSEMBLEDETAILS.MSG_CARD_NUM_CHANGE.ToString(), UpdateCard);
    }
    public void SetData(List<Card> datas)
    {
        _datas = datas; 
        // The list is sorted in place by the comma-separated keys in SortStr, so the scroll view
        // receives the sorted list.
        CardUtil.CustomSort(_datas, SortStr);
        DisaDy.ResetUI();
        DisaDy.SetDataProvider(datas);
        // Baseline count of silver cards in the current break selection, compared in
        // Invoke_Return.
        breakNum = ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetCurBreakCard(), CardGradeType.Grade2).Count;
        RefreshData();
   }


    public void RefreshData()
    {
        silverList = ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetCurBreakCard(), CardGradeType.Grade2);
        CardNum.text = string.Format(TextUtil.DisassembleDetailsTip, silverList.Count, _datas.Count);
    }

    public void Invoke_Cancel()
    {
        // Cards logged with isAdd true were passed to AddBreakCard by the item, so RemoveBreakCard
        // undoes them, and _delList is undone the opposite way.
        if (_addList != null && _addList.Count > 0)
        {
            foreach (var item in _addList)
            {
                Singleton<ProxyCard>.Instance.RemoveBreakCard(item);
            }
            _addList.Clear();
        }

        if (_delList != null && _delList.Count > 0)
        {
            foreach (var item in _delList)
            {
                Singleton<ProxyCard>.Instance.AddBreakCard(item);
            }
            _delList.Clear();
        }
        Invoke_Close();
    }

    public void Invoke_Sure()
    {
        _delList.Clear();
        _addList.Clear();
        Invoke_Close();
    }

    public void Invoke_Return()
    {
        // Only counts are compared, so swapping one card out and another in closes without the
        // prompt.
        if (silverList.Count != breakNum)
        {
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.DissasemeleSure, TextUtil.OK, TextUtil.Cancel, Invoke_Sure, Invoke_Cancel);
        }
        else
        {
            Invoke_Close();
        }
    }

    private void UpdateCard(Card _upCard, bool isAdd)
    {
        if (isAdd)
        {
            // A toggle that reverses a logged opposite toggle removes that entry instead of being
            // logged. Adding card A after it was logged in _delList leaves both lists without A.
            if (!_delList.Remove(_upCard)) _addList.Add(_upCard);
        }
        else
        {
            if (!_addList.Remove(_upCard)) _delList.Add(_upCard);
        }
        RefreshData();
    }
}
