/*
 * Splits a flat list of shops into pages of PageStoreCount (6), feeds them to a UIScrollFlow, then
 * jumps to the first page. The lifecycle overrides only defer to the base class, and OnLoad keeps
 * a reference to the owning PersonalStoreUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoresPagePanel : UISinglePanel
{
    public const int PageStoreCount = 6;

    public UIScrollFlow ScrollFlow;

    private List<PersonShop> _stores;
    private PersonalStoreUI _personalStoreUI;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _personalStoreUI = _baseUI as PersonalStoreUI;
    }

    public override void Init()
    {
        base.Init();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public void SetPageItemDatas(List<PersonShop> stores)
    {
        ScrollFlow.SetData(_GetStores(stores));
        ScrollFlow.PageView.pageTo(0, true);
    }

    //得到划动数据
    private List<List<PersonShop>> _GetStores(List<PersonShop> stores)
    {
        List<List<PersonShop>> result = new List<List<PersonShop>>();
        int pageIndex = 0;
        for (int i = 0, count = stores.Count; i < count; i++)
        {
            // A new page starts at every multiple of six: 14 shops give pages of 6, 6 and 2, with
            // i = 12 opening page index 2. An empty list gives no pages.
            if (i % PageStoreCount == 0)
            {
                result.Add(new List<PersonShop>());
                pageIndex = i / PageStoreCount;
            }
            result[pageIndex].Add(stores[i]);
        }
        return result;
    }
}
