/*
 * Base for shop pages that have sub-tabs. OnLoad binds the child pages of PageId to the toggle
 * items under ToggleRoot, and subclasses call GetActivityShopPage to learn which child page is
 * selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopChildPagePanel : UIPagePanel
{
    // 子页签
    public GameObject ToggleRoot;

    private ShopPageToggleItem[] pageItems;

    public override void OnLoad()
    {
        base.OnLoad();
        pageItems = ToggleRoot.GetComponentsInChildren<ShopPageToggleItem>();
        List<ShopPageConfig.shoppage> childShopPages = Singleton<ProxyShop>.Instance.GetChildShopPages(PageId);
        // Example: 2 child pages and 4 toggles show toggles 0 and 1 and hide 2 and 3; only toggle
        // 0 starts on.
        for (int i = 0, max = pageItems.Length; i < max; i++)
        {
            bool active = i < childShopPages.Count;
            pageItems[i].gameObject.SetActive(active);
            pageItems[i].Toggle.isOn = i == 0;
            if (active)
            {
                pageItems[i].SetData(childShopPages[i]);
            }
        }
    }

    /// <summary>
    /// Turns on the toggle whose bound page has the given id and then refreshes; when no toggle
    /// matches, the selection stays as it was.
    /// </summary>
    public void UpdateUI(int childPageId)
    {
        for (int i = 0, max = pageItems.Length; i < max; i++)
        {
            if (pageItems[i].Data != null && pageItems[i].Data.id == childPageId)
            {
                pageItems[i].Toggle.isOn = true;
                break;
            }
        }

        UpdateUI();
    }

    /// <summary>
    /// Returns the page of the first toggle that is on, or null when none is on.
    /// </summary>
    protected ShopPageConfig.shoppage GetActivityShopPage()
    {
        ShopPageConfig.shoppage page = null;
        for (int i = 0, max = pageItems.Length; i < max; i++)
        {
            if (pageItems[i].Toggle.isOn)
            {
                page = pageItems[i].Data;
                break;
            }
        }

        return page;
    }
}
