/*
 * Base class for tooltip panels. It holds the OK and cancel callbacks, the description text and
 * the tooltip type. Init finds the description Text at the child path Bg/Text, so every tooltip
 * prefab needs that hierarchy before DescriptTxt is used. Subclasses set _tooltipType in OnLoad,
 * and SetData can override it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// tip基类
/// </summary>
public class TooltipBase : UISinglePanel
{
    /// <summary>
    /// 点击确认按鈕回调
    /// </summary>
    public Action OKCallback;

    /// <summary>
    /// 点击取消按鈕触发
    /// </summary>
    private Action _cancleCallback;
    public Action CancleCallback
    {
        get { return _cancleCallback; }
        set { _cancleCallback = value; }
    }
    /// <summary>
    /// 提示文本
    /// </summary>
    public Text DescriptTxt;
    /// <summary>
    /// 提示类型
    /// </summary>
    protected TooltipType _tooltipType;

    public override void Init()
    {
        base.Init();

        // Throws if Bg/Text or its Text component is missing.
        DescriptTxt = transform.Find("Bg/Text").GetComponent<Text>();
    }

    public void SetData(TooltipType tooltipType)
    {
        _tooltipType = tooltipType;
    }


    public TooltipType TooltipType
    {
        get { return _tooltipType; }
    }
    
    public void OnClick()
    {
        RENMERIODebuger.Log("测试", string.Empty);
    }
}
