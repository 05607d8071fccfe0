/*
 * Fills the coupon shop's infinite scroll view with the current channel district's top-up configs,
 * minus the month card product. Init runs UpdateUI once, and each UpdateUI fetches, filters and
 * hands over the list.
 */
using UnityEngine;
using MSG;
using System.Collections.Generic;

public class CouponUI : BaseUI
{

    public DynamicInfinityScrollView InfinityScrollView;
    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();

    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        List<TopupConfig.topup> _topups = ChannelUtil.GetTopupConfigs(GameConfigInfo.Instance.ChannelData.DistrictType);
        FilterMonthCard(_topups);
        InfinityScrollView.SetDataProvider(_topups);

    }

    /// <summary>
    ///  除掉月卡,这样写医药不污染充值表
    /// </summary>
    void FilterMonthCard(List<TopupConfig.topup>_topups)
    {
        // Only the first entry with product_id monthcard_1 is removed. The break also stops the
        // loop before iMax, fixed at the old count, can run past the shrunk list.
        for (int i = 0, iMax = _topups.Count; i < iMax; i++)
        {
            if (_topups[i].product_id == "monthcard_1")
            {
                _topups.Remove(_topups[i]);
                break;
            }
        }
    }
}
