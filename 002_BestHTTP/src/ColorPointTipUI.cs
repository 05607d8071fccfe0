/*
 * Shows a tip that closes itself Delay seconds after Init through Unity's Invoke. A click closes
 * it early and opens ColorPointRuleUI.
 */
using MSG;
using UnityEngine;

/// <summary>
/// 色点清晰界面
/// </summary>
public class ColorPointTipUI : BaseUI
{
    /// <summary>
    /// 自动消失时间
    /// </summary>
    [Header("自动消失时间")]
    public float Delay = 3f;

    #region 继承函数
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
        Invoke("Invoke_Close", Delay);
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Cancelling the pending call stops a second close later. Example: with Delay 3, a tap at
        // 1 s removes the call due at 3 s.
        CancelInvoke("Invoke_Close");
    }
    #endregion


    #region 组件事件函数
    /// <summary>
    /// 点击事件处理
    /// </summary>
    public void Invoke_Click()
    {
        Invoke_Close();
        Singleton<UIManager>.Instance.OpenUI(UIType.ColorPointRuleUI);
    }
    #endregion
}
