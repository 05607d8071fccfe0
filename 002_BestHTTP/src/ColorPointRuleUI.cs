/*
 * Shows a rules panel whose only behaviour is a click that closes it and opens ColorPointDescUI;
 * the other overrides defer to BaseUI.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MSG;

public class ColorPointRuleUI : BaseUI
{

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
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }
    #endregion


    #region 组件事件函数
    public void Invoke_Click()
    {
        Invoke_Close();
        Singleton<UIManager>.Instance.OpenUI(UIType.ColorPointDescUI);
    }
    #endregion

}
