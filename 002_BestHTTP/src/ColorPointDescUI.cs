/*
 * Shows a panel with no behaviour of its own: every override only calls the BaseUI version.
 * ColorPointRuleUI opens it on click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MSG;

public class ColorPointDescUI : BaseUI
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
}
