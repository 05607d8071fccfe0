/// <summary>
/// A panel with no behaviour of its own: every override only calls the BaseUI version.
/// </summary>
public class NoTeamUI : BaseUI
{
    public override void AddListener() {
        base.AddListener();
    }

    public override void ReleaseListner() {
        base.ReleaseListner();
    }

    public override void Init() {
        base.Init();
    }

    public override void OnLoad() {
        base.OnLoad();
    }

    public override void UpdateUI() {
        base.UpdateUI();
    }
}
