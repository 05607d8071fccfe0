/*
 * Shows the system shop as pages of eight items in a UIScrollFlow, along with the next refresh
 * time. If shop data exists and Beoverdue returns true for its next flush time, Init shows it
 * right away. Otherwise Init sends a sync request and keeps the scroll hidden until the
 * UPDATE_SYSTEM_STORE message calls UpdateUI. Invoke_RefreshTime asks the player to confirm a paid
 * refresh whose ticket cost grows with the number of refreshes already done.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MSG;

/// <summary>
/// 系统商店界面
/// </summary>
public class SystemStorePanel : UIPagePanel
{
    public UIScrollFlow UIScroll;
    public Transform LeftArrows;//左箭头
    public Transform RightArrows;//右箭头
    public Text  FreshTime;

    private int PagingIndex = 0;
    private msg_SystemShopData _systemShopData;
    public int PageCardCount = 8;
    private List<List<msg_SystemShopItem>> _systemShopItems;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_STORE.UPDATE_SYSTEM_STORE.ToString(), UpdateUI);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_STORE.UPDATE_SYSTEM_STORE.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
        PagingIndex = 0;
        _systemShopData = Singleton<ProxyStore>.Instance.GetSystemStoreDatas();
        UIScroll.gameObject.SetActive(false);
        if (_systemShopData == null || !ToolUtils.Beoverdue(_systemShopData.next_flush_time))
        {
            Invoke_Req();
        }
        else
        {
            UpdateUI();
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        _systemShopData = Singleton<ProxyStore>.Instance.GetSystemStoreDatas();
        if (_systemShopData != null)
        {
             UIScroll.gameObject.SetActive(true);
            _systemShopItems = _GetDatas(_systemShopData.item_list);
            UIScroll.SetData(_systemShopItems);
            UIScroll.PageView.pageTo(PagingIndex, true);
            // The next flush time is shown as hours and minutes in the "HH:mm" format.
            FreshTime.text = ToolUtils.GetDataTime(_systemShopData.next_flush_time).ToString("HH:mm");
        }
    }

    public void Invoke_LeftArrow()
    {
        // Paging is relative to the page view's current page index.
        UIScroll.PageView.pageTo(UIScroll.PageView.CurPageIndex - 1, true);
    }

    public void Invoke_RightArrow()
    {
        UIScroll.PageView.pageTo(UIScroll.PageView.CurPageIndex + 1, true);
    }

    public void Invoke_Req()
    {
        Singleton<ProxyStore>.Instance.MSG_SYNC_SYSTEM_SHOP_REQ();
    }

    public void Invoke_RefreshTime()
    {
        if (_systemShopData != null)
        {
            // The cost is base + add × flush_times, capped at the max parameter; with base 10, add
            // 5 and 3 refreshes it is 25, or 20 if the max is 20.
            int tick = ParameterConfig.FindparameterById(ParameterEnum.SystemStoreRefetTickBase).value
                + ParameterConfig.FindparameterById(ParameterEnum.SystemStoreRefetTickAdd).value * _systemShopData.flush_times;
            tick = tick <= ParameterConfig.FindparameterById(ParameterEnum.SystemStoreRefetTickMax).value
                ? tick : ParameterConfig.FindparameterById(ParameterEnum.SystemStoreRefetTickMax).value;
            TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.RefreshSystemShop, tick, _systemShopData.flush_times),
                    TextUtil.OK, TextUtil.Cancel, delegate () { 
                    // The ticket check runs when OK is pressed and needs strictly more tickets
                    // than the cost, so a player holding exactly the cost gets the not-enough tip.
                    if (Singleton<ProxyUser>.Instance.SyncCharMsg.ticket>tick)
                    {
                        Singleton<ProxyStore>.Instance.MSG_FLUSH_SYSTEM_SHOP_REQ();
                    }
                    else
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.ticketNotEnough);
                    }
                     });
        }
    }

    private List<List<msg_SystemShopItem>> _GetDatas(List<msg_SystemShopItem> cards)
    {
        List<List<msg_SystemShopItem>> result = new List<List<msg_SystemShopItem>>();
        int groupIndex = 0;
        for (int i = 0, num = cards.Count; i < num; i++)
        {
            // Uses the same grouping as the store pages, with PageCardCount items per page: 17
            // items give pages of 8, 8 and 1.
            if (i % PageCardCount == 0)
            {
                result.Add(new List<msg_SystemShopItem>());
                groupIndex = i / PageCardCount;
            }
            result[groupIndex].Add(cards[i]);
        }
        return result;
    }
}
