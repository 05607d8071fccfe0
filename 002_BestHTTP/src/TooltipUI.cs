/*
 * Singleton front end for every tooltip panel. Each open method fills the panel's text and
 * callbacks and shows it. ToolTips is indexed by position: 0 OK, 1 OK/cancel, 2 small tip, 3
 * second small tip, 4 looping small tip, 5 fight change. The list must follow that order and
 * types, or the casts give null. The OK and OK/cancel dialogs use a CurLevel priority: a request
 * with a lower level than the shown one is dropped, and an equal or higher level replaces it.
 * Instance is set in Init, so it is null until Init has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 提示信息界面
/// </summary>
public class TooltipUI : BaseUI
{
    private static TooltipUI _instance;

    public static TooltipUI Instance
    {
        get { return _instance; }
    }

    public List<TooltipBase> ToolTips;

    public GameObject Panel;

    public override void Init()
    {
        base.Init();
        _instance = this;
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // The OK/cancel panel's OnLoad is what builds its close button, so it is triggered from
        // here.
        ToolTips[1].OnLoad();
    }

    /// <summary>
    /// 打开提示信息
    /// </summary>
    public void OpenOKTooltip(TooltipType type, string descript = "", string okStr = "", Action okCallback = null, Action cancelCallback = null, int level = 0)
    {
        // Empty or null text falls back to the default strings from TextUtil.
        if (string.IsNullOrEmpty(descript))
        {
            descript = TextUtil.Descript;
        }

        if (string.IsNullOrEmpty(okStr))
        {
            okStr = TextUtil.OK;
        }

        TooltipOK tooltipOk = ToolTips[0] as TooltipOK;
        // For example, while a level-2 dialog is open, a level-1 request is ignored, and another
        // level-2 request overwrites the text and callbacks.
        if (tooltipOk.CurLevel > level)
        {
            return;
        }

        tooltipOk.CurLevel = level;
        // The panel opens before the callbacks and texts are set, so they are filled in the same
        // call before the player can press anything.
        tooltipOk.OpenPanel();
        tooltipOk.OKCallback = okCallback;
        tooltipOk.CancleCallback = cancelCallback;
        tooltipOk.OkBtnTxt.text = okStr;
        tooltipOk.DescriptTxt.text = descript;
        Messenger.Broadcast(MSG_UI.MSG_UI_OPEN_TOOLTIP.ToString());
    }

    /// <summary>
    /// 打开提示信息
    /// </summary>
    public void OpenOKCancelTooltip(string descript = "", string okStr = "", string cancelStr = "", Action okCallback = null, Action cancelCallback = null, int level = 0, bool isShowCloseBtn = false)
    {
        if (string.IsNullOrEmpty(descript))
        {
            descript = TextUtil.Descript;
        }

        if (string.IsNullOrEmpty(okStr))
        {
            okStr = TextUtil.OK;
        }

        if (string.IsNullOrEmpty(cancelStr))
        {
            cancelStr = TextUtil.Cancel;
        }

        TooltipOkCancel tooltipOk = ToolTips[1] as TooltipOkCancel;
        if (tooltipOk.CurLevel > level)
        {
            return;
        }
        tooltipOk.CurLevel = level;
        tooltipOk.OpenPanel();
        tooltipOk.DescriptTxt.text = descript;
        tooltipOk.SaveBtnTxt.text = okStr;
        tooltipOk.NonSaveBtnTxt.text = cancelStr;

        tooltipOk.OKCallback = okCallback;
        tooltipOk.CancleCallback = cancelCallback;
        tooltipOk.SetBtnShow(isShowCloseBtn);

        Messenger.Broadcast(MSG_UI.MSG_UI_OPEN_TOOLTIP.ToString());
    }

    /// <summary>
    /// 打开小提示信息
    /// </summary>
    public void OpenTooltip(TooltipType type, string descript = "", Action okCallback = null)
    {
        if (string.IsNullOrEmpty(descript))
        {
            descript = TextUtil.Descript;
        }

        TooltipBase tooltipSmallTip = null;
        // Picks the panel for the small-tip type. Each one is cast to TooltipSmallTip below, so
        // these three slots must hold that type.
        switch (type)
        {
            case TooltipType.SmallTip:
                tooltipSmallTip = ToolTips[2];
                break;
            //多个小提示
            case TooltipType.SmallTip_2:
                tooltipSmallTip = ToolTips[3];
                break;
            //循环小提示
            case TooltipType.SmallTipLoop:
                tooltipSmallTip = ToolTips[4];
                break;
            default:
                break;
        }

        var tooltip = tooltipSmallTip as TooltipSmallTip;
        tooltip.OpenPanel();
        tooltip.SetData(type);
        tooltip.DescriptTxt.text = descript;
        tooltip.OKCallback = okCallback;
        //非循环类的自动关闭 
        if (type != TooltipType.SmallTipLoop)
        {
            tooltip.AutoHid();
        }
    }

    /// <summary>
    /// 打开战力数值的提示信息
    /// </summary>
    public void OpenFightChangetip(int oldScore, int newScore, Action okCallback = null)
    {
        ToolFightChangeTip toolFightTip = ToolTips[5] as ToolFightChangeTip;
        // SetScore must come before OpenPanel, because OpenPanel starts the count-up tween from
        // the stored old and new scores.
        toolFightTip.SetScore(oldScore, newScore);
        toolFightTip.OpenPanel();
        toolFightTip.SetData(TooltipType.FightChange);
        toolFightTip.OKCallback = okCallback;
        toolFightTip.AutoHid();
    }

    public void CloseLoopTooltip()
    {
        ToolTips[4].ClosePanel();
    }
}
