/*
 * Lists player stores in a DynamicInfinityScrollView and can swap that list for one searched store
 * and back again. UpdateUI runs from Init and on the store-list message; it fetches the list from
 * ProxyStore and shows the empty tip when there is nothing to list. Invoke_OpenSerachUI snapshots
 * the current list before opening the search UI. The search-result message then replaces the list
 * with one store and shows the reset button, and Invoke_Resetting restores the snapshot. The
 * snapshot has to be taken before a search, or reset has nothing to restore.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChamberStoresPanel : UISinglePanel
{
    public       int                     PageCount;
    public       DynamicInfinityScrollView UIScroll;
    public       Transform               NoShopTip;
    public       Button                  SearchBtn;
    public       Button                  ResetBtn;
    /// <summary>
    /// Holds the list object returned by ProxyStore, so the Clear and Add calls in the search and
    /// reset paths change that same object.
    /// </summary>
    private      List<PersonShop>        datas;
    private      List<PersonShop>        _lastDatas = new List<PersonShop>();

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_STORE.SEARCH_THE_STORE.ToString(), SearchTheStore);
        Messenger.AddListener(MSG_STORE.STORE_LIST.ToString(), UpdateUI);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener(MSG_STORE.SEARCH_THE_STORE.ToString(), SearchTheStore);
        Messenger.RemoveListener(MSG_STORE.STORE_LIST.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        datas = Singleton<ProxyStore>.Instance.GetDatas();
        NoShopTip.gameObject.SetActive(datas.Count <= 0);
        if (datas.Count > 0) StoresDisplay();
    }

    public void StoresDisplay()
    {
        datas = Singleton<ProxyStore>.Instance.GetDatas();
        UIScroll.ResetUI();
        UIScroll.SetDataProvider(datas);
    }

    public void Invoke_OpenSerachUI()
    {
        // Copies the contents instead of keeping the reference, because SearchTheStore later
        // clears datas in place.
        _lastDatas.Clear();
        _lastDatas.AddRange(datas);

        RechristenUI serachUI = Singleton<UIManager>.Instance.OpenUI(UIType.RechristenUI) as RechristenUI;
        serachUI.SerachStore();
    }

    public void Invoke_Resetting()
    {
        UIScroll.ResetUI();
        datas.Clear();
        datas.AddRange(_lastDatas);
        UIScroll.SetDataProvider(_lastDatas);
        ShowBtn(true);
    }

    /// <summary>
    /// Splits stores into pages of PageCount: 7 stores with PageCount 3 give [0..2], [3..5], [6]. A
    /// PageCount of zero throws on the modulo.
    /// </summary>
    private List<List<PersonShop>> GetStores(List<PersonShop> stores)
    {
        var tempList   = new List<List<PersonShop>>();
        int tempIndex      = 0;
        for (int i = 0, max = stores.Count; i < max; i++)
        {
            if (i % PageCount == 0)
            {
                tempList.Add(new List<PersonShop>());
                tempIndex = i / PageCount;
            }

            tempList[tempIndex].Add(stores[i]);
        }

        return tempList;
    }

    private void SearchTheStore()
    {
        datas.Clear();
        datas.Add(Singleton<ProxyStore>.Instance.GetOtherPlayerShopData());
        UIScroll.ResetUI();
        UIScroll.SetDataProvider(datas);
        ShowBtn(false);
    }

    /// <summary>
    /// Search and reset are never visible together: true shows search, false shows reset.
    /// </summary>
    private void ShowBtn(bool isShow)
    {
        SearchBtn.gameObject.SetActive(isShow);
        ResetBtn.gameObject.SetActive(!isShow);
    }
}
