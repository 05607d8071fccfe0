/*
 * A tooltip with a single OK button. Before either callback runs, it clears that callback field
 * and closes the panel. Closing resets CurLevel to 0, so a callback can open a new tooltip at any
 * level without being blocked. It then broadcasts MSG_UI_CLOSE_TOOLTIP.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确认提示信息
/// </summary>
public class TooltipOK : TooltipBase
{
    /// <summary>
    /// 确认按钮
    /// </summary>
    public Button OkButton;
    /// <summary>
    /// 确认按钮文本
    /// </summary>
    public TextMeshProUGUI OkBtnTxt;

    /// <summary>
    /// Priority of the tip on show. TooltipUI ignores requests with a lower level, and ClosePanel
    /// sets it back to 0.
    /// </summary>
    public int CurLevel;
    public override void OnLoad()
    {
        base.OnLoad();

        _tooltipType = TooltipType.Ok;
    }

    public override void Init()
    {
        base.Init();
    }


    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
    }

    public void Invoke_Ok()
    {
        // The callback is copied and the field cleared first, so it runs at most once. A new
        // callback set by code inside it is not wiped.
        var okCallback = OKCallback;
        OKCallback = null;
        ClosePanel(true);
        if (okCallback != null)
        {
            okCallback();
        }
        Messenger.Broadcast(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString());
    }

    public void Invoke_Close()
    {
        var cancleCallback = CancleCallback;
        CancleCallback = null;
        ClosePanel(true);
        if (cancleCallback != null)
        {
            cancleCallback();
        }
        Messenger.Broadcast(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString());
    }

    /// <summary>
    /// Resetting the level here means any close, not only these buttons, lets lower-priority tips
    /// open again.
    /// </summary>
    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        CurLevel = 0;
    }
}
