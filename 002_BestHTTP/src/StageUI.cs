/*
 * Hub screen whose four buttons each open another screen through UIManager: TrialUI, StageUI2,
 * ExpeditionUI and RiddleUI. The lifecycle overrides only defer to BaseUI.
 */
using UnityEngine;
using UnityEngine.UI;
public class StageUI : BaseUI
{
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

    public void Invoke_XinShou()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.TrialUI);
    }

    public void Invoke_FuBen()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.StageUI2);
    }

    public void Invoke_JieMi()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.ExpeditionUI);
    }

    public void Invoke_RiddleUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.RiddleUI);
    }
}
