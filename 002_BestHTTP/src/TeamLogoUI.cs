/*
 * Logo picker window. It binds ProxyTeam's logo list to a scroll view, and on each SELECT_LOGO it
 * writes the chosen id into ProxyTeam and rebinds the list, so every cell redraws its highlight.
 * The shared selected id is what TeamContentPanel later reads when it sends a team change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamLogoUI : BaseUI
{
    public DynamicInfinityScrollView InfinityScrollView;
    List<TeamFlag> datas;

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(MSG_TEAM.SELECT_LOGO.ToString(),OnSelectLogo);
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<int>(MSG_TEAM.SELECT_LOGO.ToString(), OnSelectLogo);
    }

    /// <summary>
    /// 刷新被选logo
    /// </summary>
    /// <param name="id"></param>
    public void OnSelectLogo(int id)
    {
        // The selection is stored in the proxy rather than here, so TeamContentPanel can read it
        // after this window closes.
        Singleton<ProxyTeam>.Instance.SetSelectLogoId(id);
        if (datas != null) InfinityScrollView.SetDataProvider(datas);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        datas = Singleton<ProxyTeam>.Instance.getLogolist;
        InfinityScrollView.SetDataProvider(datas);
        InfinityScrollView.ResetUI();
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        InfinityScrollView.ResetUI();
    }
}
