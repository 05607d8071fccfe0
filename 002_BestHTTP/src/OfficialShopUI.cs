/// <summary>
/// Wraps one SystemStorePanel. Listener registration, release and Init are each forwarded to that
/// panel after the BaseUI step, so the panel follows this UI's lifecycle.
/// </summary>
public class OfficialShopUI : BaseUI
{
    public SystemStorePanel SystemStorePanel;

    public override void AddListener()
    {
        base.AddListener();
        SystemStorePanel.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        SystemStorePanel.ReleaseListener();
    }

    public override void Init()
    {
        base.Init();
        SystemStorePanel.Init();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }
}
