/*
 * Lists the top-up products of the current channel's district in an infinite scroll view, after
 * dropping the first product whose id is monthcard_1. Init refreshes once right away.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopCouponPanel : UIPagePanel
{
    public DynamicInfinityScrollView InfinityScrollView;
    public override void Init()
    {
        base.Init();
        UpdateUI();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        List<TopupConfig.topup> topups = ChannelUtil.GetTopupConfigs(GameConfigInfo.Instance.ChannelData.DistrictType);
        FilterMonthCard(topups);
        InfinityScrollView.SetDataProvider(topups);
    }
    private void FilterMonthCard(List<TopupConfig.topup> _topups)
    {
        for(int i=0,max= _topups.Count;i<max;i++)
        {
            // Only the first match is removed; the loop breaks at once, so it never indexes past
            // the shortened list.
            if(_topups[i].product_id == "monthcard_1")
            {
                _topups.Remove(_topups[i]);
                break;
            }
        }
    }
}
