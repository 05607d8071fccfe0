/*
 * A tooltip with save and non-save buttons plus an optional close button. OnLoad replaces any
 * Button on closeBtn with a new one whose only click listener is Invoke_CloseXX. Invoke_Ok and
 * Invoke_Close clear the matching callback field, close the panel and broadcast
 * MSG_UI_CLOSE_TOOLTIP, then run the callback. Invoke_CloseXX closes and drops the cancel callback
 * without running it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确认，取消提示信息
/// </summary>
public class TooltipOkCancel : TooltipBase
{
    /// <summary>
    /// 确认按钮
    /// </summary>
    public Button SaveButton;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public Button NonSaveButton;
    /// <summary>
    /// 确认按钮文本
    /// </summary>
    public TextMeshProUGUI SaveBtnTxt;
    /// <summary>
    /// 取消按钮文本
    /// </summary>
    public TextMeshProUGUI NonSaveBtnTxt;

    public int CurLevel;

    public GameObject closeBtn;
    private bool _showBtn;

    private Button _closeBtn;
    public override void OnLoad()
    {
        base.OnLoad();

        _tooltipType = TooltipType.OkCancle;
        // The _closeBtn check makes later OnLoad calls do nothing, so listeners are not added
        // twice.
        if (_closeBtn == null && closeBtn != null)
        {
            //直接拿button
            _closeBtn = closeBtn.GetComponent<Button>();
            if (_closeBtn != null)
            {
                // DestroyImmediate removes the old Button in the same frame, before AddComponent
                // runs. The close button then has only the listener added below.
                DestroyImmediate(_closeBtn);
            }
            _closeBtn = closeBtn.AddComponent<Button>();
            _closeBtn.onClick.AddListener(Invoke_CloseXX);
        }
    }

    public override void Init()
    {
        base.Init();
    }

    public void Invoke_Ok()
    {
        var okCallback = OKCallback;
        OKCallback = null;
        ClosePanel(true);
        Messenger.Broadcast(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString());
        // The close message is broadcast before the callback runs, so listeners see the tip closed
        // before any follow-up tooltip opens.
        if (okCallback != null)
        {
            okCallback();
        }
    }

    public void Invoke_Close()
    {
        var cancleCallback = CancleCallback;
        CancleCallback = null;
        ClosePanel(true);
        Messenger.Broadcast(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString());
        if (cancleCallback != null)
        {
            cancleCallback();
        }
    }

    public void Invoke_CloseXX()
    {
        ClosePanel(true);
        // Unlike Invoke_Close, the cancel callback is dropped without being called.
        CancleCallback = null;
        Messenger.Broadcast(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString());
    }

    public override void ClosePanel(bool forceInit = true)
    {
        // forceInit is ignored and true is always passed to the base.
        base.ClosePanel(true);
        CurLevel = 0;
    }

    public void SetBtnShow(bool showBtn)
    {
        _showBtn = showBtn;
        // closeBtn must be assigned here, or this throws.
        closeBtn.SetActive(showBtn);
    }
}
