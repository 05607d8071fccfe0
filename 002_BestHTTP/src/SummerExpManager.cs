/*
 * Decides when to show the summer experience popup and the level-up screen after an experience
 * change. While popping is enabled, each change opens the popup, then the level-up screen if the
 * player's level differs from the saved record, and then saves the record. While popping is
 * disabled, changes are only counted in ticks, and PopUI re-enables popping and shows the popup
 * once.
 */
using System;
using UnityEngine;

public class SummerExpManager : Singleton<SummerExpManager>
{
    private int ticks = 0;
    private bool _popEnable;

    public SummerExpManager()
    {
        _popEnable = true;
    }

    ////暑期活动经验事件

    public void SetPopEnable(bool isPop)
    {
        _popEnable = isPop;
    }

    public void OnExpChange()
    {
        if (_popEnable)
        {
            Open();
            this.ticks = 0;
        }
        else
        {
            this.ticks++;
        }
    }

    private void Open()
    {
		Singleton<UIManager>.Instance.OpenUI(UIType.SummerExpUpgradeUI);
        PopUpgradeUI();
    }

    public void PopUI()
    {
        _popEnable = true;
        OnExpChange();
    }

    public void PopUpgradeUI()
    {
        if (Singleton<ProxyUser>.Instance.SyncCharMsg.level != Singleton<ProxyUser>.Instance.LevelRecord)
        {
            UpgradeUI compoent = Singleton<UIManager>.Instance.OpenUI(UIType.UpgradeUI) as UpgradeUI;
            compoent.Show(new Action(this.OnUpgradeUIClose));
        }
        else
        {
            this.OnUpgradeUIClose();
        }

        // Runs right after the level-up screen is opened, not when it closes, so the record
        // matches the current level and the next call skips the screen.
        SaveLastRecord();
    }

    private void OnUpgradeUIClose()
    {
        Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), () =>
        {
            SystemUtil.HandleSystemUnlock();
        });
    }

    public void SaveLastRecord()
    {
        Singleton<ProxyUser>.Instance.SaveRecordData();
    }
}
