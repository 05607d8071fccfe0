/*
 * Main shop window. On load it clones one page panel per ShopPageConfig entry from inspector
 * templates, plus a tab toggle for each id up to 100, all in config sort order. SetData or Open
 * stores the requested page and child page, then UpdateUI turns on the matching tab. ToggleChanged
 * shows that tab's panel and hides the rest. The child page id is handed to a ShopChildPagePanel
 * once and then reset. A header area switches between the currency balances and one item's count.
 * It is refreshed on character sync through SyncCharUpdate.
 */
using MSG;
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public partial class ShopUI : BaseUI, IUISet
{
    [Header("面板对应多个面板属性,修改ShopPageConfig id后要重新设置")]
    public List<ShopPageData> ShopPageDatas;
    public GameObject TabToggleObj;
    public ToggleGroup TabToggleGroup;
    int _pageId;
    int _childPageId;

    public static void Open(int pageId, int childPageId = 0, int itemId = 0)
    {
        // SetData runs after OpenUI returns, so the requested page is applied after the window's
        // own load and init.
        var ui = Singleton<UIManager>.Instance.OpenUI(UIType.ShopUI) as ShopUI;
        if (null != ui)
        {
            ui.SetData(pageId, childPageId);
        }
        else
        {
            RENMERIODebuger.LogError("ShopUI is null");
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        // Panels are not subscribed themselves; the window forwards listener setup and release to
        // each one.
        foreach (var item in _shopPanelDic.Values)
        {
            item.AddListener();
        }
        Messenger.AddListener(MSG_UI.ON_SYNC_CHAR.ToString(), SyncCharUpdate);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        foreach (var item in _shopPanelDic.Values)
        {
            item.ReleaseListener();
        }
        Messenger.RemoveListener(MSG_UI.ON_SYNC_CHAR.ToString(), SyncCharUpdate);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        //所有界面隐藏
        for (int i = 0, len = ShopPageDatas.Count; i < len; i++)
        {
            // The inspector panels serve only as templates and stay hidden; the visible panels are
            // clones made below.
            ShopPageDatas[i].PagePanel.gameObject.SetActive(false);
        }
        var shipPages = ShopPageConfig.GetDict().Values.ToList();
        // Ascending sort value sets both the clone order and the tab order.
        shipPages.Sort((page1, page2) => { return page1.sort.CompareTo(page2.sort); });
        //通过配置创建
        foreach (var item in shipPages)
        {
            var prefabPanel = GetPagePanel(item.id);
            if (prefabPanel != null)
            {
                // Each clone copies its template's local position and gets the config id as PageId
                // before OnLoad. When two configs share a template, each still gets its own clone.
                var panel = ToolUtils.AddChild<UIPagePanel>(Root.gameObject, prefabPanel.gameObject,true);
                panel.transform.localPosition = prefabPanel.transform.localPosition;
                panel.PageId = item.id;
                panel.SetManager(this);
                panel.OnLoad();
                AddPanel(panel);
            }
        }
        //复制页签
        TabToggleObj.SetActive(false);
        foreach (var config in shipPages)
        {
            // Ids above 100 get a panel but no tab, so they are reachable only by page id through
            // SetData or Set.
            if (config.id>100)
            {
                continue;
            }
            var toggleItemObj = ToolUtils.AddChild(TabToggleGroup.gameObject, TabToggleObj);
            toggleItemObj.SetActive(true);
            var toggleItem = toggleItemObj.GetComponent<ShopToggleItem>();
            toggleItem.SetData(config);
            toggleItem.Toggle.isOn = false;
            toggleItem.Toggle.onValueChanged.AddListener((isOn) =>
            {
                // Each lambda captures its own config, since foreach gives a fresh variable per
                // iteration.
                ToggleChanged(config.id, isOn);
            });
            _toggleItems.Add(toggleItem);
        }
    }

    public override void Init()
    {
        base.Init();
        foreach (var item in _shopPanelDic.Values)
        {
            item.Init();
        }
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // With no tab matching _pageId, index stays 0 and the first tab opens.
        int index = 0;
        for (int i = 0, len = _toggleItems.Count; i < len; i++)
        {
            if (_toggleItems[i].Data != null && _toggleItems[i].Data.id == _pageId)
            {
                index = i;
            }
        }

        if (index > -1)
        {
            _toggleItems[index].Toggle.isOn = true;
            // Called directly as well, because setting isOn on a toggle that is already on raises
            // no change event.
            ToggleChanged(_toggleItems[index].Data.id, true);
        }
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect,forceDestroy);
        foreach (var item in _shopPanelDic.Values)
        {
            item.ClosePanel(true);
        }
    }

    public void SetData(int pageId, int childPageId)
    {
        _pageId = pageId;
        _childPageId = childPageId;
        UpdateUI();
    }

    private UIPagePanel GetPagePanel(int pageId)
    {
        UIPagePanel panel = null;
        for (int i = 0, len = ShopPageDatas.Count; i < len; i++)
        {
            // The last template whose Types list holds the id wins, as the loop does not stop at
            // the first match.
            if (ShopPageDatas[i].Types.Contains(pageId))
            {
                panel = ShopPageDatas[i].PagePanel;
            }
        }
        return panel;
    }

    private void AddPanel(UIPagePanel panel)
    {
        // Only the first panel per page id is kept.
        if (!_shopPanelDic.ContainsKey(panel.PageId))
        {
            _shopPanelDic.Add(panel.PageId, panel);
        }
    }

    private void ToggleChanged(int pageId, bool isOn)
    {
        if (isOn)
        {
            foreach (var item in _shopPanelDic.Values)
            {
                // Exactly one panel, the one whose PageId equals the tab id, stays active.
                var isActive = (item.PageId == pageId);
                item.gameObject.SetActive(isActive);
                // The header shows currency balances for every page except page id 6.
                SetShow(pageId != 6);
                if (isActive)
                {
                    var childPanel = item as ShopChildPagePanel;
                    if (childPanel != null)
                    {
                        childPanel.UpdateUI(_childPageId);
                        // The child page request applies once; later tab switches open the child
                        // panel's default page.
                        _childPageId = 0;
                    }
                    else
                    {
                        item.UpdateUI();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses "page|child" or "page". Example: "3|2" calls SetData(3,2), "3" calls SetData(3,0),
    /// and a non-numeric part logs an error without changing the page.
    /// </summary>
    public void Set(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            var strs = str.Split('|');
            if (strs.Length > 1)
            {
                int pageId = -1;
                int childPageId = -1;
                if (int.TryParse(strs[0], out pageId) && int.TryParse(strs[1], out childPageId))
                {
                    SetData(pageId, childPageId);
                }
                else
                {
                    RENMERIODebuger.LogError(string.Format("参数填写错误,参数1:{0},参数2:{1}", strs[0], strs[1]));
                }
            }
            else if (strs.Length > 0)
            {
                int pageId = -1;
                if (int.TryParse(strs[0], out pageId))
                {
                    SetData(pageId, 0);
                }
                else
                {
                    RENMERIODebuger.LogError(string.Format("参数填写错误,参数1:{0}", strs[0]));
                }
            }
        }
    }
    [Header("钱币")]
    public GameObject CurrentObj;//当前拥有
    [Header("积分道具")]
    public GameObject PropObj;
    public Text GoldTxt;
    public Text DiamondTxt;
    public Text CouponTxt;
    public GameObject AddObj;
    public KnascakSmallItem Trialknaps;
    private ShopPageConfig.shoppage selShopPage;
    private bool isCurrent;
    /// <summary>
    /// Switches the header to the item display for this page's goods, and shows the add button only
    /// when the page has a skip target.
    /// </summary>
    public void SetPageHeader(ShopPageConfig.shoppage shopPage)
    {
        selShopPage = shopPage;
        SetShow(false);
        AddObj.SetActive(!string.IsNullOrEmpty(selShopPage.skip));
    }
    /// <summary>
    /// True shows gold, diamond and ticket balances; false shows the held count of the selected
    /// page's goods item. The chosen mode is stored so a character sync can redraw the same mode.
    /// </summary>
    public void SetShow(bool isCurrent)
    {
        this.isCurrent = isCurrent;
        CurrentObj.SetActive(isCurrent);
        PropObj.SetActive(!isCurrent);
        if (CurrentObj.activeInHierarchy)
        {
            GoldTxt.text = Singleton<ProxyUser>.Instance.SyncCharMsg.gold + string.Empty;
            DiamondTxt.text = Singleton<ProxyUser>.Instance.SyncCharMsg.diamond + string.Empty;
            CouponTxt.text = Singleton<ProxyUser>.Instance.SyncCharMsg.ticket + string.Empty;
        }
        // The item block stays unfilled until SetPageHeader has picked a page.
        if (PropObj.activeInHierarchy && selShopPage != null)
        {
            var item = new ItemModel(selShopPage.goods, Singleton<ProxyItem>.Instance.GetItemNum(selShopPage.goods));
            Trialknaps.SetData(item);
        }
    }
    [Header("点券跳转界面")]
    public string GoToCoupon = "ShopUI~5";
    public void Invoke_GotoRecharge()
    {
        // Passes the inspector-set GoToCoupon string to GoTo.
        GoTo(GoToCoupon);
    }

    public void Invoke_Trial()
    {
        if (null != selShopPage)
        {
            var name1 = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, selShopPage.goods));
            TooltipUI.Instance.OpenOKCancelTooltip(
                String.Format(TextUtil.IsToGoTrail, name1),
                TextUtil.GoToTrail, TextUtil.Cancel, () => GoTo(selShopPage.skip));
        }
    }
    private void SyncCharUpdate()
    {
        SetShow(isCurrent);
    }
}

public partial class ShopUI
{
#pragma warning disable 1591,1574
    /// <summary>
    /// Tabs in the same order as the sorted configs; UpdateUI indexes into this list.
    /// </summary>
    private List<ShopToggleItem> _toggleItems = new List<ShopToggleItem>();
    /// <summary>
    /// Cloned page panels keyed by PageId, holding one panel per id.
    /// </summary>
    private Dictionary<int, UIPagePanel> _shopPanelDic = new Dictionary<int, UIPagePanel>();

    [Serializable]
    public class ShopPageData
    {
        public UIPagePanel PagePanel;
        public List<int> Types;
    }
}
