/*
 * Manages a group of color filter toggles for a card filter view and sends the chosen colors back
 * to it. OnLoad collects every CardColorItem under ColorParent, including inactive ones, and
 * indexes them by color. Init later sets each toggle from the colors the filter view already
 * holds. On each click, OnItemClick applies the "All" versus single-color rules, or the
 * single-choice rule, and then SetColors pushes every color whose toggle is on to the
 * CardFilterView. OnLoad must run before Init and any click, because both use the index and the
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardColorPanel : UISinglePanel
{
    public GameObject ColorParent;
    private CardColorItem[] _colorItems;
    private CardFilterView _cardFilterView;

    [Header("是否多选")]
    public bool MultipleChoice = true;
    /// <summary>
    /// Maps each color value to the first item found with it; later duplicates are logged and left
    /// out, so they are not driven by SetToggle, SetTogglesOff, SetColors or Init.
    /// </summary>
    private Dictionary<int, CardColorItem> toggleDic = new Dictionary<int, CardColorItem>();

    public override void OnLoad()
    {
        base.OnLoad();
        // The filter view is expected on the same object as the owning UI; without it the items
        // are neither collected nor indexed.
        _cardFilterView = _baseUI.GetComponent<CardFilterView>();
        if (_cardFilterView == null)
        {
            RENMERIODebuger.LogError(GetType() + "/ OnLoad() / _cardFilterView == null");
            return;
        }

        _colorItems = ColorParent.GetComponentsInChildren<CardColorItem>(true);
        for (int i = 0, max = _colorItems.Length; i < max; i++)
        {
            _colorItems[i].SetManager(this);
        }

        CheckSameColor();
    }

    public override void Init()
    {
        base.Init();
        var listColor = _cardFilterView.GetColors();
        foreach (var kvp in toggleDic)
        {
            // A toggle is turned on only if its color value appears in the view's current list.
            if (listColor.Contains(kvp.Key))
            {
                kvp.Value.ToggleOn();
            }
            else
            {
                kvp.Value.ToggleOff();
            }
        }
    }

    /// <summary>
    /// 检测场景内是否有重复颜色
    /// </summary>
    private void CheckSameColor()
    {
        for (int i = 0, max = _colorItems.Length; i < max; i++)
        {
            var cardColor = (int)_colorItems[i].CardColor;
            if (toggleDic.ContainsKey(cardColor))
            {
                RENMERIODebuger.LogALNOZO("筛选颜色重复1,gameobject name :" + toggleDic[cardColor].gameObject.name);
                RENMERIODebuger.LogALNOZO("筛选颜色重复2,gameobject name :" + _colorItems[i].gameObject.name);
            }
            else
            {
                toggleDic.Add(cardColor, _colorItems[i]);
            }
        }
    }

    /// <summary>
    /// Sets one color's toggle directly, without going through the item's click handler, so no
    /// further OnItemClick runs; unknown colors are only logged.
    /// </summary>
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

    private void SetTogglesOff(CardColorItem colorItem)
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
    /// Gathers the color of every toggle that is on, without duplicates, e.g. red and blue on gives
    /// a two-entry list, and hands it to the filter view.
    /// </summary>
    private void SetColors()
    {
        List<int> colors = new List<int>();
        foreach (var item in toggleDic.Values)
        {
            if (item.Toggle.isOn)
            {
                var itemColor = (int)item.CardColor;
                if (!colors.Contains(itemColor))
                {
                    colors.Add(itemColor);
                }
            }
        }
        if (_cardFilterView != null)
        {
            _cardFilterView.SetColors(colors);
        }
    }

    public void OnItemClick(CardColorItem colorItem)
    {
        // In multi-choice mode, "All" and single colors exclude each other, and turning off
        // the last single color falls back to "All".
        if (MultipleChoice)
        {
            // Clicking "All" always leaves it on, even when the click turned it off.
            if (colorItem.CardColor == Define.CardColor.All)
            {
                if (!colorItem.Toggle.isOn)
                {
                    colorItem.ToggleOn();
                }
                //关闭其他按钮
                SetTogglesOff(colorItem);
            }
            else
            {
                if (colorItem.Toggle.isOn)
                {
                    //关闭多选按钮
                    SetToggle((int)Define.CardColor.All, false);
                }
                else
                {
                    //判断除了多选外，是否全关
                    var allOff = true;
                    foreach (var item in toggleDic.Values)
                    {
                        if (item.CardColor == Define.CardColor.All)
                        {
                            continue;
                        }
                        if (item.Toggle.isOn)
                        {
                            allOff = false;
                            break;
                        }
                    }
                    if (allOff)
                    {
                        SetToggle((int)Define.CardColor.All, true);
                    }
                }
            }
        }
        else
        {
            // In single-choice mode, turning an item off switches on the toggle registered under
            // color value 0, and turning one on switches all the others off.
            if (!colorItem.Toggle.isOn)
            {
                SetToggle(0, true);
            }
            else
            {
                //关闭其他按钮
                SetTogglesOff(colorItem);
            }
        }
        // Runs after every click in either mode, so the filter view always receives the final
        // toggle state.
        SetColors();
    }
}
