/*
 * Paged stage selector. Init keeps the stages that are not UnOpened and UpdateUI hands them to a
 * UIScrollFlow. UpdateUI then jumps to the page of the current level's stage, or to the first open
 * stage when there is no current level, and opens StageUnlockUI if ProxyStage reports a pending
 * unlock. Page changes toggle the left and right arrows, and closing returns the pager to page 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class StageUI2 : BaseUI
{
    public UIScrollFlow ScrollFlow;
    public GameObject LeftObj;
    public GameObject RightObj;

    /// <summary>
    /// Filtered stage list; its order sets the page indexes used by the arrows and FindIndex.
    /// </summary>
    private List<Stage> _stages;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        // Resets the pager so that the next opening starts from the first page.
        ScrollFlow.PageView.pageTo(0, false);
    }

    public override void Init()
    {
        base.Init();
        // The stage list is requested with a single-element type list; the UnOpened filter below
        // keeps only stages the player can reach.
        var stages = Singleton<ProxyStage>.Instance.GetStages(1, new List<int>() { 0 });
        _stages = new List<Stage>();
        foreach (var stage in stages)
        {
            if (stage.Status != StageStatus.UnOpened)
            {
                _stages.Add(stage);
            }
        }
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        ScrollFlow.PageView.OnPageChanged += OnPageChange;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        ScrollFlow.SetData(_stages);
        int index = -1;
        StageLevel lv = Singleton<ProxyStage>.Instance.GetCurStageLv(0);
        if (lv == null)
        {
            // Without a current level, the first stage in Open status is shown.
            index = _stages.FindIndex(stage => stage.Status == StageStatus.Open);
        }
        else
        {
            // A current level locates its stage by matching the level's battle_id against the
            // stage config id; -1 means no match and the page stays where it is.
            index = _stages.FindIndex(stage => stage.Config.id == lv.Config.battle_id);
        }
        if (index > -1)
        {
            ScrollFlow.LocateRenderItemAtIndex(index);
        }

        if (Singleton<ProxyStage>.Instance.PopStageUnlock())
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.StageUnlockUI);
        }
    }

    /// <summary>
    /// With four stages, page 0 hides the left arrow and page 3 hides the right arrow; pages in
    /// between show both.
    /// </summary>
    private void OnPageChange(int index)
    {
        LeftObj.SetActive(index > 0);
        RightObj.SetActive(index < _stages.Count - 1);
    }

    public void Invoke_Left()
    {
        // The index is not bounds-checked here; at the ends the arrow is hidden by OnPageChange.
        ScrollFlow.LocateRenderItemAtIndex(ScrollFlow.PageView.CurPageIndex - 1);
    }

    public void Invoke_Right()
    {
        ScrollFlow.LocateRenderItemAtIndex(ScrollFlow.PageView.CurPageIndex + 1);
    }
}
