/*
 * Exchange-shop page with sub-tabs that lists the entries of the selected child page and refreshes
 * on each buy-success broadcast. Inside a ShopUI, entries are sorted with HasCompareTo for pages
 * in FacadePageIds and with CompareTo otherwise. The ShopUI header is set to the selected page
 * while this panel is active. Expired entries are filtered out before the list reaches the scroll
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopExChangePanel : ShopChildPagePanel
{
    public DynamicInfinityScrollView InfinityScrollView;
    [Header("外观子也签")]
    public List<int> FacadePageIds;
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);
    }
    public override void OnLoad()
    {
        base.OnLoad();
     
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
            if (page != null && FacadePageIds.Contains(page.id))
            {
                shops.Sort(ShopHelper.HasCompareTo);
            }
            else
            {
                shops.Sort(ShopHelper.CompareTo);
            }
            // A refresh that runs while this panel is not active in the hierarchy, such as one
            // from the buy-success message, leaves the header unchanged.
            if (gameObject.activeInHierarchy)
            {
                shopUI.SetPageHeader(page);
            }
        }
        ToolUtils.FilterOverTimeDatas(shops);
        InfinityScrollView.SetDataProvider(shops);
    }
}
