/*
 * Groups the sub-panels of a player profile page and forwards the page's listener, load and init
 * calls to them. On Init it reads the viewed player's data and the view type from the owning
 * PersonnalDataUI. It hands both to every sub-panel, so each one chooses between the own-profile
 * and other-player display.
 */
using MSG;

public class PersonDataPanel : UIPagePanel
{
    public CombatGainsPanel CombatGainsPanel;//战绩
    public MessagePanel MessagePanel;//个人信息
    public FigurePanel FigurePanel;//形象速查
    public SocialPanel SocialPanel;//社交
    public HistorySeasonPanel HistorySeasonPanel;//历史赛季

    private msg_LookPlayerData _friendData;
    private PersonDataType _PerType;



    public override void AddListener()
    {
        base.AddListener();
        MessagePanel.AddListener();
        FigurePanel.AddListener();
        CombatGainsPanel.AddListener();
        SocialPanel.AddListener();
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        MessagePanel.ReleaseListener();
        FigurePanel.ReleaseListener();
        CombatGainsPanel.ReleaseListener();
        SocialPanel.ReleaseListener();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        MessagePanel.OnLoad();
        FigurePanel.OnLoad();
    }

    public override void Init()
    {
        base.Init();
        // If the owner isn't a PersonnalDataUI, the fields keep their earlier values; before any
        // successful Init these are null and the enum default.
        PersonnalDataUI _ui = _baseUI as PersonnalDataUI;
        if (_ui != null)
        {
            _friendData = _ui.GetFriendData;
            _PerType = _ui.GetDataType;
        }

        MessagePanel.SetData(_PerType, _friendData);
        FigurePanel.SetData(_PerType, _friendData);
        CombatGainsPanel.SetData(_PerType, _friendData);
        HistorySeasonPanel.SetData(_PerType, _friendData);
        SocialPanel.SetData(_PerType, _friendData);
    }
}
