/*
 * Battle settings menu: each button closes the panel, and some then open another UI or ask the
 * server to end the battle, passing true for a restart and false after the lose confirmation.
 */
using UnityEngine;

public class BattleSettingPanel : UISinglePanel
{
    public GameObject ReStartBtn;

    public override void Init()
    {
        base.Init();

        // The restart button is shown only in stage battles.
        ReStartBtn.gameObject.SetActive(Singleton<BattleManager>.Instance.BattleMode.BattleTypeBehaviour.BattleType == MSG.BATTLE_TYPE.BattleType_Stage);
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
    }

    private void SettingCancle()
    {
        ClosePanel(true);
    }

    private void SaveCallback()
    {
        Singleton<ProxyBattle>.Instance.MSG_END_BATTLE_REQ(false);
    }

    public void Invoke_Continue()
    {
        ClosePanel(true);
    }

    public void Invoke_Lose()
    {
        ClosePanel(true);
        // SaveCallback, which ends the battle without restart, is handed to this OK/Cancel prompt.
        TooltipUI.Instance.OpenOKCancelTooltip(LanguageConfig.Get("A1196"), LanguageConfig.Get("B1015"), LanguageConfig.Get("B1016"), SaveCallback);
    }

    public void Invoke_SetQuality()
    {
        ClosePanel(true);
        BaseUI setUi = Singleton<UIManager>.Instance.OpenUI(UIType.SetUI);
    }

    public void Invoke_ResetBattle()
    {
        ClosePanel(true);
    }

    public void Invoke_CameraAdapt()
    {
        ClosePanel(true);
        (this.BaseUI as BattleUI).BattleCameraAdaptPanel.OpenPanel();
    }

    public void Invoke_Restart()
    {
        Singleton<ProxyBattle>.Instance.MSG_END_BATTLE_REQ(true);
    }
}
