/*
 * Shop page with sub-tabs that lists the entries of the selected child page and refreshes on each
 * MSG_SHOP_BUY_SUCESS broadcast. Inside a ShopUI, entries are sorted with HasCompareTo when the
 * page id is in FacadePageIds and with CompareTo otherwise. Expired entries are then filtered out
 * before the list goes to the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopCommonPanel : ShopChildPagePanel
{
    public DynamicInfinityScrollView DynamicInfinityScrollView;
    [Header("外观子页签")]
    public List<int> FacadePageIds;
    public override void AddListener()
    {
        base.AddListener();
        // Added here and removed in ReleaseListener with the same key and delegate, so the two
        // must stay paired.
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        ShopPageConfig.shoppage page = GetActivityShopPage();
        List<ShopConfig.shop> shops = new List<ShopConfig.shop>();
        if (page != null)
        {
            shops.AddRange(Singleton<ProxyShop>.Instance.GetShopConfigByPage(page.id));
        }

        ShopUI shopUI = _baseUI as ShopUI;
        if (shopUI != null)
        {
            if(page != null && FacadePageIds.Contains(page.id))
            {
                shops.Sort(ShopHelper.HasCompareTo);
            }
            else
            {
                shops.Sort(ShopHelper.CompareTo);
            }
            
        }
        ToolUtils.FilterOverTimeDatas(shops);
        this.DynamicInfinityScrollView.SetDataProvider(shops);
    }
}
