/*
 * Lists every shop entry of this page in an infinite scroll view. OnLoad fetches the entries and
 * sorts them with ShopHelper.CompareTo once, and each UpdateUI hands that same list to the scroll
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopCardBagPanel : UIPagePanel
{
    public DynamicInfinityScrollView InfinityScrollView;

    public Color TextNormalColor = new Color(38 / 255f, 74 / 255f, 130 / 255f);
    public Color TextSelectColor = Color.white;

    private List<ShopConfig.shop> _shopConfigs;

    public override void OnLoad()
    {
        base.OnLoad();

        _shopConfigs = Singleton<ProxyShop>.Instance.GetShopConfigByPage(PageId);
        _shopConfigs.Sort(ShopHelper.CompareTo);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        InfinityScrollView.SetDataProvider(_shopConfigs);
    }
}
