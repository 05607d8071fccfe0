/*
 * Panel for freely positioned text lines, each drawn by its own pooled PoltSuperTextItem. Draw
 * takes the first inactive item or clones the hidden Item template as a child of the panel, and
 * ClosePanel recycles every pooled item.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可自由设置坐标的文本
/// </summary>
public class PoltSuperTextPanel : UISinglePanel
{
    public PoltSuperTextItem Item;

    protected List<PoltSuperTextItem> itemList = new List<PoltSuperTextItem>();

    public override void Init()
    {
        base.Init();
        this.gameObject.SetActive(false);
        // The template is hidden and never added to itemList, so only its clones are drawn.
        Item.gameObject.SetActive(false);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            itemList[i].Recycle();
        }
    }

    public void Draw(PoltSuperTextArg arg)
    {
        PoltSuperTextItem item = GetNullItem();
        item.SetData(arg);
    }

    protected PoltSuperTextItem GetNullItem()
    {
        PoltSuperTextItem itm = null;
        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            // An item counts as free while its object is inactive in the hierarchy.
            if (!itemList[i].gameObject.activeInHierarchy)
            {
                itm = itemList[i];
                break;
            }
        }
        if (itm == null)
        {
            itm = ToolUtils.AddChild<PoltSuperTextItem>(this.gameObject, this.Item.gameObject);
            itemList.Add(itm);
        }
        return itm;
    }
}
