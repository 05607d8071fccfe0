/*
 * Runs the magic container page. It fills a scroll view with the player's containers and previews
 * the chosen figure, pedestal and container together. A click on a grid cell broadcasts
 * MagicContainer_Select_Notify, which reaches Invoke_OnClick; that records the choice with
 * ProxyUser and reloads the 3D preview. Change-success and shop-purchase broadcasts refresh the
 * page while it is active.
 */
using NorlaLix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MagicContainerPanel : UIPagePanel
{
    public DynamicInfinityScrollView MaigicDy;
    List<MagicContainer> magicDatas = null;

    private int _select = -1;

    public FigureModelPanel FigureModelPanel;
    public FigureDisplayUI FigureDisplayUI;
    int iMax;
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_MAGICCONTAINER_Notify.ToString(), SuccessChange);
        Messenger.AddListener<int>(Define.MagicContainer_Select_Notify.ToString(), Invoke_OnClick);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_MAGICCONTAINER_Notify.ToString(), SuccessChange);
        Messenger.RemoveListener<int>(Define.MagicContainer_Select_Notify.ToString(), Invoke_OnClick);
    }
    public override void Init()
    {
        base.Init();
        FigureModelPanel.Init();
        MaigicDy.ResetUI();
        UpdateUI();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        // The current choice is applied to the preview before the list is handed to the scroll
        // view.
        magicDatas = Singleton<ProxyUser>.Instance.GetMagicContainerData();
        _select = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.magiccontainer);
        Invoke_OnClick(_select);
        MaigicDy.SetDataProvider(magicDatas);

    }

    /// <summary>
    /// 切换按钮的点击响应
    /// </summary>
    public void Invoke_OnClick(int index)
    {
        // The id is stored even when no entry matches, but then neither the equip record nor the
        // preview changes.
        _select = index;
        var temp = magicDatas.Find((MagicContainer model) =>
        {
            return model.WeaponID == index;
        });
        if (temp == null)
            return;
        // The choice is recorded before the three choice ids are read for the preview below.
        Singleton<ProxyUser>.Instance.AddCurEquip(ProxyUser.LookDataType.magiccontainer, _select);
        var data = Singleton<ProxyUser>.Instance.GetFigureData().Find((Figure model) =>
        {
            return model.FigureId == Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure);
        });

        float scale = 1f;
        // This page previews at model scale 1 with a -20 degree tilt on X.
        FigureModelPanel.LoadModelByModelId(Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.figure),
            Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.pedestal),
            Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.magiccontainer), scale, -20f);
        FigureDisplayUI.SedData(ProxyUser.LookDataType.magiccontainer, _select);
    }

    /// <summary>
    /// 切换成功
    /// </summary>
    /// <param name="id"></param>
    void SuccessChange(int id)
    {
        // Inactive pages ignore the broadcast.
        if (this.gameObject.activeInHierarchy)
        {
            _select = id;
            UpdateUI();
        }
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    void SuccessBuy()
    {
        if (this.gameObject.activeInHierarchy && _select != -1)
        {
            // Purchases of other item types do not refresh this page.
            if(Singleton<ProxyUser>.Instance.itemType == Define.ItemType.MagicContainer)
            {
                UpdateUI();
                FigureDisplayUI.SedData(ProxyUser.LookDataType.magiccontainer, _select);
            }
          
        }
    }
}
