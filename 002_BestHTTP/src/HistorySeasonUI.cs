/*
 * Season-record window with two tabs: the current-season summary (BattleDataPanel) and the
 * past-tournament row (BattleCurDataPanel). It forwards listener, load and init calls to both
 * panels, then opens on the current-season tab. SetUIShow switches which panel is active and gives
 * the active tab's button the selected sprite.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class HistorySeasonUI : BaseUI
{

    public BattleDataPanel BattleDataPanel;
    public BattleCurDataPanel BattleCurDataPanel;
    public Image Btn1;
    public Image Btn2;

    private Sprite selSpt;
    private Sprite notSelSpt;
    public override void AddListener()
    {
        base.AddListener();
        BattleDataPanel.AddListener();
        BattleCurDataPanel.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        BattleDataPanel.ReleaseListener();
        BattleCurDataPanel.ReleaseListener();
       

    }

    public override void Init()
    {
        base.Init();
        BattleDataPanel.Init();
        BattleCurDataPanel.Init();
        // Both panels run Init, and so fetch data, before the tab is chosen. The history panel
        // therefore loads its list even while hidden.
        UpdateUI();
    }
    public override void OnLoad()
    {
        base.OnLoad();
        BattleDataPanel.OnLoad();
        BattleCurDataPanel.OnLoad();
        // Loaded here and used by SetUIShow, so OnLoad must come before Init.
        selSpt = UIPathDefines.GetSpriteByPath("Atlas_Common", "btn_label_06");
        notSelSpt = UIPathDefines.GetSpriteByPath("Atlas_Common", "btn_label_05");
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        Invoke_curSeason();
    }
    public void Invoke_curSeason()
    {
        SetUIShow(true);
    }
    public void Invoke_hisSeason()
    {
        SetUIShow(false);
    }

    /// <summary>
    /// 战绩记录
    /// </summary>
    public void Invoke_BattleRecord()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.RankRecordUI);
    }

    /// <summary>
    /// 控制UI的显示和隐藏
    /// </summary>
    /// <param name="isActive"></param>
    void SetUIShow(bool isActive)
    {
        // true shows the current-season panel and hides the history row; false does the reverse.
        BattleDataPanel.gameObject.SetActive(isActive);
        BattleCurDataPanel.gameObject.SetActive(!isActive);
        // Sprites follow activeInHierarchy, so while this window itself is inactive both buttons
        // get the unselected sprite.
        Btn1.sprite = BattleDataPanel.gameObject.activeInHierarchy ? selSpt : notSelSpt;
        Btn2.sprite = BattleCurDataPanel.gameObject.activeInHierarchy ? selSpt : notSelSpt;
    }



}
