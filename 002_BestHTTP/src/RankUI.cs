/*
 * Runs a leaderboard window with three sub-panels: division, glory and popularity. Tab toggles
 * under TabToggleGroup switch between them. OnLoad gives each panel a reference back to this
 * window, stores the panels in a list in a fixed order and wires the first three toggles to
 * ToggleChanged with indexes 0 to 2. Init hides all panels and then calls UpdateUI, which selects
 * the first tab. UpdateUI reads _toggles[0], so OnLoad must have run before Init, or the empty
 * list throws. Closing stores the current server time under the "RankTime" preference key.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜
/// </summary>
public class RankUI : BaseUI
{
    public DivisionPanel DivisionPanel;

    public GloryPanel GloryPanel;

    public PopularityPanel PopularityPanel;

    //loading面板
    public Transform LoadingTrans;

    //标签页Toggle组
    public Transform TabToggleGroup;

    //无排名提示标签
    public Transform NoRankTip;

    #region Property
    //单个面板组件集合
    List<UISinglePanel> uiSinglePanels = new List<UISinglePanel>();
    //标签集合
    List<Toggle> _toggles = new List<Toggle>();
    #endregion

    #region PublicFunc
    public RankUI()
    { }
    public override void AddListener()
    {
        base.AddListener();
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }
    public override void Init()
    {
        base.Init();
        //初始化各个子面板
        DivisionPanel.gameObject.SetActive(false);
        GloryPanel.gameObject.SetActive(false);
        PopularityPanel.gameObject.SetActive(false);
        // Only the division panel is initialised here; whichever panel gets selected is
        // initialised again through ToggleChanged.
        DivisionPanel.Init();
        UpdateUI();
    }
    /// <summary>
    /// 排行榜加载时调用
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();

        //子面板完成加载后，调用它的逻辑
        DivisionPanel.OnLoad();
        GloryPanel.OnLoad();
        PopularityPanel.OnLoad();

        DivisionPanel.SetManager(this);
        GloryPanel.SetManager(this);
        PopularityPanel.SetManager(this);

        // The order of insertion sets the index that ToggleChanged uses (0 division, 1 glory, 2
        // popularity), so it must match the order of the toggles in the hierarchy.
        uiSinglePanels.Add(DivisionPanel);
        uiSinglePanels.Add(GloryPanel);
        uiSinglePanels.Add(PopularityPanel);
        //3张排行榜都选择不选中状态
        for (int i = 0; i < TabToggleGroup.GetComponentsInChildren<Toggle>().Length; i++)
        {
            // The toggle is switched off before its listener is attached, so this reset never
            // triggers ToggleChanged.
            TabToggleGroup.GetComponentsInChildren<Toggle>()[i].isOn = false;
       
            // Literal indexes are passed instead of i because all lambdas that capture a for-loop
            // variable share it, so every toggle would report the final value. Toggles beyond the
            // third get no listener but are still added to _toggles.
            if (i == 0)
            {
                TabToggleGroup.GetComponentsInChildren<Toggle>()[i].onValueChanged.AddListener((isOn) => ToggleChanged(0, isOn));
            }
            else if (i == 1)
            {
                TabToggleGroup.GetComponentsInChildren<Toggle>()[i].onValueChanged.AddListener((isOn) => ToggleChanged(1, isOn));
            }
            else if (i == 2)
            {
                TabToggleGroup.GetComponentsInChildren<Toggle>()[i].onValueChanged.AddListener((isOn) => ToggleChanged(2, isOn));
            }
            // Both lists grow on every OnLoad call, so OnLoad is expected to run once per window
            // instance.
            _toggles.Add(TabToggleGroup.GetComponentsInChildren<Toggle>()[i]);
        }
    }

    /// <summary>
    /// 更新排行榜界面
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
        //第一个标签总是被显示出来
        _toggles[0].isOn = true;
		// This explicit call shows panel 0 even when its toggle was already on, which raises no
		// value-changed event. When the toggle was off, panel 0 is initialised twice.
		ToggleChanged (0, true);
    }

    #endregion

    /// <summary>
    /// 当前标签改变
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="isOn">If set to <c>true</c> is on.</param>
    public void ToggleChanged(int index, bool isOn)
    {
        // Turn-off events are ignored; only the newly selected toggle's turn-on event does the
        // switching.
        if (isOn)
        {
            for (int i = 0, count = uiSinglePanels.Count; i < count; i++)
            {
                // The no-rank tip is hidden on every switch; a panel shows it again through
                // ShowNoRankTip.
                NoRankTip.gameObject.SetActive(false);
                if (i == index)
                {
                    uiSinglePanels[i].gameObject.SetActive(true);
                    // Init runs on every selection, so a panel rebuilds its content each time its
                    // tab is picked.
                    uiSinglePanels[i].Init();
                }
                else
                {
                    uiSinglePanels[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 显示奖励规则
    /// </summary>
    public void Invoke_OpenRuleUI()
    {
        RankRulesUI rankRulesUI = Singleton<UIManager>.Instance.OpenUI(global::UIType.RankRulesUI) as RankRulesUI;

        List<RankRule> rules = new List<RankRule>();
        // Builds one rule entry for each of indexes 1 to 3, and each content string passes through
        // ToolUtils.Escaping.
        for(int i =1;i<=3;i++)
        {
            rules.Add(new RankRule(TextUtil.GetRankName(i), ToolUtils.Escaping(TextUtil.GetRankContent(i))));
        }

        rankRulesUI.ShowRule(rules);
    }
    public override void Invoke_Close()
    {
        base.Invoke_Close();
        this.GloryPanel.gameObject.SetActive(false);

        // Saves the server time, converted by ToolUtils.GetTimeStamp, at the moment the window
        // closes.
        PlayerPrefs.SetInt("RankTime", ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime()));
        LoadingTrans.gameObject.SetActive(false);

    }
    public void ShowNoRankTip(bool isShow)
    {
        NoRankTip.gameObject.SetActive(isShow);
    }
}
