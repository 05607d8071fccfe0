/*
 * A page of shop cells that shows up to one item per SystemCardGridItem. OnLoad collects the
 * existing grid items under ItemParent or, if there are none, instantiates 8 from the prefab and
 * places them with Layout. SetData activates and fills the first count cells and hides the rest;
 * items beyond the number of cells are not shown.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;

/// <summary>
/// 展示系统商店item
/// </summary>
public class SystemCardPageItem : UIItemBase<List<msg_SystemShopItem>>
{
    /// <summary>
    /// 物品放置
    /// </summary>
    public GameObject ItemParent;

    public UILayout Layout;
    SystemCardGridItem[] SystemCardGridItems;

    protected override void OnLoad()
    {
        base.OnLoad();
        SystemCardGridItems = ItemParent.GetComponentsInChildren<SystemCardGridItem>();
        if (SystemCardGridItems == null || SystemCardGridItems.Length <= 0)
        {
            GameObject prefab = ResourcesManager.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/SystemCardGridItem",true);
            // Eight cells are created, which sets the page capacity when the prefab has no cells
            // of its own.
            for (int i = 0, imax = 8; i < imax; i++)
            {
                _AddChild(i, prefab);
            }
            // Queried again so the array includes the newly created children.
            SystemCardGridItems = ItemParent.GetComponentsInChildren<SystemCardGridItem>();
        }
    }

    /// <summary>
    /// 加载页签的数据
    /// </summary>
    public override void SetData(List<msg_SystemShopItem> data)
    {
        base.SetData(data);
        if (SystemCardGridItems != null)
        {
            // Null data counts as zero items, which hides every cell.
            int count = data != null ? data.Count : 0;
            for (int i = 0, imax = SystemCardGridItems.Length; i < imax; i++)
            {
                bool bl_exist = i < count;
                SystemCardGridItems[i].transform.gameObject.SetActive(bl_exist);
                if (bl_exist)
                {
                    SystemCardGridItems[i].SetData(data[i]);
                }
            }
        }
    }

    private GameObject _AddChild(int index, GameObject prefab)
    {
        GameObject go = ToolUtils.AddChild(ItemParent, prefab);
        RectTransform rectf = (RectTransform)go.transform;
        // The anchor is set to the top-left corner before Layout places the cell by its index.
        rectf.anchorMax = new Vector2(0f, 1f);
        rectf.anchorMin = new Vector2(0f, 1f);
        go.transform.localScale = Vector3.one;
        Layout.UpdateChildPos(go, index);
        return go;
    }
}
