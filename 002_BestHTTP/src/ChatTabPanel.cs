/*
 * A tab bar of toggles that decides which chat content panel is shown. Opening the bar, or calling
 * Toggle, turns a toggle on and fires its onValueChanged by hand. The Invoke_ handlers react only
 * to the on state: they record the tab and ask ChatUI to swap panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MSG;

public class ChatTabPanel : UISinglePanel
{
    /// <summary>
    /// Toggle组
    /// </summary>
    public Toggle[] Toggles;

    /// <summary>
    /// 当前页签
    /// </summary>
    private int _curType = -1;

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);

        // _curType starts at -1, so the first opening selects Toggles[0]. After that it reopens
        // the last tab chosen.
        Toggle toggle = (_curType >= 0 && _curType < Toggles.Length) ? Toggles[_curType] : Toggles[0];
        if(toggle != null)
        {
            toggle.isOn = true;
            // Unity's Toggle raises onValueChanged only when isOn actually changes. Invoking it
            // here makes the handler run even if the toggle was already on.
            toggle.onValueChanged.Invoke(toggle.isOn);
        }
        
    }

    /// <summary>
    /// 页签切换
    /// </summary>
    /// <param name="type"></param>
    public void Toggle(ChatUI.ChatPanelType type)
    {
        int index = (int)type;
        // An index outside Toggles falls back to the first tab. GongHui (3) ends up there when
        // fewer than four toggles exist.
        Toggle toggle = (index >= 0 && index < Toggles.Length) ? Toggles[index] : Toggles[0];
        if (toggle != null)
        {
            toggle.isOn = true;
            toggle.onValueChanged.Invoke(toggle.isOn);
        }
    }

    /// <summary>
    /// 打开聊天界面
    /// </summary>
    /// <param name="type"></param>
    protected void _OpenChatPanel(ChatUI.ChatPanelType type)
    {
        _curType = (int)type;
        // _baseUI comes from SetManager, which ChatUI calls before Init.
        ChatUI chatUI = this._baseUI as ChatUI;
        chatUI.OpenPanel(type);
    }

    #region 按钮点击事件
    public void Invoke_PinDao(bool isOn)
    {
        if(isOn)
        {
            _OpenChatPanel(ChatUI.ChatPanelType.PinDao);
        }
    }

    public void Invoke_GuanZhu(bool isOn)
    {
        if (isOn)
        {
            _OpenChatPanel(ChatUI.ChatPanelType.GuanZhu);
        }
    }

    public void Invoke_DongTai(bool isOn)
    {
        if(isOn)
        {
            _OpenChatPanel(ChatUI.ChatPanelType.DongTai);
        }
    }
    #endregion
}
