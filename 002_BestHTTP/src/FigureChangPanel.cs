/*
 * Figure selection page. UpdateUI loads the player's figures into a scrolling grid padded with
 * Figure.Empty cells, then re-selects the current choice. Clicks arrive as Figure_Select_Notify
 * broadcasts carrying a figure id. Invoke_OnClick records that id as the figure choice, loads the
 * model together with the chosen pedestal and magic container, and passes the id to
 * FigureDisplayUI. Look-change and shop-buy messages re-run UpdateUI, but only while the panel is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

public class FigureChangPanel : UIPagePanel
{

    public Transform BackGroundTransfrom;
    public BiographyPanel BiographyPanel;

    public Transform parent;
    public DynamicInfinityScrollView FigureDynam;

    public FigureModelPanel FigureModelPanel;

    public FigureDisplayUI FigureDisplayUI;

    private int selected = -1;

    private List<Figure> figures;

    private MSG.SyncCharMsg SyncCharMsg;

    private SummonerFigureConfig.summonerfigure _curChoseData;

    private GameObject Pedestal;

    private string _oldSkin;

    private MSG.LookData FigureLookData = new MSG.LookData();

    private int sumCount;
    private int iMax;
    /// <summary>
    /// Each subscription here has a matching removal in ReleaseListener; keep the two in step so a
    /// hidden panel stops receiving messages.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), SuccessChange);
        Messenger.AddListener<int>(Define.Figure_Select_Notify.ToString(), Invoke_OnClick);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), SuccessChange);
        Messenger.RemoveListener<int>(Define.Figure_Select_Notify.ToString(), Invoke_OnClick);

    }

    public override void Init()
    {
        base.Init();
        FigureModelPanel.Init();
        UpdateUI();
        FigureDynam.ResetUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
       
        BiographyPanel.Invoke_Close();
        figures = Singleton<ProxyUser>.Instance.GetFigureData();
        // Pads the grid to at least 9 cells and to a multiple of 3. For example, 7 figures give 9
        // cells (2 Empty added), 10 give 12 (2 added), and 12 stay at 12.
        iMax = figures.Count > 9 ? figures.Count : 9;
        if (iMax > 9 && (iMax % 3 != 0))
        {
            iMax = figures.Count + (3 - figures.Count % 3); 
        }
        int temp = figures.Count;
        if (iMax != figures.Count)
        {
            for (int i = 0; i < Mathf.Abs(iMax - temp); i++)
            {
                figures.Add(Figure.Empty);
            }
        }
 
        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        selected = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure);
        FigureDynam.SetDataProvider(figures);
        Invoke_OnClick(selected);
    }

    #region Action
    /// <summary>
    /// index is a figure id, not a list position, because it is matched against FigureId. An id
    /// with no match, such as -1, returns after storing selected and changes nothing else.
    /// </summary>
    public void Invoke_OnClick(int index)
    {
        selected = index;
        Figure figureModel = figures.Find(delegate(Figure model)
        {
            return model.FigureId == selected;
        });

        if (figureModel == null) return;
        Singleton<ProxyUser>.Instance.AddCurEquip(ProxyUser.LookDataType.figure, selected);
        float fig = 1;
        if (figureModel.GetFigureType == GetLookType.CardDelivery)
        {
            fig = 1;
        }
        FigureModelPanel.LoadModelByModelId(Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure), Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.pedestal),
                Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.magiccontainer), fig, -20f);
        FigureDisplayUI.SedData(ProxyUser.LookDataType.figure, selected);
    }


    /// <summary>
    /// With selected at -1, SuccessBuy ignores purchase notices until a new selection is made.
    /// </summary>
    public void Close()
    {
        selected = -1;
    }
    #endregion


    private void SuccessChange(int id)
    {
        if (gameObject.activeInHierarchy)
        {
            SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
            UpdateUI();
        }
    }

    /// <summary>
    /// The buy-success message is shared by all shop items. It is acted on only when the last buy
    /// flow opened from FigureDisplayUI was for a summoner figure.
    /// </summary>
    private void SuccessBuy()
    {
        if (gameObject.activeInHierarchy)
        {
            if (selected != -1 &&  Singleton<ProxyUser>.Instance.itemType == Define.ItemType.SummonerFigure )
            {
                FigureDynam.ResetUI();
                UpdateUI();
                FigureDisplayUI.SedData(ProxyUser.LookDataType.figure, selected);
            }
            
        }
    }
}
