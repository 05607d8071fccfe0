using static Define;
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Color filter for the album. All acts as "all colors" and cannot be on together with a
/// specific color.
/// </summary>
public class PictorialColorPanel : UISinglePanel
{
    public GameObject ColorParent;
    //是否多选
    [Header("是否多选")]
    public bool MultipleChoice = true;
    private PictorialColorItem[] _colorItems;

    private PictorialUI _pictorialUI;

    private Dictionary<int, PictorialColorItem> toggleDic = new Dictionary<int, PictorialColorItem>();

    public override void OnLoad()
    {
        base.OnLoad();
        _pictorialUI = _baseUI as PictorialUI;
        _colorItems = ColorParent.GetComponentsInChildren<PictorialColorItem>(true);
        for (int i = 0, len = _colorItems.Length; i < len; i++)
        {
            _colorItems[i].SetManager(this);
        }
        // Only the first item for each color goes into toggleDic. Later duplicates are logged and
        // ignored.
        CheckSameColor();
    }

    public override void Init()
    {
        base.Init();
        List<int> colors = _pictorialUI.GetColors();
        foreach (var item in toggleDic)
        {
            // Colors restored from the UI that have no item are skipped without a message.
            if (colors.Contains(item.Key))
            {
                item.Value.ToggleOn();
            }
            else
            {
                item.Value.ToggleOff();
            }
        }
    }

    /// <summary>
    /// 检测颜色筛选条件是否重复
    /// </summary>
    private void CheckSameColor()
    {
        for (int i = 0, len = _colorItems.Length; i < len; i++)
        {
            int index = (int)_colorItems[i].CardColor;
            if (toggleDic.ContainsKey(index))
            {
                RENMERIODebuger.LogALNOZO("筛选颜色重复1,gameobject name :" + toggleDic[index].gameObject.name);
                RENMERIODebuger.LogALNOZO("筛选颜色重复2,gameobject name :" + _colorItems[i].gameObject.name);
            }
            else
            {
                toggleDic.Add(index, _colorItems[i]);
            }
        }
    }

    /// <summary>
    /// 设置开关的状态
    /// </summary>
    /// <param name="color"></param>
    /// <param name="isOn"></param>
    private void SetToggle(int color, bool isOn)
    {
        if (toggleDic.ContainsKey(color))
        {
            if (isOn)
            {
                toggleDic[color].ToggleOn();
            }
            else
            {
                toggleDic[color].ToggleOff();
            }
        }
        else
        {
            RENMERIODebuger.LogALNOZO("未找到颜色, " + color);
        }
    }

    private void SetTogglesOff(PictorialColorItem colorItem)
    {
        foreach (var item in toggleDic.Values)
        {
            if (item != colorItem)
            {
                SetToggle((int)item.CardColor, false);
            }
        }
    }

    /// <summary>
    /// 设置数据
    /// 每次SetColor如果选中了任意一个颜色，_pictorialUI都会有响应事件
    /// 执行一次搜索
    /// </summary>
    private void SetColors()
    {
        List<int> _colors = new List<int>();
        foreach (PictorialColorItem item in toggleDic.Values)
        {
            if (item.Toggle.isOn)
            {
                int color = (int)item.CardColor;
                if (!_colors.Contains(color))
                {
                    _colors.Add(color);
                }
            }
        }
        if (_pictorialUI != null)
        {
            _pictorialUI.SetColors(_colors);
        }
    }

    public void OnItemClick(PictorialColorItem colorItem)
    {
        if (MultipleChoice)//多选
        {
            //无颜色
            if (colorItem.CardColor == CardColor.All)
            {
                if (colorItem.Toggle.isOn == false)
                {
                    colorItem.ToggleOn();
                }
                SetTogglesOff(colorItem);
            }
            else//其他颜色
            {
                // The clicked item has already been flipped, so isOn here is its new state.
                // Turning a color on clears All.
                if (colorItem.Toggle.isOn)
                {
                    SetToggle((int)CardColor.All, false);
                }
                else
                {
                    // Turning off the last specific color turns All back on, so the selection
                    // is never empty.
                    bool selected = true;
                    foreach (var item in toggleDic.Values)
                    {
                        if (item.CardColor == CardColor.All)
                        {
                            continue;
                        }
                        if (item.Toggle.isOn)
                        {
                            selected = false;
                            break;
                        }
                    }
                    if (selected)
                    {
                        SetToggle((int)CardColor.All, true);
                    }
                }
            }
        }
        else//单选
        {
            // In single-select mode, turning a color off falls back to All, and turning one on
            // clears all the others.
            if (colorItem.Toggle.isOn == false)
            {//无颜色
                SetToggle((int)CardColor.All, true);
            }
            else
            {
                SetTogglesOff(colorItem);
            }
        }
        // The filter is always sent, even when the state is unchanged. Colors are reported in
        // dictionary order without duplicates.
        SetColors();
    }
}
