/*
 * Pedestal selection page. UpdateUI pulls the pedestal list and the current choice from ProxyUser,
 * feeds the scroll view and re-selects that choice. Grid cells broadcast Pedestal_Select_Notify,
 * which lands in Invoke_OnClick; it records the choice as the current equip and reloads the figure
 * preview with the chosen figure, pedestal and magic container. Change and purchase messages
 * refresh the page only while it is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PedestalChangePanel : UIPagePanel
{
    /// <summary>
    /// -1 means no selection. Close resets to it, so SuccessBuy ignores purchases afterward.
    /// </summary>
    private int selected = -1;

    public DynamicInfinityScrollView PedestalDynam;
    public FigureModelPanel FigureModelPanel;
    public FigureDisplayUI FigureDisplayUI;

    private List<Pedestal> pedestalDatas;
    private MSG.SyncCharMsg SyncCharMsg;

    private int iMax;

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_PEDESTAL_Notify.ToString(), SuccessChange);
        Messenger.AddListener<int>(Define.Pedestal_Select_Notify.ToString(), Invoke_OnClick);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_PEDESTAL_Notify.ToString(), SuccessChange);
        Messenger.RemoveListener<int>(Define.Pedestal_Select_Notify.ToString(), Invoke_OnClick);
    }

    public override void Init()
    {
        base.Init();

        FigureModelPanel.Init();
        UpdateUI();
        PedestalDynam.ResetUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        pedestalDatas = Singleton<ProxyUser>.Instance.GetPedestalData();
        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        selected = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.pedestal);

        PedestalDynam.SetDataProvider(pedestalDatas);
        Invoke_OnClick(selected);
    }

    public void Invoke_OnClick(int id)
    {
        selected = id;
        // selected is stored before this check, so an id missing from the list is kept but changes
        // nothing else.
        var temppedstal = pedestalDatas.Find(model => model.PedestalId == selected);
        if (temppedstal == null) return;

        // The equip is recorded before the preview reload, which reads the pedestal choice back
        // from ProxyUser.
        Singleton<ProxyUser>.Instance.AddCurEquip(ProxyUser.LookDataType.pedestal, selected);
        FigureDisplayUI.SedData(ProxyUser.LookDataType.pedestal, selected); // 改变右上方形象界面

        Figure figure = Singleton<ProxyUser>.Instance.GetFigureData().Find(model => model.FigureId == Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure));

        float mongzhuangset = 1;
        if (figure.GetFigureType == GetLookType.CardDelivery)
        {
            mongzhuangset = 1;
        }
        FigureModelPanel.LoadModelByModelId(Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure), Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.pedestal), Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.magiccontainer), mongzhuangset, -20f);
    }

    void SuccessChange(int id)
    {
        // Change messages that arrive while the page is inactive are dropped; the next Init or
        // UpdateUI rereads ProxyUser anyway.
        if (gameObject.activeInHierarchy)
        {
            SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
            UpdateUI();
        }
    }

    public void Close()
    {
        selected = -1;
    }

    void SuccessBuy()
    {
        // Refreshes only for pedestal purchases made while this page is open and has a selection.
        if (gameObject.activeInHierarchy && selected != -1 && Singleton<ProxyUser>.Instance.itemType == Define.ItemType.Pedestal)
        {
            UpdateUI();
            FigureDisplayUI.SedData(ProxyUser.LookDataType.pedestal, selected); // 改变右上方形象界面
        }
    }
}
