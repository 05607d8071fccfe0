using NorlaLix;
using UnityEngine.UI;

/// <summary>
/// 系统解锁界面: opened by SystemUtil.HandleSystemUnlock, then told which system by
/// MSG_SYSTEM_SYSTEM_UNLOCK. Shows the system's name and icon; Go opens its bind_ui screen.
/// Guides wait while it is open and are handled again once it closes.
/// </summary>
public class SystemUnlockUI : BaseUI
{
    public Text SystemName;
    public Image SystemIcon;

    private SystemConfig.system _system;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(MSG_SYSTEM.MSG_SYSTEM_SYSTEM_UNLOCK.ToString(), OnSystemUnlock);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<int>(MSG_SYSTEM.MSG_SYSTEM_SYSTEM_UNLOCK.ToString(), OnSystemUnlock);
    }

    private void OnSystemUnlock(int systemId)
    {
        _system = SystemConfig.FindsystemById(systemId, false);
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        if (_system == null)
        {
            return;
        }
        SystemName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SystemConfig, _system.id));
        if (!string.IsNullOrEmpty(_system.unlock_icon_path))
        {
            SystemIcon.sprite = UIPathDefines.GetSpriteByPath(_system.unlock_icon_path);
        }
    }

    public void Invoke_Go()
    {
        UIType bindUI = _system != null ? StringUtil.GetEnumFromString(_system.bind_ui, UIType.None) : UIType.None;
        Invoke_Close();
        if (bindUI != UIType.None)
        {
            Singleton<UIManager>.Instance.OpenUI(bindUI);
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        Singleton<GuideManager>.Instance.HandleGuide();
    }
}
