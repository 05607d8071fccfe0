/*
 * A short-lived tip panel. Opening it restarts its Animation and cancels any pending Hide. AutoHid
 * runs the OK callback at once, not on close, then schedules Hide 1.5 s later. TooltipUI skips
 * AutoHid only for the looping type.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小提示
/// </summary>
public class TooltipSmallTip : TooltipBase
{
    /// <summary>
    /// 动画组件
    /// </summary>
    public Animation Animation;

    public override void OnLoad()
    {
        base.OnLoad();
        _tooltipType = TooltipType.SmallTip;
    }

    public override void Init()
    {
        base.Init();
    }

    public void AutoHid()
    {
        if (OKCallback != null)
        {
            OKCallback();
        }

        Invoke("Hide", 1.5f);
    }

    public void Hide()
    {
        ClosePanel();
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        //停止自动隐藏事件 
        CancelInvoke("Hide");

        if (Animation != null)
        {
            Animation.Stop();
            Animation.Play();
        }
    }
}
